/*
 * Shows one received message document as a list view row: the row text is the contact name for the
 * originator, the sub-items are the received time and status name, and the icon follows the
 * status. The constructor stores the document and calls Update, which clears and rebuilds the
 * sub-items on every call.
 */
using System;
using System.Web.Services.Protocols;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Melbevik.SmsPress
{
    /// <summary>
    /// ListViewItem table for message MO
    /// </summary>
    public class MessageMOListViewItem : DocumentListViewItem
    {
        /// <summary>
        /// Each numeric value is assigned directly as ImageIndex, so it must match that image's
        /// position in the list view's image list.
        /// </summary>
        public enum IconType
        {
            Draft = 0,
            SendPending = 1,
            Done = 2,
            SendFailed = 3,
            New = 4
        }

        /// <summary>
        /// Creates a new instance of MessageMOListViewItem
        /// </summary>
        /// <param name="document">document object</param>
        public MessageMOListViewItem(Document document)
        {
            // Document must be set before Update runs, because Update casts it to
            // MessageMODocument.
            Document = document;
            Update();
        }

        /// <summary>
        /// Refreshes the display of the list view item
        /// </summary>
        public override void Update()
        {
            MessageMODocument doc = (MessageMODocument)Document;

            //the item of this row
            SubItems.Clear();
            Text = doc.GetContactName(doc.Originator.Text);
            // Falls back to the trimmed originator text when no contact name is found or the name
            // is only whitespace.
            if (Text.Trim() == "") { Text = doc.Originator.Text.Trim(); }
            // When App.nw is set, a leading user-name column is added, so each later column moves
            // one place right.
            if (App.nw)
            {
                SubItems.AddRange(new string[] { 
					doc.UserName,
					"",
					doc.Received.ToString(),			
					MessageMTStatus.GetName(doc.Status)
				});
            }
            else
            {
                SubItems.AddRange(new string[] { 
					"",
					doc.Received.ToString(),			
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
                    ImageIndex = (int)IconType.Done;
                    break;
                case MessageMTStatus.StatusType.New:
                    ImageIndex = (int)IconType.New;
                    // New messages are shown bold by adding Bold to the current font style.
                    Font = new Font(Font, Font.Style | FontStyle.Bold);
                    break;
                // Read has no icon of its own and shares the Done icon; statuses not listed here
                // leave ImageIndex unchanged.
                case MessageMTStatus.StatusType.Read:
                    ImageIndex = (int)IconType.Done;
                    break;
            }
        }
    }
}
