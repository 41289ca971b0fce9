/*
 * Shows a ContactRecipient as one list row. The first name becomes the item text and the other
 * fields become subitems, rebuilt on every Update. Opted-out contacts are drawn grey, and the base
 * Update sets the icon from the recipient type.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Encapsulates functionality for GUI representation
	/// of a ContactRecipient.
	/// </summary>
	public class ContactRecipientListViewItem : RecipientListViewItem
	{
		public ContactRecipientListViewItem(ContactRecipient recipient) : base(recipient) { }

		public override void Update()
		{
			ContactRecipient recipient = (ContactRecipient) this.Recipient;
			this.SubItems.Clear();
			
			string firstName = recipient.FirstName == null ? "" : recipient.FirstName;
			string lastName = recipient.LastName == null ? "" : recipient.LastName;
			string nickname = recipient.NickName == null ? "" : recipient.NickName;
			string msisdn = recipient.Msisdn.Text == null ? "" : recipient.Msisdn.Text;
			string email = recipient.Email == null ? "" : recipient.Email;
			string customField1 = recipient.CustomField1 == null ? "" : recipient.CustomField1;
			string customField2 = recipient.CustomField2 == null ? "" : recipient.CustomField2;
			string customField3 = recipient.CustomField3 == null ? "" : recipient.CustomField3;
			string customField4 = recipient.CustomField4 == null ? "" : recipient.CustomField4;
			string customField5 = recipient.CustomField5 == null ? "" : recipient.CustomField5;

			this.Text = firstName;
			// Subitems are cleared first and then re-added in this fixed order, which must match
			// the list's column order; null fields become empty strings.
			this.SubItems.AddRange(new string[9] {lastName, nickname, msisdn, email, customField1, 
													 customField2, customField3, 
													 customField4, customField5});
			// Only an Optout of exactly 1 greys the row; any other value leaves ForeColor as it
			// was.
			if (recipient.Optout == 1)
			{
				this.ForeColor = Color.Gray;
			}

			base.Update();
		}
	}
}
