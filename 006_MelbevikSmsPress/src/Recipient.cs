/*
 * Abstract base for message recipients. It holds an id and a list view item that is created on
 * demand, while subclasses supply the type, display text, item creation, saving and deleting.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
    public abstract class Recipient
    {
        public enum RecipientType { Invalid, Contact, Distribution };
        public abstract RecipientType GetRecipientType();
        public abstract string GetDisplayText();

        public int ListViewItemIndex
        {
            get
            {

                return this.ListViewItem.Index;
            }
        }

        /// <summary>
        /// The getter calls CreateListViewItem on first access and returns whatever is then stored.
        /// It therefore relies on subclasses storing the item through this setter.
        /// </summary>
        public RecipientListViewItem ListViewItem
        {
            get
            {
                if (this.listViewItem == null)
                    this.CreateListViewItem();
                return this.listViewItem;
            }
            set { this.listViewItem = value; }
        }

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }


        /// <summary>
        /// Adds only when the item is not already in the list, and recreates the item before adding
        /// it, replacing the one used for the check.
        /// </summary>
        public void AddToListView(ListView listView)
        {
            if (!listView.Items.Contains(this.ListViewItem))
            {
                this.CreateListViewItem();
                listView.Items.Add(this.ListViewItem);
            }
        }

        public void UpdateListView(ListView listView)
        {
            // Reads the field directly, so unlike the property it does not create the item on
            // demand.
            listViewItem.Update();
        }

        public void RemoveFromListView(ListView listView)
        {
            listView.Items.Remove(this.ListViewItem);
        }

        private RecipientListViewItem listViewItem;
        private int id = 0;

        public abstract void CreateListViewItem();
        public abstract bool Save();
        public abstract void Delete();


        /// <summary>
        /// Throws RecipientsNoneException for an empty list. A non-empty list passes without its
        /// entries being checked.
        /// </summary>
        public static void ValidateRecipients(ArrayList recipientsList)
        {
            if (recipientsList.Count == 0)
            {
                throw new RecipientsNoneException();
            }
        }
    }
}
