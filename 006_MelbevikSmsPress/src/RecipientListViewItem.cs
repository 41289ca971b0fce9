using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Encapsulates functionality common to all types of contact.
	/// </summary>
	public class RecipientListViewItem : ListViewItem
	{
		private Recipient recipient;

		public Recipient Recipient
		{
			get
			{
				return recipient;
			}
		}
		public RecipientListViewItem(Recipient recipient) : base()
		{
			this.recipient = recipient;
			this.Update();
		}

		public virtual void Update()
		{
			this.ImageIndex = (int) this.Recipient.GetRecipientType() - 1;
		}
	}
}
