/*
 * Models a distribution group kept in t_group, with contact members linked through t_groupcontacts
 * and nested groups linked through t_distributiongroup. The ID constructors call GetDetail, which
 * reads the name and fills recipientList. The data-reader constructors take only the id, parent
 * and name from a row. Save writes the group row, through sp_group when App.nw is set or otherwise
 * through text SQL after a duplicate-name check. Save(ListView) then rewrites the membership rows
 * from a list in one transaction. Static helpers find or create groups by name and link contacts
 * to them, cutting names to 15 characters and splitting on '|'.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;


namespace Melbevik.SmsPress
{
	/// <summary>
	/// Summary description for DistributionRecipient.
	/// </summary>
	public class DistributionRecipient : Recipient
	{
		/// <summary>
		/// Group name. It stays null until it is set or loaded, and Save and IsDuplicateGroup call
		/// methods on it, so it must be set before either one runs.
		/// </summary>
		String name = null;
		/// <summary>
		/// Id of the parent group. It is taken from the second column of a row, or from
		/// parentgroup_id, and both save paths write it back to parentgroup_id.
		/// </summary>
		int parentId = 0;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

        public int ParentGroupId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }

        /// <summary>
        /// Read by GetDetail. True loads every non-deleted member contact, and false leaves out
        /// contacts with optout set. The ID-only constructor keeps the default of true.
        /// </summary>
        bool bSelectOptOutMember = true;
        /// <summary>
        /// Shared by GetDetail, which fills a "GroupDetail" table, and by IsGroupExist, which
        /// refills a "Group" table. Both tables live as long as this object.
        /// </summary>
        DataSet ObjDataSet = new DataSet();
        /// <summary>
        /// Member recipients of this group: contacts first, then nested groups. GetDetail and
        /// LoadGroupContacts both append to it without clearing it, so each call adds to any
        /// members already present.
        /// </summary>
        public System.Collections.ArrayList recipientList = new System.Collections.ArrayList();


        #region Constructors
		/// <summary>
		/// Creates an empty group. The name stays null and nothing is loaded, so Name must be set
		/// before Save.
		/// </summary>
		public DistributionRecipient()
		{
		}

        /// <summary>
        /// Loads the group with this id and all its members, including contacts that have opted
        /// out.
        /// </summary>
        public DistributionRecipient(int Gid)
        {
            // ID is assigned before GetDetail because every query GetDetail runs is built from ID.
            ID = Gid;
            GetDetail();
        }

        public DistributionRecipient(int Gid, bool bSelectOptOut)
        {
            // Set before GetDetail, which reads this field to decide whether opted-out contacts
            // are loaded.
            bSelectOptOutMember = bSelectOptOut;
            ID = Gid;
            GetDetail();            
        }

        /// <summary>
        /// Builds a group from a row by position: column 0 is the id, 1 the parent id and 2 the
        /// name. This matches the column order of the nested-group query in GetDetail. Members are
        /// not loaded, so recipientList stays empty.
        /// </summary>
        public DistributionRecipient(IDataReader dataReader)
        {
            ID = Convert.ToInt32(dataReader[0]);
            parentId = Convert.ToInt32(dataReader[1]);
            Name = GetTextFieldFromDataReader(dataReader, 2);
        }

        /// <summary>
        /// Builds a group from a row by the column names group_id, parentgroup_id and groupname, so
        /// column order does not matter. As with the positional constructor, members are not
        /// loaded.
        /// </summary>
        public DistributionRecipient(IDataReader dataReader, string sNew)
        {
            ID = Convert.ToInt32(dataReader.GetValue(dataReader.GetOrdinal("group_id")));
            parentId = Convert.ToInt32(dataReader.GetValue(dataReader.GetOrdinal("parentgroup_id")));
            Name = GetTextFieldFromDataReader(dataReader, "groupname");
        }
        #endregion

        /// <summary>
        /// Runs three reads on one connection: the group row into ObjDataSet, then the member
        /// contacts, then the nested groups. Each member is added to recipientList. The connection
        /// is closed only after the last reader, so all three queries use it.
        /// </summary>
        private void GetDetail()
        {
            // ID is written into the query text. An id that is not in the table gives no rows.
            string SqlStr = "select * from t_group where group_id=" + ID;
            System.Data.Common.DbDataAdapter ObjDbDataAdapter;
            IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
            ObjDbDataAdapter = DatabaseManager.Instance.CreateDataAdapter(SqlStr, dbConnection);
            ObjDbDataAdapter.Fill(ObjDataSet, "GroupDetail");
            ObjDbDataAdapter.Dispose();

            // With no matching row the name stays as it was, which is null for a newly built
            // object.
            if(ObjDataSet.Tables["GroupDetail"].Rows.Count >=1)
            {
                name = ObjDataSet.Tables["GroupDetail"].Rows[0]["groupname"].ToString();
            }

            //Add Group members
            if (bSelectOptOutMember)
            {
                // Both branches select contacts that are not deleted and have a non-deleted link
                // row for this group. This branch keeps contacts that have optout set.
                SqlStr = "select * from t_contact where deleted=0 and id in(" +
                             " select contact_id from " +
                             "t_groupcontacts where deleted=0 and group_id=" + ID + ")";
            }
            else
            {
                // Adds optout=0, so opted-out contacts are left out of recipientList.
                SqlStr = "select * from t_contact where deleted=0 and optout=0 and id in(" +
                " select contact_id from " +
                "t_groupcontacts where deleted=0 and group_id=" + ID + ")";

            }
            IDataReader dataReader = DatabaseManager.Instance.ExecSQL(SqlStr, dbConnection);
            try
            {
                while (dataReader.Read())
                {
                    // Each contact row becomes a ContactRecipient built from the reader's current
                    // row.
                    Recipient recipient = CreateRecipient(Recipient.RecipientType.Contact, dataReader);
                    recipientList.Add(recipient);
                }
            }
            finally
            {
                // Closed in finally, so the reader is released even if building a recipient
                // throws.
                dataReader.Close();
                dataReader.Dispose();
            }

            // Selects nested groups: non-deleted groups linked in t_distributiongroup with this
            // group as their parent. The columns are listed in the order the positional
            // constructor expects: id, parent id, name.
            string strSql = "select t_group.group_id,t_group.parentgroup_id,t_group.groupname from t_group " +
                "inner join t_distributiongroup " +
                "on t_group.group_id = t_distributiongroup.group_id " +
                "where t_group.deleted=0 and t_distributiongroup.parentgroup_id=" + ID.ToString();


            //Add recipient group members
            dataReader = DatabaseManager.Instance.ExecSQL(strSql, dbConnection);
            try
            {
                while (dataReader.Read())
                {
                    // Nested groups are built by the positional constructor, which does not call
                    // GetDetail. Only one level is loaded, and each nested group's own
                    // recipientList is empty.
                    Recipient recipientDist = CreateRecipient(Recipient.RecipientType.Distribution, dataReader);
                    recipientList.Add(recipientDist);
                }
            }
            finally
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            DatabaseManager.Instance.CloseDbConnection(dbConnection);

        }

        /// <summary>
        /// Reloads members without reading the group row, using the same contact query and
        /// nested-group query as GetDetail on a fresh connection. The parameter hides the field of
        /// the same name, so the field is neither read nor changed.
        /// </summary>
        public void LoadGroupContacts(bool bSelectOptOutMember)
        {
            IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
            //Add Group members
            string strSql = "";
            if (bSelectOptOutMember)
            {
                strSql = "select * from t_contact where deleted=0 and id in(" +
                             " select contact_id from " +
                             "t_groupcontacts where deleted=0 and group_id=" + ID + ")";
            }
            else
            {
                strSql = "select * from t_contact where deleted=0 and optout=0 and id in(" +
                " select contact_id from " +
                "t_groupcontacts where deleted=0 and group_id=" + ID + ")";

            }
            IDataReader dataReader = DatabaseManager.Instance.ExecSQL(strSql, dbConnection);
            try
            {
                while (dataReader.Read())
                {
                    Recipient recipient = CreateRecipient(Recipient.RecipientType.Contact, dataReader);
                    recipientList.Add(recipient);
                }
            }
            finally
            {
                dataReader.Close();
                dataReader.Dispose();
            }

            strSql = "select t_group.group_id,t_group.parentgroup_id,t_group.groupname from t_group " +
                "inner join t_distributiongroup " +
                "on t_group.group_id = t_distributiongroup.group_id " +
                "where t_group.deleted=0 and t_distributiongroup.parentgroup_id=" + ID.ToString();


            //Add recipient group members
            dataReader = DatabaseManager.Instance.ExecSQL(strSql, dbConnection);
            try
            {
                while (dataReader.Read())
                {
                    Recipient recipientDist = CreateRecipient(Recipient.RecipientType.Distribution, dataReader);
                    recipientList.Add(recipientDist);
                }
            }
            finally
            {
                dataReader.Close();
                dataReader.Dispose();
            }
            DatabaseManager.Instance.CloseDbConnection(dbConnection);
        }

        /// <summary>
        /// Turns the reader's current row into a recipient of the given type. Any type other than
        /// Contact or Distribution gives null.
        /// </summary>
        public Recipient CreateRecipient(Recipient.RecipientType type, IDataReader dataReader)
        {
            Recipient recipient = null;
            switch (type)
            {
                case Recipient.RecipientType.Contact :
                    recipient = new ContactRecipient(dataReader);
                    break;
                case Recipient.RecipientType.Distribution :
                    recipient = new DistributionRecipient(dataReader);
                    break;
            }

            return recipient;
        }

        /// <summary>
        /// Looks the column up by name. A DBNull value gives null and anything else gives its
        /// ToString text, so numeric columns also come back as text.
        /// </summary>
        private string GetTextFieldFromDataReader(IDataReader dataReader, string fieldname)
        {
            if (Convert.IsDBNull(dataReader.GetValue(dataReader.GetOrdinal(fieldname))) == false)
            {
                return dataReader.GetValue(dataReader.GetOrdinal(fieldname)).ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads by index with GetString, so the column must hold a string. DBNull gives null.
        /// </summary>
        private string GetTextFieldFromDataReader(IDataReader dataReader, int fieldIndex)
        {
            if (dataReader.IsDBNull(fieldIndex) == false)
            {
                return dataReader.GetString(fieldIndex);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Save(ListView) relies on this value. Any item whose type is not Contact is stored in
        /// t_distributiongroup as a nested group.
        /// </summary>
        public override Recipient.RecipientType GetRecipientType()
        {
            return Recipient.RecipientType.Distribution;
        }

        /// <summary>
        /// Used as the row text of DistributionListViewItem. It is null when no name has been set
        /// or loaded.
        /// </summary>
        public override string GetDisplayText()
        {
            return name;
        }

        /// <summary>
        /// Creates a new row on each call and points it at this recipient.
        /// DistributionListViewItem.Update fills in its text.
        /// </summary>
        public override void CreateListViewItem()
        {
            this.ListViewItem = new DistributionListViewItem(this);
        }

        /// <summary>
        /// This function is used to save the Distribution Recipients
        /// </summary>
        public bool Save(ListView lstRecipients)
        {
            // The group row is saved first so that a new group has its ID before the membership
            // rows are written. If that save fails, nothing else is touched and false is returned.
            if (Save() == false)
                return false;

            IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
            cmd.Connection = conn;

            cmd.CommandType = CommandType.Text;
          
            // All deletes and inserts below share this transaction. Any exception rolls every one
            // of them back and is rethrown, while the group row already written by Save() stays.
            IDbTransaction tx = conn.BeginTransaction();
            cmd.Transaction = tx;
            try
            {
            // Every existing contact link and nested-group link of this group is removed, then the
            // list is written back. The list therefore becomes the whole membership, and an empty
            // list leaves the group with no members. These are real deletes, unlike the deleted
            // flag used on t_group.
            cmd.CommandText = "delete from t_groupcontacts where group_id=" + ID.ToString();
            cmd.ExecuteNonQuery();

            cmd.CommandText = "delete from t_distributiongroup where parentgroup_id=" + ID.ToString();
            cmd.ExecuteNonQuery();

    
            foreach(ListViewItem listViewItem in lstRecipients.Items)
            {
                // Each item must be a RecipientListViewItem. Any other item makes the cast throw,
                // and the transaction rolls back.
                RecipientListViewItem recipientListViewItem = (RecipientListViewItem)listViewItem;
                // Contacts go to t_groupcontacts, and every other type goes to t_distributiongroup
                // with this group as parent. For example, with ID 7, a contact with ID 12 gives
                // the row (7, 12) in t_groupcontacts.
                if (recipientListViewItem.Recipient.GetRecipientType() == Recipient.RecipientType.Contact)
                {
                    cmd.CommandText = "insert into t_groupcontacts(group_id,contact_id) values(" + ID.ToString() + ","
                        + recipientListViewItem.Recipient.ID + ")";            
                }
                else
                {
                    cmd.CommandText = "insert into t_distributiongroup(parentgroup_id,group_id) values(" + ID.ToString() + ","
                        + recipientListViewItem.Recipient.ID + ")";   
                }
                cmd.ExecuteNonQuery();
            }
                tx.Commit();
            }
            catch
            {
                tx.Rollback();
                throw;
            }
            finally
            {
            // Runs on success and on failure alike, releasing the command and closing the
            // connection.
            cmd.Dispose();
            DatabaseManager.Instance.CloseDbConnection(conn);
            }
        
            return true;
        }

        /// <summary>
        /// Adds a string parameter of size 15. It is set to the text, or to DBNull when the text is
        /// null, empty or only spaces. Numbers are passed as text too: a parentId of 3 is sent as
        /// "3", and 0 is sent as "0" rather than DBNull.
        /// </summary>
        private void AddTextFieldParamToCommand(IDbCommand command, string paramName, string textField)
        {
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, DbType.String, 15));
            if (textField != null && textField.Trim().Length > 0)
                ((IDataParameter)command.Parameters[paramName]).Value = textField;
            else
                ((IDataParameter)command.Parameters[paramName]).Value = DBNull.Value;
        }

        public bool SaveForNW()
        {
            bool bResult = false;

            IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "sp_group";

            cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", DbType.Int32));
            ((IDataParameter)cmd.Parameters["@id"]).Value = ID;

            // A null name is sent as DBNull.
            cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@gname", DbType.String, 15));
            ((IDataParameter)cmd.Parameters["@gname"]).Value =
                name == null ? DBNull.Value : (object)name;

            cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@pid", DbType.Int32));
            ((IDataParameter)cmd.Parameters["@pid"]).Value = parentId;

            cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@deleted", DbType.Int32));
            ((IDataParameter)cmd.Parameters["@deleted"]).Value = 0;

            cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@nid", DbType.Int32));
            ((IDataParameter)cmd.Parameters["@nid"]).Direction = ParameterDirection.Output;            

            cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@retval", DbType.Int32));
            ((IDataParameter)cmd.Parameters["@retval"]).Direction = ParameterDirection.ReturnValue;

            try
            {
                cmd.ExecuteNonQuery();
                // A return value of 1 counts as success and makes @nid the group's ID. Any other
                // value returns false and leaves ID unchanged.
                int retval = (int)((IDataParameter)cmd.Parameters["@retval"]).Value;
                if (retval == 1)
                    ID = (int)((IDataParameter)cmd.Parameters["@nid"]).Value;

                
                if (retval == 1)
                    bResult = true;
                else
                    bResult = false;
            }
            catch (Exception)
            {
                // Any exception, including a failed cast of @retval, is reported to the user and
                // turns into false rather than being thrown.
                App.Instance.UserError(null, "Could not save Group. Try again later.");
                bResult = false;
            }
            finally
            {
                cmd.Dispose();
                DatabaseManager.Instance.CloseDbConnection(conn);
            }

            return bResult;
        }


        /// <summary>
        /// Writes the group row and returns true on success. An empty or blank name, a name held by
        /// another non-deleted group, or any exception returns false without throwing.
        /// </summary>
        public override bool Save()
        {
            bool bResult = false;
			// Blank names are refused before any database work.
			if (name.Trim().Length == 0)
				return false;

            // When App.nw is set, the stored-procedure path is used instead, and it runs no
            // duplicate-name check.
            if (App.nw)
                return SaveForNW();
			
			IDbConnection conn = null;
			IDbCommand cmd = null;

			try
			{
				conn = DatabaseManager.Instance.CreateDbConnection();
				cmd = DatabaseManager.Instance.CreateCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				// The duplicate check runs on the same command and leaves its query in
				// CommandText. The update or insert text below replaces that query.
				if (this.IsDuplicateGroup(cmd) == false)
				{
					
					string strSql;
                    // A nonzero ID means the row exists, so it is updated. deleted is set back to
                    // 0, so saving also restores a soft-deleted group.
                    if (ID != 0)
                    {
                        strSql = "";
                        strSql += "update t_group set ";

                        strSql += "parentgroup_id = @ParentId,";

                        strSql += "groupname = @GroupName ,";
                        strSql += "deleted=0 ";

                        strSql += "where group_id = " + ID.ToString();
                        cmd.CommandText = strSql;

                        // Both values go in as string parameters of size 15 through
                        // AddTextFieldParamToCommand.
                        AddTextFieldParamToCommand(cmd, "@ParentId", parentId.ToString());
                        AddTextFieldParamToCommand(cmd, "@GroupName", name);
                        
                        cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID", DbType.Int32));
                        ((IDataParameter)cmd.Parameters["@ID"]).Value = ID;

                        cmd.ExecuteNonQuery();                       

                    }
                    else
                    {
                        // ID 0 means a new group, so the row is inserted with deleted=0.
                        strSql = "";
                        strSql += "insert into t_group ";
                        strSql += "(";
                        strSql += "parentgroup_id, groupname,deleted ";
                        strSql += ") ";
                        strSql += "values ";
                        strSql += "(@ParentId,";
                        strSql += "@GroupName";
                        strSql += ",0)";

                        cmd.CommandText = strSql;

                        AddTextFieldParamToCommand(cmd, "@ParentId", parentId.ToString());
                        AddTextFieldParamToCommand(cmd, "@GroupName", name);
                        cmd.ExecuteNonQuery();                       

                        // SELECT @@IDENTITY returns the last identity value created on this
                        // connection. It becomes ID, so later calls such as Save(ListView) write
                        // membership rows for the new group.
                        cmd.CommandText = "SELECT @@IDENTITY";                        
                        IDataReader dataReader = cmd.ExecuteReader();
                        try
                        {
                            if (dataReader.Read())
                            {
                                ID = Convert.ToInt32(dataReader[0]);
                            }
                        }
                        finally
                        {
                            dataReader.Close();
                            dataReader.Dispose();
                        }
                    }
                    // Reached only when the duplicate check passed and the write raised no
                    // exception.
                    bResult = true;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				cmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(conn);
			}

            return bResult;
		}

		/// <summary>
		/// This function is used to check wether this group by the same name is
		/// already exist 
		/// </summary>
		///if that group exist it will return true
        private bool IsDuplicateGroup(IDbCommand cmd)
        {
            String strSql = "";
            if (ID == 0)
            {
                strSql = "select count(group_id) from t_group where deleted=0 and  groupname='" + name.Replace("'","''")
                   + "'";
            }
            else
            {
                strSql = "select count(group_id) from t_group where deleted=0 and  groupname='" + name.Replace("'","''")
                   + "' and group_id<>" + ID.ToString();
            }

            cmd.CommandText = strSql;
			int n = (int)cmd.ExecuteScalar();
			if (n > 0)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// This function is used to delete group from the database
        /// </summary>
		public override void Delete()
		{
            if (ID > 0)
            {
                
                IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
                IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
                cmd.Connection = conn;
                try
                {

                string strSql = "update t_group set deleted=1 where group_id = @GroupId";
                cmd.CommandText = strSql;
                cmd.CommandType = CommandType.Text;
                // The id is passed as a string parameter built by AddTextFieldParamToCommand.
                AddTextFieldParamToCommand(cmd, "@GroupId", ID.ToString());

                cmd.ExecuteNonQuery();

                strSql = "delete from t_groupcontacts where group_id = @GroupId";
                // The command is reused, so the earlier @GroupId is cleared before it is added
                // again.
                cmd.Parameters.Clear();
                cmd.CommandText = strSql;
                AddTextFieldParamToCommand(cmd, "@GroupId", ID.ToString());

                cmd.ExecuteNonQuery();
                }
                finally
                {
                    cmd.Dispose();
                    DatabaseManager.Instance.CloseDbConnection(conn);
                }
            }            
        }

        /// <summary>
        /// Returns true when a non-deleted group has the given name, compared on its first 15
        /// characters with spaces trimmed. A blank name returns false, and any error while querying
        /// returns true.
        /// </summary>
        public bool IsGroupExist(String GroupName)
        {
            if (GroupName.Trim().Length == 0)
                return false;

            // Example: a 20-character name is cut to its first 15 characters, then trimmed when it
            // is set as the parameter.
            if (GroupName.Length > 15)
                GroupName = GroupName.Substring(0, 15);
            
            IDbConnection conn;
            System.Data.Common.DbDataAdapter ObjDbDataAdapter;
            string strSql="";
            conn = DatabaseManager.Instance.CreateDbConnection();
            try
            {
                strSql = "select * from t_group where deleted=0 and groupname=@GroupName";
                ObjDbDataAdapter = DatabaseManager.Instance.CreateDataAdapter(strSql,conn);
                ObjDbDataAdapter.SelectCommand.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@GroupName", DbType.String, 15));
                ((IDataParameter)ObjDbDataAdapter.SelectCommand.Parameters["@GroupName"]).Value = GroupName.Trim();
                // The Group table of ObjDataSet is reused across calls, so it is cleared before
                // filling. Otherwise rows from an earlier name would be counted.
                if (ObjDataSet.Tables["Group"] != null)
                    ObjDataSet.Tables["Group"].Clear();
                ObjDbDataAdapter.Fill(ObjDataSet,"Group");
                ObjDbDataAdapter.Dispose();
            }
            catch ( Exception  )
            {
                return true;
            }
            finally
            {
                DatabaseManager.Instance.CloseDbConnection(conn);
            }
            if(ObjDataSet.Tables["Group"].Rows.Count >=1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Accepts names made only of letters, digits, underscores and spaces, with at least one
        /// character. A leading '*' is refused. For example, "Sales team_2" passes, while "Sales-2"
        /// and "" fail.
        /// </summary>
        public bool IsValidGroupName(String GroupName)
        {
            bool bRet = true;
            if (GroupName.StartsWith("*"))
            {
                bRet = false;
            }
            if(!System.Text.RegularExpressions.Regex.IsMatch(GroupName, "^[0-9a-zA-Z_ ]+$"))
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Finds the non-deleted group with this name, or creates one under parent 1, then links
        /// the contact to it. Returns false if any query fails and true otherwise, including when
        /// no link is written because an id is not above 0.
        /// </summary>
        public static bool AddGroup(String GroupName, int ContactId)
        {
            string strSql;
            int iGroupId = 0;
            object objGroupId = null;
            
            if(GroupName.Trim().Length== 0)
                return false;

            // Names longer than 15 characters are cut before the lookup and the insert, so a
            // longer name matches a group stored under its first 15 characters.
            if(GroupName.Length> 15)
                GroupName = GroupName.Substring(0,15);

            IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;

            try
            {
                try
                {
                    strSql = "select group_id from t_group where deleted=0 and groupname='" + GroupName.Trim().Replace("'", "''") +"'";
                    cmd.CommandText = strSql;
                    objGroupId = cmd.ExecuteScalar();
                }
                catch (Exception) 
                {
                    return false;
                }            

                // No matching group was found, so it is inserted with parentgroup_id 1 and then
                // queried again by name to get its new id.
                if (objGroupId == null)
                {
                    try
                    {
                        strSql = "insert into t_group(parentgroup_id,groupname) values(1,'" + GroupName.Trim().Replace("'", "''") + "')";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception) 
                    {
                        return false;
                    }


                    try
                    {
                        strSql = "select group_id from t_group where deleted=0 and groupname='" + GroupName.Trim().Replace("'", "''") +"'";
                        cmd.CommandText = strSql;
                        objGroupId = cmd.ExecuteScalar();
                        if (objGroupId != null && objGroupId != DBNull.Value)
                        {
                            iGroupId = (int)objGroupId;
                        }
                    }
                    catch (Exception) 
                    {
                        return false;
                    }
                }
                else
                {
                    iGroupId = (int)objGroupId;
                }
                try
                {
                    // A link is written only when both ids are above 0. For example, ContactId 0
                    // still creates the group but adds no link, and the method returns true.
                    if (iGroupId > 0 && ContactId >0)
                    {
                        // The link is deleted before it is inserted, so the pair ends up with
                        // exactly one row however often this is called.
                        strSql = "delete from t_groupcontacts where group_id=" + iGroupId +" and contact_id=" + ContactId;
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();

                        strSql = "insert into t_groupcontacts(group_id,contact_id) values(" + iGroupId +","+ ContactId + ")";
                        cmd.CommandText = strSql;
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception )
                {
                    return false;
                }
            }
            finally
            {
                cmd.Dispose();
                DatabaseManager.Instance.CloseDbConnection(conn);
            }
            return true;
        }


        /// <summary>
        /// Links contact CID to each existing group named in GroupName, using the caller's command
        /// and so its connection and any transaction set on it. Names are split on '|'. Entries
        /// that are empty or start with '*' are skipped, as are names with no non-deleted group.
        /// For example, "Sales|*VIP|Staff" links CID to Sales and Staff only. No group is created
        /// here.
        /// </summary>
        public static bool AddGroupContactsLink(IDbCommand cmd, String GroupName,int CID)
        {
            bool bResult = true;
            string strSql = "";
            object objGroupId = null;

            try
            {
                string[] sGName ={""};
                char[] arSplit ={'|'};
                int i = 0;

                // The split happens only when '|' appears after the first character. Otherwise the
                // whole string is treated as one name.
                if (GroupName.IndexOf("|", 0) > 0)
                {
                    sGName = GroupName.Split(arSplit);
                }
                else
                {
                    sGName[0] = GroupName;
                }

                for (i = 0; i < sGName.Length; i++)
                {
                    if (sGName[i].Length > 0 && !sGName[i].StartsWith("*"))
                    {
                        strSql = "select group_id from t_group where deleted=0 and groupname='" + sGName[i].Trim().Replace("'", "''") + "'";
                        cmd.CommandText = strSql;
                        objGroupId = cmd.ExecuteScalar();
                        // A link needs a group id and a CID both above 0. As in AddGroup, the old
                        // link is deleted before the new one is inserted, so the pair has one row.
                        if (objGroupId != null && objGroupId != DBNull.Value && ((int)objGroupId) > 0 && CID >0)
                        {
                            strSql = "delete from t_groupcontacts where group_id=" + objGroupId.ToString() +" and contact_id=" + CID;
                            cmd.CommandText = strSql;
                            cmd.ExecuteNonQuery();

                            strSql = "insert into t_groupcontacts(group_id,contact_id) values(" + objGroupId.ToString() + "," + CID + ")";
                            cmd.CommandText = strSql;
                            cmd.ExecuteNonQuery();
                        }
                    }

                }

            }
            catch (Exception e)
            {
                // Any error shows a message and returns false. Links written for earlier names in
                // the loop are not undone here.
                MessageBox.Show("Error in inserting group contact details.\n" + e.Message, "e-txt");
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// This function is used to update the Distribution Recipient details
        /// </summary>
        public static void UpdateDistributionRecipients(ArrayList GroupArray)
        {

            IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand cmd = DatabaseManager.Instance.CreateCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.Text;

            for (int i = 0; i < GroupArray.Count; i++)
            {
                string strgname = GroupArray[i].ToString().Trim();
                if (strgname.Length > 0)
                {
                    string[] sGName ={""};
                    char[] arSplit ={'|'};
                    int j = 0;

                    if (strgname.IndexOf("|", 0) > 0)
                    {
                        sGName = strgname.Split(arSplit);
                    }
                    else
                    {
                        sGName[0] = strgname;
                    }

                    for (j = 0; j < sGName.Length; j++)
                    {
                        // The static IsDuplicateGroup adds and removes its own parameter on this
                        // shared command. An error there counts as a duplicate, so that name is
                        // skipped.
                        if (IsDuplicateGroup(cmd, sGName[j].ToString().Trim()) == false)
                        {
                            if(!sGName[j].Trim().StartsWith("*"))
                            {
                            string strSql;
                            strSql = "";
                            string strDGname = sGName[j].Trim();
                            // Cut to 15 characters to match the name length the duplicate check
                            // compares.
                            if (strDGname.Length > 15)
                                strDGname = strDGname.Substring(0, 15);
                            // Single quotes are doubled because the name is written into the SQL
                            // text.
                            strDGname = strDGname.Replace("'", "''");

                            strSql += "insert into t_group ";
                            strSql += "(";
                            strSql += "parentgroup_id, groupname,deleted ";
                            strSql += ") ";
                            strSql += "values ";
                            strSql += "(1,";
                            strSql += "'" + strDGname +"'";
                            strSql += ",0)";

                            cmd.CommandText = strSql;
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            cmd.Dispose();
            DatabaseManager.Instance.CloseDbConnection(conn);
        }

        /// <summary>
        /// Returns true when a non-deleted group has this name, compared on its first 15 characters
        /// after trimming. A blank name returns false, and a query error shows the exception text
        /// and returns true.
        /// </summary>
        public static bool IsDuplicateGroup(System.Data.IDbCommand cmd, String GroupName)
        {

            object objGroupid = null;
            
            if (GroupName.Trim().Length == 0)
                return false;

            if(GroupName.Length > 15)
                GroupName = GroupName.Substring(0,15);

            try
            {
                cmd.CommandText = "select group_id from t_group where deleted=0 and groupname=@GroupName";
                cmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@GroupName", DbType.String, 15));
                ((IDataParameter)cmd.Parameters["@GroupName"]).Value = GroupName.Trim();
                objGroupid = cmd.ExecuteScalar();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return true;
            }
            finally
            {
                // @GroupName is removed in every case so the same command can be passed in again.
                // UpdateDistributionRecipients calls this once per name on one command.
                if (cmd.Parameters.Contains("@GroupName"))
                    cmd.Parameters.RemoveAt("@GroupName");
            }

            if (objGroupid != null && objGroupid != DBNull.Value)
            {
                return true;
            }
            return false;
        }



	}
}
