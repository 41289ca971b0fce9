/*
 * Loads message recipients from the database and shows them in a WinForms list view, or hands them
 * to a paging helper when one is supplied. It also adds, updates, removes and deletes those
 * recipients. Each LoadRecipients overload builds a contact query and a distribution-group query,
 * and DisplayRecipients runs both through addRecipients into one item list. When a pager is set,
 * the item list and deletions go through it instead of straight to the list view. RBDetails
 * separately parses an '&'-separated key=value description for a moid, sender options and a group
 * name.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Holds an '&amp;'-separated description such as
	/// "moid=12&amp;groupname=Sales&amp;senderoption=A#1,B#2". Each getter re-splits the whole
	/// string on every call and stops at the first matching key.
	/// </summary>
	public class RBDetails
	{
		private int RBMOId= 0;
		private String desc="";
		private string[,] SenderOptions;
		private string GroupName;


		public RBDetails(string etxtdescription)
		{
			desc=etxtdescription;
			
		}
		/// <summary>
		/// Returns the integer after "moid=", or 0 when no part starts with that key. int.Parse
		/// throws if the value is not numeric. For "moid=12&amp;groupname=Sales" this returns 12.
		/// </summary>
		public int GetRBMOId()
		{
			string[] values = desc.Split('&');
			for(int i=0;i<values.Length;i++)
			{
				if(values[i].StartsWith("moid="))
				{
					// Only the text between the first and second '=' is kept, so "moid=7=x" still
					// yields 7.
					string[] temp = values[i].Split('=');
					RBMOId= int.Parse(temp[1]);
					break;
				}

			}
			return RBMOId;

		}
		/// <summary>
		/// Turns "senderoption=A#1,B#2" into a two-row array {{A,1},{B,2}}. It returns null when
		/// the key is absent. Every comma-separated entry must contain '#', or indexing
		/// keywordvalues[1] throws.
		/// </summary>
		public string[,] GetSenderOptions()
		{
			string[] values = desc.Split('&');

		for(int i=0;i<values.Length;i++)
		{	
			if(values[i].StartsWith("senderoption="))
			{
				string temp=values[i].Split('=')[1].Trim();
				string[] MOkeywords = temp.Split(',');
				SenderOptions = new String[MOkeywords.Length,2];
				for(int j=0;j<MOkeywords.Length;j++)
				{
					string[] keywordvalues = MOkeywords[j].Split('#');
					SenderOptions[j,0]=keywordvalues[0];
					SenderOptions[j,1]=keywordvalues[1];
				}
				break;
			}
			
		}

			return SenderOptions;
		}
		/// <summary>
		/// Returns the text after "groupname=", or null when that key is absent.
		/// </summary>
		public string GetGroupName()
		{
			string []values = desc.Split('&');
			for(int i=0;i<values.Length;i++)
			{
				if(values[i].StartsWith("groupname="))
				{
					string[] temp = values[i].Split('=');
						GroupName = temp[1];
					break;

				}
			}
			return GroupName;

		}

		/// <summary>
		/// Reads all three keys in one pass. It has no break, so when a key appears twice the later
		/// occurrence overwrites the earlier one.
		/// </summary>
		private void ParseString(string desc)
		{
			string[] values = desc.Split('&');
			for(int i=0;i<values.Length;i++)
			{
				if(values[i].StartsWith("moid="))
				{
					string[] temp = values[i].Split('=');
					RBMOId= int.Parse(temp[1]);
				}
				else if(values[i].StartsWith("senderoption="))
				{
					string temp=values[i].Split('=')[1].Trim();
					string[] MOkeywords = temp.Split(',');
					SenderOptions = new String[MOkeywords.Length,2];
					for(int j=0;j<MOkeywords.Length;j++)
					{
						string[] keywordvalues = MOkeywords[j].Split('#');
						SenderOptions[j,0]=keywordvalues[0];
						SenderOptions[j,1]=keywordvalues[1];
					}
				}
				else if(values[i].StartsWith("groupname="))
				{
					string[] temp = values[i].Split('=');
						GroupName = temp[1];

				}

			}


		}

	}
	/// <summary>
	/// Exception with a fixed message for when no message recipient has been added.
	/// </summary>
	public class RecipientsNoneException : ApplicationException 
	{
		private static readonly string Msg =
			"You must add at least one message recipient.";

		public RecipientsNoneException() : base(Msg)
		{
		}
	}

	public class RecipientManager
	{
		private Form ownerForm;
		private ListView recipientsListView;
		private DataGrid recipientsDataGrid;
		
		private IComparer comparer;
		private ImageList imgList;
        private ContactPager pager;

		/// <summary>
		/// This constructor leaves the list view null, so only members that do not touch it can be
		/// used.
		/// </summary>
		public RecipientManager(Form parentForm)
		{
			this.ownerForm = parentForm;
		}
		public RecipientManager(Form parentForm,ListView recipientsListView) 
		{
			this.ownerForm = parentForm;
			this.recipientsListView = recipientsListView;
		}
        public RecipientManager(Form parentForm, ListView recipientsListView, ContactPager pager)
        {
            this.ownerForm = parentForm;
            this.recipientsListView = recipientsListView;
            this.pager = pager;
        }
		/// <summary>
		/// Five fixed columns come first, then one column per custom merge field in
		/// MergeFieldManager order, so the column count is 5 plus CustomFieldCount. The arrow shown
		/// reflects the sort state stored under "contacts".
		/// </summary>
		public void AddListViewColumnHeaders()
		{
		
			ArrayList headers = new ArrayList();
			ColumnHeader firstNameColumn = new ColumnHeader();
			Type type = firstNameColumn.GetType();
			firstNameColumn.Text = "First Name";
			firstNameColumn.Width = 75;
			firstNameColumn.TextAlign = HorizontalAlignment.Left;
			headers.Add(firstNameColumn);

			ColumnHeader lastNameColumn = new ColumnHeader();
			lastNameColumn.Text = "Last Name";
			lastNameColumn.Width = 75;
			lastNameColumn.TextAlign = HorizontalAlignment.Left;
			headers.Add(lastNameColumn);

			ColumnHeader nickNameColumn = new ColumnHeader();
			nickNameColumn.Text = "NickName";
			nickNameColumn.Width = 70;
			nickNameColumn.TextAlign = HorizontalAlignment.Left;
			headers.Add(nickNameColumn);

			ColumnHeader mobileNumberColumn = new ColumnHeader();
			mobileNumberColumn.Text = "Mobile Number";
			mobileNumberColumn.Width = 100;
			mobileNumberColumn.TextAlign = HorizontalAlignment.Left;
			headers.Add(mobileNumberColumn);

			ColumnHeader emailColumn = new ColumnHeader();
			emailColumn.Text = "Email";
			emailColumn.Width = 100;
			emailColumn.TextAlign = HorizontalAlignment.Left;
			headers.Add(emailColumn);

			for(int i=0;i<MergeFieldManager.Instance.CustomFieldCount;i++)
			{
				ColumnHeader customFieldColumn = new ColumnHeader();
				customFieldColumn.Text = MergeFieldManager.Instance.GetCustomField(i).Name;
				customFieldColumn.Width = 100;
				customFieldColumn.TextAlign = HorizontalAlignment.Left;
				headers.Add(customFieldColumn);
			}

			// ToArray needs the element type to produce a ColumnHeader[]; the type comes from the
			// first header created.
			ColumnHeader[] columnHeaders = (ColumnHeader[])headers.ToArray(type);
			recipientsListView.Columns.AddRange(columnHeaders);

			SortHelper.SortData sortData = SortHelper.Instance.GetSortData("contacts");
			App.SetSortArrow(recipientsListView,sortData.sortcolumn,(int)sortData.sortorder-1);

		}

		/// <summary>
		/// Builds a Contact or Distribution recipient from the reader's current row. Any other type
		/// yields null.
		/// </summary>
		public Recipient CreateRecipient(Recipient.RecipientType type, IDataReader dataReader)
		{
			
			Recipient recipient = null;
			switch(type)
			{
				case Recipient.RecipientType.Contact:
					recipient = new ContactRecipient(dataReader);
					break;
				case Recipient.RecipientType.Distribution:
					recipient = new DistributionRecipient(dataReader);
					break;
			}
			return recipient;

		}
		/// <summary>
		/// The list view is changed only after Save reports success, so a failed save leaves the
		/// display untouched. The save result is passed back to the caller.
		/// </summary>
		public bool AddAndSaveRecipient(Recipient recipient)
		{
			bool success = recipient.Save();
			if(success)
			{
				AddRecipient(recipient);
			}
			return success;
		}


        /// <summary>
        /// After the add, the first item is selected if nothing is selected, so a non-empty list
        /// always keeps a selection.
        /// </summary>
        public void AddRecipient(Recipient recipient)
        {
            recipientsListView.SuspendLayout();
            recipientsListView.BeginUpdate();

            recipient.AddToListView(recipientsListView);
            if (recipientsListView.Items.Count > 0)
            {
                if (recipientsListView.SelectedItems.Count == 0)
                {
                    recipientsListView.Items[0].Selected = true;
                }
            }
            recipientsListView.EndUpdate();
            recipientsListView.ResumeLayout();
        }
		public bool UpdateAndSaveRecipient(Recipient recipient)
		{
			bool success = recipient.Save();
			if(success)
			{
				UpdateRecipient(recipient);
			}
			return success;
		} 
		public void UpdateRecipient(Recipient recipient)
		{
			recipientsListView.SuspendLayout();	
			recipientsListView.BeginUpdate();
			recipient.UpdateListView(recipientsListView);
			recipientsListView.EndUpdate();
			recipientsListView.ResumeLayout();

		}


        /// <summary>
        /// "1=1" is a where clause that matches every contact, so this overload applies no filter.
        /// </summary>
        public void LoadRecipients(int GroupId)
        {
            string contactSql = contactRecipientSQL(GroupId, "1=1", false);
            string distributionSql = distributionRecipientsSQL(GroupId);
            DisplayRecipients(contactSql, distributionSql);
        }
        /// <summary>
        /// When optout is true, only contacts with optout=0 are loaded.
        /// </summary>
        public void LoadRecipients(int GroupId, bool optout)
        {
            string contactSql = contactRecipientSQL(GroupId, "1=1",optout);
            string distributionSql = distributionRecipientsSQL(GroupId);
            DisplayRecipients(contactSql, distributionSql);
        }


        /// <summary>
        /// sql is a where-clause fragment, not a full query; contactRecipientSQL wraps it in
        /// parentheses.
        /// </summary>
        public void LoadRecipients(string sql, int GroupId)
        {
            string contactSql = contactRecipientSQL(GroupId, sql, false);
            string distributionSql = distributionRecipientsSQL(GroupId);
            DisplayRecipients(contactSql, distributionSql);

        }
        public void LoadRecipients(string sql, int GroupId,bool optout)
        {
            string contactSql = contactRecipientSQL(GroupId, sql, optout);
            string distributionSql = distributionRecipientsSQL(GroupId);
            DisplayRecipients(contactSql, distributionSql);

        }
        /// <summary>
        /// The caller supplies the whole distribution query instead of having one built from the
        /// group id.
        /// </summary>
        public void LoadRecipients(int GroupId, string DistributionSql)
        {
            string contactSql = contactRecipientSQL(GroupId, "1=1", false);
            DisplayRecipients(contactSql, DistributionSql);
        }
        public void LoadRecipients(int GroupId, string DistributionSql, bool optout)
        {
            string contactSql = contactRecipientSQL(GroupId, "1=1",optout);
            DisplayRecipients(contactSql, DistributionSql);
        }
        public void LoadRecipients(string sql, int GroupId, string DistributionSql)
        {
            string contactSql = contactRecipientSQL(GroupId, sql, false);
            DisplayRecipients(contactSql, DistributionSql);
        }
        public void LoadRecipients(string sql, int GroupId,string DistributionSql,bool optout)
        {
            string contactSql = contactRecipientSQL(GroupId, sql, optout);
            DisplayRecipients(contactSql, DistributionSql);

        }

        /// <summary>
        /// Contact items are collected first and distribution items are appended after them in one
        /// list.
        /// </summary>
        private void DisplayRecipients(string contactSql, string distributionSql)
        {
            ArrayList filteredRecipients = new ArrayList();

            ArrayList recipients = new ArrayList(5000);

            IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
            try
            {           
                addRecipients(contactSql, recipients, Recipient.RecipientType.Contact);
                addRecipients(distributionSql, recipients,Recipient.RecipientType.Distribution);

                // Without a pager, the list view is rebuilt directly. Its sorter and sort order
                // are saved and switched off while the items are added, then restored, so items
                // are not sorted on every insertion.
                if (pager == null)
                {
                    ListViewItem listViewItemType = new ListViewItem();
                    ListViewItem[] items = (ListViewItem[])recipients.ToArray(listViewItemType.GetType());
                    IComparer iComparer = recipientsListView.ListViewItemSorter;
                    recipientsListView.ListViewItemSorter = null;
                    SortOrder sorting = recipientsListView.Sorting;
                    recipientsListView.Sorting = SortOrder.None;

                    recipientsListView.AutoArrange = false;
                    recipientsListView.View = View.Details;

                    recipientsListView.SuspendLayout();
                    recipientsListView.BeginUpdate();

                    recipientsListView.Invalidate(true);
                    // ListView.Clear removes the columns as well as the items, which is why the
                    // headers are added again right after.
                    recipientsListView.Clear();
                    AddListViewColumnHeaders();
                    recipientsListView.Items.AddRange(items);
                    recipientsListView.View = View.Details;
                    recipientsListView.EndUpdate();

                    recipientsListView.ResumeLayout();

                    recipientsListView.Sorting = sorting;
                    recipientsListView.ListViewItemSorter = iComparer;
                }
                else
                {

                    // With a pager, the items are sorted here with the list view's own comparer
                    // and the pager takes over the display.
                    recipients.Sort(recipientsListView.ListViewItemSorter);
                    pager.SetData(recipients);
                }
                DatabaseManager.Instance.CloseDbConnection(dbConnection);
            }
            catch (Exception ex)
            {
                // Any failure while loading is reported in a message box rather than rethrown.
                MessageBox.Show(ex.Message + ex.ToString());
            }

        }



		/// <summary>
		/// Takes the selected items off the display only; the database is not touched.
		/// </summary>
		public void RemoveRecipients()
		{
			if(recipientsListView.SelectedItems.Count > 0)
			{
				// The item to select afterwards is worked out from the last selected index before
				// anything is removed, while that index is still valid.
				int selectedIndex = ((RecipientListViewItem)recipientsListView.SelectedItems[recipientsListView.SelectedItems.Count-1]).Index;
				ListViewItem itemToSelect = ListViewUtils.Instance.GetResetSelectedItem(recipientsListView,selectedIndex);

				recipientsListView.BeginUpdate();
				foreach(RecipientListViewItem recipientListViewItem in recipientsListView.SelectedItems)
				{
					Recipient recipient = recipientListViewItem.Recipient;
					recipient.RemoveFromListView(recipientsListView);

				}
				if(itemToSelect != null)
				{
					itemToSelect.Selected = true;
				}
				recipientsListView.EndUpdate();
			}

		}
		/// <summary>
		/// Returns true only when something was selected and the user confirmed the warning. It
		/// returns false when nothing is selected or the user answers No.
		/// </summary>
		public bool RemoveAndDeleteRecipients()
		{

			bool success = false;
			if(recipientsListView.SelectedItems.Count > 0)
			{
				string message = "Are you sure you want to permanently delete the selected item(s)?";
				string caption = "e-txt";
				
				if(DialogResult.Yes == MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{

					int selectedIndex = ((RecipientListViewItem)recipientsListView.SelectedItems[recipientsListView.SelectedItems.Count-1]).Index;
					ListViewItem itemToSelect = ListViewUtils.Instance.GetResetSelectedItem(recipientsListView,selectedIndex);
					DeleteRecipients(recipientsListView);
					if(itemToSelect != null)
					{
						itemToSelect.Selected = true;
					}
					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Marks each selected contact as deleted in t_contact (the row stays, with deleted=1) and
		/// removes its rows from t_groupcontacts. Ids are sent in IN lists in batches.
		/// </summary>
		private void DeleteRecipients(ListView recipientsListView)
		{
			string contactSql = "";
			string contactGroupSql = "";

			StringBuilder contactIds = new StringBuilder();
			StringBuilder contactGroupIds = new StringBuilder();
			contactSql = "update t_contact set deleted=1 where id in (";
			contactGroupSql = "delete from t_groupcontacts where contact_id in (";

            if (pager == null)
            {
                recipientsListView.SuspendLayout();
                recipientsListView.BeginUpdate();
            }
			IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand dbCommand = DatabaseManager.Instance.CreateCommand();

			dbCommand.Connection= dbConnection;
			dbCommand.CommandType=CommandType.Text;

			// The selection is copied into an array first, because removing items changes
			// SelectedItems while it is being looped over.
			ListViewItem[] selectedItems = new ListViewItem[recipientsListView.SelectedItems.Count];
			recipientsListView.SelectedItems.CopyTo(selectedItems, 0);

			for(int i=0;i<selectedItems.Length;i++)
			{
				RecipientListViewItem listViewItem = (RecipientListViewItem)selectedItems[i];
				Recipient recipient = listViewItem.Recipient;
                if (pager != null)
                {
                    pager.DeleteItem(listViewItem);
                }
                else
                {
                    listViewItem.Remove();
                }
				contactIds.Append(recipient.ID + ",");
				contactGroupIds.Append(recipient.ID + ",");

				// A batch is flushed whenever i is a nonzero multiple of 1000. The first flush at
				// i=1000 carries ids 0 through 1000, which is 1001 ids; later flushes carry 1000
				// ids each.
				if (i != 0 && (i % 1000 == 0))
				{
                    dbCommand.CommandText = contactSql + contactIds.ToString().TrimEnd(new char[] { ',' }) + ")";
					dbCommand.ExecuteNonQuery();

                    dbCommand.CommandText = contactGroupSql + contactGroupIds.ToString().TrimEnd(new char[] { ',' }) + ")";
					dbCommand.ExecuteNonQuery();

					contactIds = new StringBuilder();
					contactGroupIds = new StringBuilder();
				
				}
			}//end for
			
			// A length greater than 1 means at least one id plus its trailing comma is waiting.
			// This sends the ids left after the last full batch.
			if (contactIds.ToString().Length > 1)
			{
                dbCommand.CommandText = contactSql + contactIds.ToString().TrimEnd(new char[] { ',' }) + ")";
				dbCommand.ExecuteNonQuery();
			}
			if (contactGroupIds.ToString().Length > 1)
			{
                dbCommand.CommandText = contactGroupSql + contactGroupIds.ToString().TrimEnd(new char[] { ',' }) + ")";
				dbCommand.ExecuteNonQuery();
			}
				
				
			dbCommand.Dispose();
			DatabaseManager.Instance.CloseDbConnection(dbConnection);
            if(pager == null)
            {
			    recipientsListView.EndUpdate();	
			    recipientsListView.ResumeLayout();	
            }
            else
            {
                pager.Refresh();
            }
		}

		/// <summary>
		/// Copies the source's layout and display settings into a new, visible ListView. Columns
		/// and items are not copied.
		/// </summary>
		private ListView GetNewListView(ListView source)
		{
			ListView newListView = new ListView();
			newListView.ContextMenu = source.ContextMenu;
			newListView.Dock = source.Dock;			
			newListView.AllowColumnReorder = source.AllowColumnReorder;
			newListView.ContextMenu = source.ContextMenu;
			newListView.FullRowSelect = source.FullRowSelect;
			newListView.HideSelection = source.HideSelection;
			newListView.Location = source.Location;
			newListView.Name = source.Name;
			newListView.Size = source.Size;
			newListView.SmallImageList = source.SmallImageList;
			newListView.TabIndex = source.TabIndex;
			newListView.View = source.View;
			newListView.Visible = true;
			return newListView;
		}
		private void ClearItems()
		{
			// Removes items from the end backwards, so the indexes of items not yet removed do not
			// shift.
			for(int i=recipientsListView.Items.Count-1;i>=0;i--)
			{
				recipientsListView.Items.RemoveAt(i);
			}

		}
		
		/// <summary>
		/// A groupID of 0 selects all non-deleted contacts; any other value joins t_groupcontacts
		/// to limit the result to that group. whereSql is put in parentheses so an OR inside it
		/// cannot bypass the deleted filter. For example, groupID 5, "1=1" and optout true give
		/// "...group_id=5 and (1=1) and t_contact.optout=0".
		/// </summary>
		private string contactRecipientSQL(int groupID, string whereSql,bool optout)
		{
			string  sql;
            string optoutSql;
			if(optout)
			{
                optoutSql = " and t_contact.optout=0";
			}
			else
			{
                optoutSql = "";
			}

			if(groupID==0)
			{
                sql = "select * from t_contact where deleted=0 and (" + whereSql + ")" + optoutSql;
			}
			else
			{
                sql = "select * from t_contact inner join t_groupcontacts on t_contact.id=t_groupcontacts.contact_id where t_contact.deleted=0 and t_groupcontacts.group_id=" + groupID + " and (" + whereSql + ")" + optoutSql;
			}

			return sql;

		}
		/// <summary>
		/// Selects the distribution groups whose parent is parentGroupId. For 0 or a negative id,
		/// "where 1=0" returns the same columns with no rows.
		/// </summary>
		private string distributionRecipientsSQL(int parentGroupId)
		{
			string sql;
			if(parentGroupId > 0)
			{
                sql = "select t_group.group_id,t_group.parentgroup_id,t_group.groupname from t_group inner join t_distributiongroup on t_distributiongroup.group_id = t_group.group_id where t_group.deleted=0 and t_distributiongroup.parentgroup_id=" + parentGroupId;
			}
			else
			{
                sql = "select t_group.group_id,t_group.parentgroup_id,t_group.groupname from t_group inner join t_distributiongroup on t_distributiongroup.group_id = t_group.group_id where 1=0";
			}
			return sql;
		}

		
		

		/// <summary>
		/// Each row becomes a Contact or Distribution recipient, and only its ListViewItem is added
		/// to the list. The reader is released in finally, even when building a recipient throws.
		/// </summary>
		private void addRecipients(string sql,ArrayList recipients,Recipient.RecipientType recipientType)
		{
			IDataReaderManager readerManager= new IDataReaderManager();
			IDataReader reader=readerManager.GetObject(sql);
            try
            {
                while (reader.Read())
                {

                    if (recipientType == Recipient.RecipientType.Distribution)
                    {
                        Recipient distributionrecipient = new DistributionRecipient(reader);
                        recipients.Add(distributionrecipient.ListViewItem);
                    }
                    else
                    {
                        Recipient recipient = new ContactRecipient(reader);
                        recipients.Add(recipient.ListViewItem);
                    }
                }
            }
            finally
            {
                readerManager.ReleaseObject();
            }

		}

	}
}
