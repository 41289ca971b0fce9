/*
 * Shows contacts in a WinForms DataGrid bound to the default view of one reused DataTable, as an
 * alternative to the list-view manager. LoadRecipients builds a contact query and
 * DisplayRecipients fills the table from it. Selection is read back by checking each view row with
 * DataGrid.IsSelected. Deleting removes rows from the view and then marks those contacts deleted
 * in the database. Adding a recipient appends a new row to the same view, so LoadRecipients must
 * run first to create recipientsDataView.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Melbevik.SmsPress;
 

namespace Melbevik.SmsPress
{
	public class RecipientManagerDataGrid
	{
		private Form ownerForm;
		private DataGrid recipientsDataGrid;
		
		private IComparer comparer;
		private ImageList imgList;
		private ContactPager pager;
		private DataTable recipientsDataTable;
		private DataView recipientsDataView;
		/// <summary>
		/// Reused list that GetSelectedRows clears and refills; DeleteRecipients reads it.
		/// </summary>
		private ArrayList SelectedRows;
		public RecipientManagerDataGrid(Form ParentForm, DataGrid RecipientsDataGrid, IComparer Comparer,ImageList ImgList)
		{
			ownerForm = ParentForm;
			recipientsDataGrid = RecipientsDataGrid;
			comparer = Comparer;
			imgList = ImgList;
			recipientsDataTable = new DataTable();
			SelectedRows = new ArrayList();
		}

		/// <summary>
		/// The style applies only to a bound table named "Recipients". Columns map to database
		/// column names, and custom field i maps to custom_field_(i+1), so the first custom field
		/// is custom_field_1.
		/// </summary>
		private void AddDataGridColumnStyle()
		{
			DataGridTableStyle recipientsGridTableStyle = new DataGridTableStyle();
			recipientsGridTableStyle.GridLineColor = Color.White;
			recipientsGridTableStyle.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			recipientsGridTableStyle.MappingName = "Recipients";
			recipientsGridTableStyle.RowHeadersVisible = false;

			DataGridImageColumn imgColumn =new DataGridImageColumn();
			imgColumn.ImgList = imgList;
			imgColumn.HeaderText = "";
			imgColumn.Width = 32;
			imgColumn.MappingName = "id";
			recipientsGridTableStyle.GridColumnStyles.Add(imgColumn);


			DataGridTextBoxColumn firstNameColumn = new DataGridTextBoxColumn();
			firstNameColumn.HeaderText = "First Name";
			firstNameColumn.Width = 75;
			firstNameColumn.MappingName="first_name";
			firstNameColumn.TextBox.BackColor = Color.White;
			firstNameColumn.TextBox.Cursor = System.Windows.Forms.Cursors.Default;
			firstNameColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;

			recipientsGridTableStyle.GridColumnStyles.Add(firstNameColumn);

			DataGridTextBoxColumn lastNameColumn = new DataGridTextBoxColumn();
			lastNameColumn.HeaderText = "Last Name";
			lastNameColumn.TextBox.BackColor = Color.White;
			lastNameColumn.TextBox.Cursor = System.Windows.Forms.Cursors.Default;
			lastNameColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			lastNameColumn.MappingName="last_name";
			recipientsGridTableStyle.GridColumnStyles.Add(lastNameColumn);

			DataGridTextBoxColumn nickNameColumn = new DataGridTextBoxColumn();
			nickNameColumn.HeaderText = "NickName";
			nickNameColumn.Width = 70;
			nickNameColumn.TextBox.BackColor = Color.White;
			nickNameColumn.TextBox.Cursor = System.Windows.Forms.Cursors.Default;
			nickNameColumn.MappingName="nick_name";
			nickNameColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			recipientsGridTableStyle.GridColumnStyles.Add(nickNameColumn);

			DataGridTextBoxColumn mobileNumberColumn = new DataGridTextBoxColumn();
			mobileNumberColumn.HeaderText = "Mobile Number";
			mobileNumberColumn.Width = 100;
			mobileNumberColumn.TextBox.BackColor = Color.White;
			mobileNumberColumn.TextBox.Cursor = System.Windows.Forms.Cursors.Default;
			mobileNumberColumn.MappingName="msisdn";
			mobileNumberColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			recipientsGridTableStyle.GridColumnStyles.Add(mobileNumberColumn);

			DataGridTextBoxColumn emailColumn = new DataGridTextBoxColumn();
			emailColumn.HeaderText = "Email";
			emailColumn.Width = 100;
			emailColumn.TextBox.BackColor = Color.White;
			emailColumn.TextBox.Cursor = System.Windows.Forms.Cursors.Default;
			emailColumn.MappingName="email";
			emailColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
			recipientsGridTableStyle.GridColumnStyles.Add(emailColumn);

			for(int i=0;i<MergeFieldManager.Instance.CustomFieldCount;i++)
			{
				DataGridTextBoxColumn customFieldColumn = new DataGridTextBoxColumn();
				customFieldColumn.HeaderText = MergeFieldManager.Instance.GetCustomField(i).Name;
				customFieldColumn.Width = 100;
				customFieldColumn.TextBox.BackColor = Color.White;
				customFieldColumn.TextBox.Cursor = System.Windows.Forms.Cursors.Default;
				customFieldColumn.MappingName="custom_field_" + (i+1);
				customFieldColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
				recipientsGridTableStyle.GridColumnStyles.Add(customFieldColumn);
			}
			recipientsDataGrid.TableStyles.Add(recipientsGridTableStyle);

		}
		public void LoadRecipients(int GroupId)
		{
			string sql;
			if (GroupId == 0)
			{
				// The constant recipient_type of 1 tags every loaded row as a contact. Only the
				// all-contacts query is ordered by first name.
				sql = "select *,1 as 'recipient_type'  from t_contact where deleted=0 order by first_name asc";
			}
			else
			{
				sql = "select *,1 as 'recipient_type' from t_contact inner join t_groupcontacts on t_contact.id=t_groupcontacts.contact_id where t_contact.deleted=0 and t_groupcontacts.group_id=" + GroupId;
			}
			DisplayRecipients(sql);
		}
		/// <summary>
		/// sql is a where-clause fragment that is wrapped in parentheses inside the full query.
		/// </summary>
		public void LoadRecipients(string sql, int GroupId)
		{

			if(GroupId==0)
			{
				sql = "select *,1 as 'recipient_type' from t_contact where deleted=0 and (" + sql + ") order by first_name asc";
			}
			else
			{
				sql = "select *,1 as 'recipient_type' from t_contact inner join t_groupcontacts on t_contact.id=t_groupcontacts.contact_id where t_contact.deleted=0 and t_groupcontacts.group_id=" + GroupId + " and (" + sql + ")";
			}

			DisplayRecipients(sql);
		}
		private void DisplayRecipients(string sql)
		{
	
			IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
			try
			{
				IDbCommand comm = DatabaseManager.Instance.CreateCommand(sql,conn);
				comm.CommandType = CommandType.Text;

				DbDataAdapter DA = DatabaseManager.Instance.CreateDataAdapter(comm);
				try
				{
					// The same DataTable is cleared and refilled, so the view and grid stay bound
					// to the same objects across loads. The connection is closed in finally once
					// the fill is done.
					recipientsDataTable.Clear();
					DA.Fill(recipientsDataTable);
				}
				finally
				{
					DatabaseManager.Instance.CloseDbConnection(conn);
				}
				SortHelper.SortData sortData = SortHelper.Instance.GetSortData("contacts");

				recipientsDataView = recipientsDataTable.DefaultView;

				recipientsDataGrid.DataSource = recipientsDataView;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + ex.ToString());
			}

		}
		/// <summary>
		/// Collects the DataRowView of every selected view row, in view order. The returned list is
		/// the shared field, so the next call replaces its contents.
		/// </summary>
		public ArrayList GetSelectedRows()
		{
			SelectedRows.Clear(); 
			for(int i=0;i<recipientsDataView.Count;i++)
			{
				if(recipientsDataGrid.IsSelected(i))
				{
					SelectedRows.Add(recipientsDataView[i]);
				}
			}
			return SelectedRows;
		}
		public bool RemoveAndDeleteRecipients()
		{

			bool success = false;
			this.GetSelectedRows();

			if(SelectedRows.Count > 0)
			{
				string message = "Are you sure you want to permanently delete the selected item(s)?";
				string caption = "SMS Press";
				
				if(DialogResult.Yes == MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{

					int selectedIndex = 0;
					// Scans from the end to find the highest selected row index.
					for(int i=recipientsDataView.Count-1;i>=0;i--)
					{
						if(recipientsDataGrid.IsSelected(i))
						{
							selectedIndex = i;
							break;
						}
					}
					this.DeleteRecipients();
					
					// After deletion, the same index is selected again if a row still exists
					// there. For example, with 10 rows and rows 3 and 7 deleted, index 7 now holds
					// what was row 9.
					if(recipientsDataView.Count > selectedIndex)
					{
						recipientsDataGrid.Select(selectedIndex);
					}
	
					success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Builds one comma-separated id list, deletes each row from the view, then runs the soft
		/// delete and the group-membership delete once each, without batching. The same list is
		/// used for both statements.
		/// </summary>
		private void DeleteRecipients()
		{
			string contactSql = "";
			string contactGroupSql = "";
			string contactIds = "";
			string contactGroupIds = "";
			contactSql = "update t_contact set deleted=1 where id in (";
			contactGroupSql = "delete from t_groupcontacts where contact_id in (";


			recipientsDataGrid.SuspendLayout();
			
			for (int i=0;i<SelectedRows.Count;i++)
			{
				if (contactIds != "")
				{
					contactIds += ",";
					contactGroupIds +=",";
				}
				// With rows whose ids are 4 and 9, the lists become "4,9", giving "... where id in
				// (4,9)".
				contactIds += ((DataRowView)SelectedRows[i])["id"].ToString(); 
				contactGroupIds += ((DataRowView)SelectedRows[i])["id"].ToString();
				((DataRowView)SelectedRows[i]).Delete();
			}

			recipientsDataGrid.ResumeLayout();
					
			IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand dbCommand = DatabaseManager.Instance.CreateCommand();

			dbCommand.Connection= dbConnection;
			dbCommand.CommandType=CommandType.Text;
			if (contactIds != "")
			{
				dbCommand.CommandText = contactSql + contactIds + ")";
				dbCommand.ExecuteNonQuery();
			}
			if (contactGroupIds != "")
			{
				dbCommand.CommandText = contactGroupSql + contactGroupIds + ")";
				dbCommand.ExecuteNonQuery();
			}
				
				
			dbCommand.Dispose();
			DatabaseManager.Instance.CloseDbConnection(dbConnection);

		
	
		}
			
		/// <summary>
		/// The row is added whatever Save returns.
		/// </summary>
		public void AddAndSaveRecipient(Recipient recipient)
		{
			recipient.Save();
			this.AddRecipient(recipient);
		}

		/// <summary>
		/// Only contact recipients get their fields copied into the new row. For any other type, a
		/// row with default values is appended.
		/// </summary>
		public void AddRecipient(Recipient recipient)
		{
			DataRowView row = recipientsDataView.AddNew();

			if (recipient.GetRecipientType() == Recipient.RecipientType.Contact)
			{

				ContactRecipient Contact = (ContactRecipient)recipient;
				row["id"] = Contact.ID;
				row["first_name"] =Contact.FirstName;
				row["last_name"] = Contact.LastName;
				row["nick_name"] = Contact.NickName;
				row["msisdn"] = Contact.Msisdn;
				row["email"] = Contact.Email;
				row["company"] = Contact.Company;
				row["notes"] = Contact.Notes;
				row["custom_field_1"] = Contact.CustomField1;
				row["custom_field_2"] = Contact.CustomField2;
				row["custom_field_3"] = Contact.CustomField3;
				row["custom_field_4"] = Contact.CustomField4;
				row["custom_field_5"] = Contact.CustomField5;
				row["recipient_type"] = (int)Recipient.RecipientType.Contact;

			}
			this.recipientsDataGrid.Refresh();
		}

		public void UpdateAndSaveRecipient(Recipient recipient)
		{
			recipient.Save() ;
			this.UpdateRecipient(recipient);
		} 
		private void UpdateRecipient(Recipient recipient)
		{
		}

		/// <summary>
		/// Does nothing until a load has created the view. The group's name goes in the first_name
		/// column.
		/// </summary>
		public void AddDistributionRecipient(DistributionRecipient recipient)
		{
			if (this.recipientsDataView != null)
			{
				DataRowView row = recipientsDataView.AddNew();
				row["first_name"] = recipient.Name;
				row["recipient_type"] = Recipient.RecipientType.Distribution;
			}
			
		}


	}
}
