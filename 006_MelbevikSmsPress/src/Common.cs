/*
 * Static helpers shared by the SMS client's forms: opening dialogs, mapping contact field names to
 * column indexes and back, flattening distribution lists into unique contact recipients, loading
 * group and t_modetails rows into tables that controls bind to, searching tree nodes by tag,
 * running small SQL queries and updates, and packing or splitting activation keys. Most methods
 * stand alone. The shared state is the static Addr address-book form, which ShowAddressForm reuses
 * until it is disposed. Database helpers that open a connection through DatabaseManager close it
 * at the end of their normal path.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Security.AccessControl;

namespace Melbevik.SmsPress
{
	public class Common
	{
		/// <summary>
		/// Single shared address-book window; ShowAddressForm rebuilds it only when it is null or
		/// disposed, so other code can reach the open instance through this field.
		/// </summary>
		public static Melbevik.SmsPress.frmAddressBook Addr;
		public Common()
		{
		}

		#region ShowForm
		public static void ShowContactForm()
		{
			// A true result from GetMutexValue("Import",600) is treated as an import running on
			// another terminal; only a false result opens the contact dialog, and it opens
			// modelessly.
			if(!LibManageNWInternetOperation.GetMutexValue("Import",600))
			{
				Melbevik.SmsPress.ContactPropertiesDialog ctDetails= new Melbevik.SmsPress.ContactPropertiesDialog();
                ctDetails.Show();
			}
			else
			{
				MessageBox.Show("Data Import process is active on another terminal, Retry after some time");
				return ;
			}
		}

		public static void ShowGroupForm(Melbevik.SmsPress.frmAddressBook addr)
		{
			Melbevik.SmsPress.frmGroupDetails grpDetails= new Melbevik.SmsPress.frmGroupDetails();
			// Shown modally with the address book as owner; the tree is repopulated only when the
			// dialog returns OK, so a cancel leaves the tree unchanged.
			DialogResult result=grpDetails.ShowDialog(addr);
			if (result==DialogResult.OK)
				addr.objCTreeView.PopulateTree(addr.treeView1);


		}

		/// <summary>
		/// This overload blocks until the find dialog closes, while the string overload below opens
		/// it modelessly with an initial argument.
		/// </summary>
		public static void ShowSearchForm()
		{
			Melbevik.SmsPress.frmFindControl FindForm=new Melbevik.SmsPress.frmFindControl();
			FindForm.ShowDialog();
		}
		public static void ShowSearchForm(string arg)
		{
			Melbevik.SmsPress.frmFindControl FindForm=new Melbevik.SmsPress.frmFindControl(arg);
			FindForm.Show();
		}
		#endregion

		#region View Properties
		/// <summary>
		/// Accepts only "small", "large", "list" or "detail"; any other string, including a
		/// different casing, leaves the view as it is, but the list is still refreshed.
		/// </summary>
		public static void ChangeListView(ListView lstVw,string view)
		{
			if (view=="small")
			{
				lstVw.View=System.Windows.Forms.View.SmallIcon;
			}
			if (view=="large")
			{
				lstVw.View=System.Windows.Forms.View.LargeIcon;
			}
			if (view=="list")
			{
				lstVw.View=System.Windows.Forms.View.List;
			}
			if (view=="detail")
			{
				lstVw.View=System.Windows.Forms.View.Details;
			}
			lstVw.Refresh();
		}
		#endregion

		#region Open properties Page
		public static void ShowPropertyForm()
		{
			Common.ShowContactForm();
		}
		#endregion

		#region Send SMS
		public static void DoSendSMS()
		{
			Common.ShowNewMessageForm();
		}
		#endregion

		public static void ShowAddressForm()
		{
            // A shown form is disposed when it is closed, so a new one is built in that case;
            // otherwise the existing window and its state are reused.
            if (Common.Addr == null || Common.Addr.IsDisposed)
            {
                Common.Addr = new frmAddressBook("");
            }
			// Visible and Show bring back an instance that was hidden, and Focus moves input to
			// it.
			Common.Addr.Visible = true;
			Common.Addr.Show();
			Common.Addr.Focus();
		}
		public static void ShowNewMessageForm()
		{
			Melbevik.SmsPress.SendMessageForm msgForm = new Melbevik.SmsPress.SendMessageForm();
			// ShowDialog blocks, so the sender form appears only after the compose dialog closes,
			// whatever result that dialog returns.
			msgForm.ShowDialog();
           
			MessageMTSender.Instance.ShowSenderForm();
		}

		public static void ShowRecipients()
		{
			Melbevik.SmsPress.frmAddressBook addrBook=new Melbevik.SmsPress.frmAddressBook(true);
			addrBook.Show();
		}

        public static bool IsValidEmail(string email)
        {
            return Regex.IsMatch(email, @"^[\w\.\-]+@[a-zA-Z0-9\-]+(\.[a-zA-Z0-9\-]{1,})*(\.[a-zA-Z]{2,}){1,2}$");
        }

		/// <summary>
		/// Returns the index that GetDatabaseFieldName turns back into a column name, compared
		/// case-insensitively: fixed names give 0–5 and 11, the five custom field names from
		/// MergeFieldManager give 6–10, and anything else gives -1. Fixed names are checked first,
		/// so a custom field named "email" still yields 3.
		/// </summary>
		public static int IsFieldName(string FieldName)
		{
			string customfield=MergeFieldManager.Instance.GetCustomField(0).ToString();
			switch(FieldName.ToLower())
			{
				case "first_name" :
					return 0;
				case "last_name" :
					return 1;
				case "nick_name" :
					return 2;
				case "email" :
					return 3;
				case "msisdn" :
					return 4;
				case "company" :
					return 5;
				case "optout" :
					return 11;
				default : break;
			}
			// Custom slots are tried from 0 to 4, so if two custom fields share a name, the lower
			// slot wins.
			if (FieldName.ToLower()==MergeFieldManager.Instance.GetCustomField(0).Name.ToLower())
			{
				return 6;
			}
			if (FieldName.ToLower()==MergeFieldManager.Instance.GetCustomField(1).Name.ToLower())
			{
				return 7;
			}
			if (FieldName.ToLower()==MergeFieldManager.Instance.GetCustomField(2).Name.ToLower())
			{
				return 8;
			}
			if (FieldName.ToLower()==MergeFieldManager.Instance.GetCustomField(3).Name.ToLower())
			{
				return 9;
			}
			if (FieldName.ToLower()==MergeFieldManager.Instance.GetCustomField(4).Name.ToLower())
			{
				return 10;
			}

			return -1;
		}

        public static string getValidEmail(string emailtotest)
        {
          string email="";
          string xRegexPattern = @"([_a-zA-Z0-9-]+(\.[_a-zA-Z0-9-]+)*@[a-zA-Z0-9-]+(\.[a-zA-Z0-9-]+)*\.(([0-9]{1,3})|([a-zA-Z]))*)";
          Regex objRegex = new Regex(xRegexPattern);
          if (objRegex.IsMatch(emailtotest, 0))
          {
            Match objMatch = objRegex.Match(emailtotest, 0);
            email = objMatch.Value;
          }
          return email;
        }

        public static string GetDatabaseFieldName(int rowNo)
        {
            switch(rowNo)
            {
                case 0 :
                    return "First_Name";
                case 1 : 
                    return "Last_Name";
                case 2 :
                    return "Nick_Name";
                case 3 :
                    return "Email";
                case 4 : 
                    return "msisdn";
                case 5 :
                    return "company";
                case 6 :
                    return "custom_field_1";
                case 7 : 
                    return "custom_field_2";
                case 8 :
                    return "custom_field_3";
                case 9 :
                    return "custom_field_4";
                case 10 : 
                    return "custom_field_5";
                case 11 :
                    return "optout";
                default : 
                    return "";
            }
        }

		/// <summary>
		/// Finds the row whose trimmed groupname equals four dashes followed by Name and returns
		/// its group_id, or 0 if no row matches; for example, Name "Sales" matches a row
		/// "----Sales". The combo's DataSource must be a DataTable, as FillListBox sets it.
		/// </summary>
		public static int GetComboValue(ComboBox cmbGroup, string Name)
		{
			int groupId =0;

			DataTable dt= (DataTable) cmbGroup.DataSource;

			foreach (DataRow row in dt.Rows)
			{
				if (row["groupname"].ToString().Trim()=="----"+Name)
				{
					groupId=int.Parse(row["group_id"].ToString());
					break;
				}
			}
			return groupId;
		}

		/// <summary>
		/// Flattens a recipient list. Each distribution entry is loaded by ID and its members are
		/// added, with nested distributions expanded recursively; other entries are added as they
		/// are. The combined list then goes through RemoveDuplicateContact.
		/// </summary>
		public static ArrayList GetContactRecipient(ArrayList oRecipient)
		{
			ArrayList f_Recipient=new ArrayList();
			ArrayList f_DRecipient=new ArrayList();
			for (int nCount=0; nCount<oRecipient.Count;nCount++)
			{

				Recipient oRec=(Recipient)oRecipient[nCount];
				if(oRec.GetRecipientType()==Recipient.RecipientType.Distribution)
				{
					DistributionRecipient oDRec=new DistributionRecipient(oRec.ID);
					for (int nCounter=0;nCounter<oDRec.recipientList.Count;nCounter++)
					{
						Recipient oDRecipient=(Recipient)oDRec.recipientList[nCounter];
						if(oDRecipient.GetRecipientType()==Recipient.RecipientType.Distribution)
						{
							DistributionRecipient oDRec1=new DistributionRecipient(oDRecipient.ID);
							// The recursive call already removes duplicates within the nested
							// list; duplicates across levels are removed by the final call below.
							f_DRecipient=GetContactRecipient(oDRec1.recipientList);
							foreach(Recipient oDRecp in f_DRecipient)
							{
								f_Recipient.Add(oDRecp);
							}
						}
						else
						{
							f_Recipient.Add(oDRecipient);
						}
					}
					oDRec=null;
				}	
				else
				{
					f_Recipient.Add(oRec);
				}
				oRec=null;
			}
			f_Recipient=RemoveDuplicateContact(f_Recipient);
			return f_Recipient;		
		}

		/// <summary>
		/// Keeps only the last occurrence of each ID, changing the passed list in place and
		/// returning it. For each position from the end, earlier indexes with the same ID are
		/// collected; for example, IDs [5,7,5,7] mark indexes 1 and 0, leaving [5,7] from positions
		/// 2 and 3. Every item must be a ContactRecipient or the cast throws.
		/// </summary>
		public static ArrayList RemoveDuplicateContact(ArrayList oRecipient)
		{
			ArrayList m_delete=new ArrayList();
			for (int count=oRecipient.Count-1; count>=1;count--)
			{
				ContactRecipient c_src=(ContactRecipient)oRecipient[count];
				for (int counter=count-1;counter>=0;counter--)
				{
					ContactRecipient c_target=(ContactRecipient)oRecipient[counter];
					if(c_target.ID==c_src.ID && !m_delete.Contains(counter))
					{
						m_delete.Add(counter);
					}
				}
			}
			if(m_delete.Count>0)
			{
				// Ascending order lets the loop below remove from the highest index down, so each
				// removal does not shift indexes still waiting to be removed.
				m_delete.Sort();
				for(int count=m_delete.Count-1;count>=0;count--)
				{
					oRecipient.RemoveAt( int.Parse(m_delete[count].ToString()));
				}
			}
			return oRecipient;
		}

        #region Group Commands
        /// <summary>
        /// Binds the combo to groups with deleted=0, ordered by group_id, with group_id as the
        /// value and groupname as the display text; GetComboValue reads this same table back.
        /// </summary>
        public static void FillListBox(ComboBox CBox)
        {
            IDbConnection objConn = DatabaseManager.Instance.CreateDbConnection();
            DataSet gds = new DataSet();
            DbDataAdapter grpAdapter = DatabaseManager.Instance.CreateDataAdapter("select * from t_group where deleted=0 order by group_id", objConn);
            grpAdapter.Fill(gds);
            grpAdapter.Dispose();

            CBox.DataSource = gds.Tables[0];
            CBox.ValueMember = "group_id";
            CBox.DisplayMember = "groupname";
            DatabaseManager.Instance.CloseDbConnection(objConn);
        }
        #endregion

        public static DataTable GetMODetails()
        {
            DataTable retValue;
            DataSet ds = new DataSet();
            IDbConnection oConn = DatabaseManager.Instance.CreateDbConnection();
            string mosql = "select * from t_modetails";
            // In network mode, only rows whose f_user_id is the current network user's id are
            // read; otherwise every t_modetails row is returned.
            if(App.nw)
              mosql=mosql+" where f_user_id = "+ App.Instance.NetworkUser.Id.ToString()+"";
            DbDataAdapter adpt = DatabaseManager.Instance.CreateDataAdapter(mosql, oConn);
            adpt.Fill(ds);
            adpt.Dispose();
            retValue = ds.Tables[0];
            DatabaseManager.Instance.CloseDbConnection(oConn);
            return retValue;
        }
        /// <summary>
        /// Builds a DisplayMember/ValueMember table of reply choices, with two fixed rows first.
        /// Then each t_modetails row adds rows by its motype: SHA adds a keyword row and a POOLED
        /// row; DED adds either one DED row or the options parsed from etxtdescription plus a
        /// POOLED row; other types add one POOLED row. A null or empty table adds a single POOLED
        /// row.
        /// </summary>
        public static DataTable GetSenderOptions(DataTable MOTable)
        {
            DataTable mDt = new DataTable();
            mDt.Columns.Add("DisplayMember", System.Type.GetType("System.String"));
            mDt.Columns.Add("ValueMember", System.Type.GetType("System.String"));
            
            mDt.Rows.Add(new object[] { "Recipient Can’t Reply", "" });
            mDt.Rows.Add(new object[] { "Recipient May Respond To A Mobile Number", "MOBILE" });
            if (MOTable != null && MOTable.Rows.Count > 0)
            {
                foreach (DataRow dr in MOTable.Rows)
                {
                    switch (dr["motype"].ToString())
                    {
                        case "SHA":
                            mDt.Rows.Add(new object[] { "Message recipient can  respond with keyword " + dr["mokeyword"].ToString(), "SHA" });
                            mDt.Rows.Add(new object[] { "Response to PC required with keyword.", "POOLED" });
                            break;
                        case "DED":
                            object objVal = dr["etxtdescription"];
                            if (objVal == null || Convert.IsDBNull(objVal) || objVal.ToString().Length == 0)
                            {
                                mDt.Rows.Add(new object[] { "Response To e-txt", "DED" });
                            }
                            else
                            {
                                string etxtdes = objVal.ToString();
                                // etxtdescription is read as &-separated parts, and the part
                                // starting with "senderoption=" holds comma-separated
                                // display#value items; "a=1&senderoption=Reply A#RA,Reply B#RB"
                                // adds ("Reply A","RA") and ("Reply B","RB"). Each item must
                                // contain '#'.
                                string[] senderOptions = etxtdes.Split('&');
                                for (int iCount = 0; iCount < senderOptions.Length; iCount++)
                                {
                                    if (senderOptions[iCount].StartsWith("senderoption="))
                                    {
                                        string strOption = senderOptions[iCount];
                                        string[] s_option = strOption.Split('=')[1].Trim().Split(',');

                                        for (int counter = 0; counter < s_option.Length; counter++)
                                        {
                                            mDt.Rows.Add(new object[] { s_option[counter].Split('#')[0], s_option[counter].Split('#')[1] });
                                        }
                                        // Only the first senderoption part is used; later ones are
                                        // ignored.
                                        break;
                                    }
                                }
                                mDt.Rows.Add(new object[] { "Response To e-txt", "POOLED" });
                            }
                            break;
                        default:
                            mDt.Rows.Add(new object[] { "Response To e-txt", "POOLED" });
                            break;
                    }
                }
            }
            else
            {
                mDt.Rows.Add(new object[] { "Response To e-txt", "POOLED" });
            }
            return mDt;
        }

		/// <summary>
		/// Depth-first walk below SubNode that compares each Tag's text with id_to_select. A
		/// matching node is selected and its children are skipped, but its siblings are still
		/// searched, so with duplicate tags the last match visited stays selected. Every visited
		/// node needs a non-null Tag.
		/// </summary>
		public static void SelectNode(TreeView tv, TreeNode SubNode, string id_to_select)
		{

			if(SubNode.Tag.ToString()==id_to_select)
			{
				tv.SelectedNode=SubNode;
			}
			else if(SubNode.Nodes.Count>0)
			{
				foreach(TreeNode newSubNode in SubNode.Nodes)
				{
					SelectNode(tv, newSubNode, id_to_select);
				}
			}
		}	
		/// <summary>
		/// Same walk as SelectNode, but it expands each matching node that is not beneath an
		/// earlier match, instead of selecting it.
		/// </summary>
		public static void ExpandNode(TreeNode SubNode, string id_to_select)
		{
			if(SubNode.Tag.ToString()==id_to_select)
			{
				SubNode.Expand();
			}
			else if(SubNode.Nodes.Count>0)
			{
				foreach(TreeNode newSubNode in SubNode.Nodes)
				{
					ExpandNode(newSubNode, id_to_select);
				}
			}
		}

		/// <summary>
		/// Unlike SelectNode, this stops at the first match in depth-first order and returns it, or
		/// returns null if no node matches.
		/// </summary>
		public static TreeNode GetTreeNode(TreeNode SubNode, string id_to_select)
		{
			TreeNode tnode;

			if(SubNode.Tag.ToString()==id_to_select)
			{
				return SubNode;
			}
			else 
			{
				foreach(TreeNode newSubNode in SubNode.Nodes)
				{
					tnode=GetTreeNode(newSubNode, id_to_select);
					if (tnode!=null)
					{
						return tnode;
					}
				}
			}
			return null; 
		}	

		/// <summary>
		/// Returns the id of the first t_contact row with this msisdn, custom_field_5 'Manual' and
		/// deleted=1, or 0 when there is none; Normalize doubles quotes in the number before it
		/// goes into the SQL literal.
		/// </summary>
		public static int GetManualContactId(string CellNo)
		{
			int nCount=0;
			IDbConnection objConn=DatabaseManager.Instance.CreateDbConnection();
			IDbCommand cmd=DatabaseManager.Instance.CreateCommand();
			cmd.Connection=objConn;
			cmd.CommandType=CommandType.Text;
			cmd.CommandText="select id from t_contact where msisdn='"+ Normalize(CellNo) +"' and custom_field_5='Manual' and deleted=1";
			IDataReader rdr=cmd.ExecuteReader();
			try
			{
				if(rdr.Read())
				{
					nCount=Convert.ToInt32(rdr[0]);
				}
			}
			finally
			{
				rdr.Close();
				rdr.Dispose();
			}
			cmd.Dispose();
			DatabaseManager.Instance.CloseDbConnection(objConn);
			return nCount;
		}
		/// <summary>
		/// Returns true and shows a message when current plus new selections exceed limit; a total
		/// equal to limit is allowed. With limit 100 and 90 selected, 10 new gives false and 11 new
		/// gives true.
		/// </summary>
		public static bool BulkRecipientsSelected(int limit, int currentSelected, int newSelected)
		{
			int total=currentSelected+newSelected;
			if (total>limit)
			{
				App.Instance.UserInfo(null, "To send a message to more than "+ limit +" recipients create one or more Groups containing all the recipients and then send your message to that Group or those Groups.");
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Builds "First Last (mobile);" when a name exists, or "mobile;" otherwise: ("Ann", null,
		/// "4712") gives "Ann (4712);", and (null, "", " 4712") gives "4712;". Without a mobile,
		/// the result is the names with a trailing space, or an empty string.
		/// </summary>
		public static string PrepareRecipientDisplayText(string fname, string lname, string mobile)
		{
			string retValue="";
			if(fname!=null&&fname.Trim()!="")
			{
				retValue=fname.Trim()+" ";
			}
			if(lname!=null&&lname.Trim()!="")
			{
				retValue=retValue+lname.Trim()+" ";
			}
			if(mobile!=null&&mobile.Trim()!="")
			{
				if(retValue.Trim()!="")
				{
					retValue=retValue+"("+mobile+");";
				}
				else
				{
					retValue=retValue+mobile.Trim()+";";
				}
			}
			return retValue;
		}

		/// <summary>
		/// Minutes since midnight, ignoring the date and seconds; 14:35 gives 14*60+35 = 875.
		/// </summary>
		public static int GetTimeInMinutes(DateTime datetime)
		{
			return datetime.Hour*60+datetime.Minute;
		}
		/// <summary>
		/// Takes a comma-separated list of numbers, each optionally wrapped in single quotes with
		/// doubled inner quotes. That wrapping is undone first so the value is not escaped twice,
		/// and each value is then requoted through Normalize into an IN list; "'123', 456" becomes
		/// ('123','456'). Returns the count ExecSQLNoRec reports.
		/// </summary>
		public static int OptOutUser(string msisdn)
		{
			StringBuilder inList=new StringBuilder();
			foreach(string item in msisdn.Split(','))
			{
				string value=item.Trim();
				if(value.Length>=2 && value.StartsWith("'") && value.EndsWith("'"))
				{
					value=value.Substring(1,value.Length-2).Replace("''","'");
				}
				if(inList.Length>0)
				{
					inList.Append(",");
				}
				inList.Append("'").Append(Normalize(value)).Append("'");
			}
			string sql_stmt="update t_contact set optout=1 where msisdn in ("+inList.ToString()+")";
			int cnt=DatabaseManager.Instance.ExecSQLNoRec(sql_stmt);
			return cnt;
		}
		/// <summary>
		/// Doubles each single quote so the text can sit inside a SQL string literal, so O'Neil
		/// becomes O''Neil; null input throws.
		/// </summary>
		public static string Normalize(string s)
		{
			return s.Replace("'","''");
		}
        /// <summary>
        /// Reverses EncodeActivationKey: Base64-decodes the key as UTF-8 when isencoded is set,
        /// then splits it on the \x001C separator. The trailing separator leaves an empty last
        /// element, so six fields give seven entries.
        /// </summary>
        public static string[] getvaluesfromActivationKey(string activationKey, bool isencoded)
        {
            string applicationIdSeperator = "\x001C";
            if (isencoded)
            {
                Encoding encoder = new System.Text.UTF8Encoding();

                activationKey = encoder.GetString(Convert.FromBase64String(activationKey));
            }
            string[] s_values = activationKey.Split(applicationIdSeperator.ToCharArray());
            return s_values;
        }
        /// <summary>
        /// When isencoded is false, the plain key comes from the current user object; when it is
        /// true, the registry value ActivationKey is read and decoded.
        /// </summary>
        public static string[] getvaluesfromActivationKey(bool isencoded)
        {
            string activationKey = "";
            if (!isencoded)
            {
                activationKey = App.Instance.User.ActivationKey;
            }
            else
            {
                activationKey = RegistryManager.Instance.GetStringValue("ActivationKey", "", "");

            }
            return getvaluesfromActivationKey(activationKey, isencoded);
        }

        /// <summary>
        /// Appends the six values in this order, each followed by the separator, then returns the
        /// UTF-8 bytes as Base64; the array from getvaluesfromActivationKey follows the same order.
        /// </summary>
        public static string EncodeActivationKey(string productkey, string username, string password, string firstname, string lastname, string organization)
        {
            StringBuilder encodevalues = new StringBuilder();


            encodevalues.Append(productkey);
            encodevalues.Append("\x001C");
            encodevalues.Append(username);
            encodevalues.Append("\x001C");
            encodevalues.Append(password);
            encodevalues.Append("\x001C");
            encodevalues.Append(firstname);
            encodevalues.Append("\x001C");
            encodevalues.Append(lastname);
            encodevalues.Append("\x001C");
            encodevalues.Append(organization);
            encodevalues.Append("\x001C");
            UTF8Encoding encoder = new System.Text.UTF8Encoding();
            return Convert.ToBase64String(encoder.GetBytes(encodevalues.ToString()));

        }
    }
}
