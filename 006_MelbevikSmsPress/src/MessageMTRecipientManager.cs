using System.Collections;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Shows the recipients of a message (contacts and groups) in a list view.
	/// </summary>
	public class MessageMTRecipientManager
	{
		public MessageMTRecipientManager(Form parentForm, ListView recipientsListView)
		{
			this.recipientsListView = recipientsListView;
		}

		public void LoadRecipients(ArrayList recipients)
		{
			recipientsListView.BeginUpdate();
			recipientsListView.Items.Clear();
			foreach (Recipient recipient in recipients)
			{
				recipient.AddToListView(recipientsListView);
			}
			recipientsListView.EndUpdate();
		}

		private ListView recipientsListView;
	}
}
