using System.Drawing;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
    /// <summary>
    /// ListViewItem for an outgoing (MT) message
    /// </summary>
    public class MessageMTListViewItem : DocumentListViewItem
    {
        public enum IconType
        {
            Draft = 0,
            SendPending = 1,
            Done = 2,
            SendFailed = 3,
            New = 4
        }

        /// <summary>
        /// Creates a new instance of MessageMTListViewItem
        /// </summary>
        /// <param name="document">document object</param>
        public MessageMTListViewItem(MessageMTDocument document)
        {
            Document = document;
            Update();
        }

        /// <summary>
        /// Refreshes the display of the list view item: From, (Sender,) To, Sent and Status, as
        /// the columns of MessageMTFolder.
        /// </summary>
        public override void Update()
        {
            MessageMTDocument doc = (MessageMTDocument)Document;

            SubItems.Clear();
            Text = doc.Originator.Text;
            if (App.nw)
            {
                SubItems.AddRange(new string[] {
					doc.UserName,
					doc.RecipientsDisplayText,
					doc.Sent.ToString(),
					MessageMTStatus.GetName(doc.Status)
				});
            }
            else
            {
                SubItems.AddRange(new string[] {
					doc.RecipientsDisplayText,
					doc.Sent.ToString(),
					MessageMTStatus.GetName(doc.Status)
				});
            }

            //set proper icon for each status
            switch (doc.Status)
            {
                case MessageMTStatus.StatusType.Draft:
                    ImageIndex = (int)IconType.Draft;
                    break;
                case MessageMTStatus.StatusType.SendPending:
                    ImageIndex = (int)IconType.SendPending;
                    break;
                case MessageMTStatus.StatusType.SendFailed:
                    ImageIndex = (int)IconType.SendFailed;
                    break;
                case MessageMTStatus.StatusType.Done:
                case MessageMTStatus.StatusType.Read:
                    ImageIndex = (int)IconType.Done;
                    break;
                case MessageMTStatus.StatusType.New:
                    ImageIndex = (int)IconType.New;
                    Font = new Font(Font, Font.Style | FontStyle.Bold);
                    break;
            }
        }
    }
}
