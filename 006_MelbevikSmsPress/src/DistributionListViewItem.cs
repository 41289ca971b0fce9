/*
 * Shows a distribution group as one row of a recipient list, with the group's display text as the
 * row text and blank cells for the remaining columns.
 */
namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DistributionListViewItem.
	/// </summary>
	public class DistributionListViewItem : RecipientListViewItem
	{
		public DistributionListViewItem(DistributionRecipient recipient) : base(recipient)
		{
		}

		public override void Update()
		{
			DistributionRecipient distributionRecipient = (DistributionRecipient)this.Recipient;

			SubItems.Clear();
			Text = distributionRecipient.GetDisplayText();
			SubItems.Add("");
			SubItems.Add("");
			SubItems.Add("");
			SubItems.Add("");
			SubItems.Add("");
			SubItems.Add("");
			SubItems.Add("");
			base.Update();
		}
	}
}
