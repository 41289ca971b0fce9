/*
 * Represents one stored phone contact and moves it between the t_contact table and the UI. Rows
 * are read by the IDataReader constructor, either through GetContactRecipientByMSISDN or by
 * callers that already hold a reader. Edits go through the property setters, which drop non-empty
 * text that GSM0338 rejects. Save writes the contact through the sp_contact procedure when App.nw
 * is set, or otherwise through a direct INSERT or UPDATE chosen by whether ID is zero, and stores
 * the new ID after an insert. Delete marks the row deleted and removes its group memberships.
 */
using System;
using System.Data;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Individual phone contact.
	/// </summary>
	public class ContactRecipient : Recipient
    {
		private string firstName;
		private string lastName;
		private string nickName;
		private Msisdn msisdn;
		private string email;
		private string notes;
		private string company;
        private Int32  country_id;
		private string customField1;
		private string customField2;
		private string customField3;
		private string customField4;
		private string customField5;
		/// <summary>
		/// Filled from the deleted column when the contact is loaded from the database; otherwise
		/// it changes only through IsManual.
		/// </summary>
		private bool isManual;
		/// <summary>
		/// Opt-out flag kept as an int; the list view greys the contact when it equals 1.
		/// </summary>
		private int optout;

		public bool IsManual
		{
			get { return isManual; }
			set { isManual = value; }
		}

		public string FirstName
		{
			get
			{
				return firstName;
			}
			// A non-empty value is stored only if GSM0338.Instance.IsValid accepts it; a rejected
			// value is ignored without error and the old name stays. An empty string is stored as
			// given. A null value throws NullReferenceException at the Length check. The other
			// text setters below follow the same rule.
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						firstName = value;
					}
					
				}
				else
				{
					firstName = value;
				}
			}
		}

		public string LastName
		{
			get
			{
				return lastName;
			}
			// Same rule as FirstName: rejected non-empty text is silently discarded.
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						lastName = value;
					}
					
				}

				else
				{
					lastName = value;
				}
			}
		}
		
		public string NickName
		{
			get
			{
				return nickName;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						nickName = value;
					}
				}

				else
				{
					nickName = value;
				}
			}
		}
		
		/// <summary>
		/// Stores the Msisdn object without any check; Save, GetDisplayText and the list view read
		/// Msisdn.Text, so it must be set before they are used.
		/// </summary>
		public Msisdn Msisdn
		{
			get 
			{ 				
				return msisdn; 				
			}
			set 
			{
				msisdn = value;
			}
		}
		
		public string Email
		{
			get
			{
				return email;
			}
			// Email is also checked against the GSM 03.38 set, so an address containing characters
			// outside it is discarded.
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						email = value;
					}
				}

				else
				{
					email = value;
				}
			}
		}
		
		public string Company
		{
			get
			{
				return company;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						company = value;
					}
				}

				else
				{
					company = value;
				}
			}
		}
		
		public string Notes
		{
			get
			{
				return notes;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						notes = value;
					}
				}

				else
				{
					notes = value;
				}
			}
		}
		
		public string CustomField1
		{
			get
			{
				return customField1;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						customField1 = value;
					}
				}

				else
				{
					customField1 = value;
				}
			}
		}
		
		public string CustomField2
		{
			get
			{
				return customField2;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						customField2 = value;
					}
				}

				else
				{
					customField2 = value;
				}
			}
		}
		
		public string CustomField3
		{
			get
			{
				return customField3;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						customField3 = value;
					}
				}

				else
				{
					customField3 = value;
				}
			}
		}
		
		public string CustomField4
		{
			get
			{
				return customField4;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						customField4 = value;
					}
				}

				else
				{
					customField4 = value;
				}
			}
		}
		
		public string CustomField5
		{
			get
			{
				return customField5;
			}
			set 
			{
				if(value.Length>0)
				{
					if(GSM0338.Instance.IsValid(value))
					{
						customField5 = value;
					}
				}

				else
				{
					customField5 = value;
				}
			}
		}

            /// <summary>
            /// Loaded as 0 when f_country_id is NULL, and written back as 0 rather than NULL.
            /// </summary>
            public Int32 CountryId
            {
                get { return country_id; }
                set { country_id = value; }
            }

		public int Optout
		{
			get{ return optout; }
			set { optout = value; }
		}
        /// <summary>
        /// Carrier id, 0 when the rbcarrierid column is NULL; the direct SQL path of Save writes
        /// it, but it is not passed to sp_contact.
        /// </summary>
        private int m_rb_carrierid = 0;
        public int RBCarrierID
        {
            get { return m_rb_carrierid; }
            set { m_rb_carrierid = value; }
        }


		/// <summary>
		/// Leaves every field at its default and Msisdn null; Msisdn must be assigned before Save
		/// or GetDisplayText.
		/// </summary>
		public ContactRecipient()
		{

		}

        /// <summary>
        /// Creates a contact recipient based on hardcoded sql.
        /// </summary>
        /// <param name="msisdn"></param>
        /// <returns></returns>
        public static ContactRecipient GetContactRecipientByMSISDN(string msisdn)
        {
            // Only contacts that are not soft-deleted (deleted=0) match, and the MSISDN is bound
            // as a parameter.
            string sqlStatement = "select * from t_contact " +
                "where deleted=0 " +
                "and msisdn = @msisdn";
            IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand command = DatabaseManager.Instance.CreateCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;
            command.CommandText = sqlStatement;
            command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@msisdn", DbType.String));
            ((IDataParameter)command.Parameters["@msisdn"]).Value = msisdn == null ? "" : msisdn;
            ContactRecipient contactRecipient = null;
            try
            {
            IDataReader dataReader = command.ExecuteReader();
            try
            {
                // Only the first row read is used. If several non-deleted contacts share the
                // number, which one comes back depends on the row order the database returns. Null
                // is returned when none match.
                if (dataReader.Read())
                {
                    contactRecipient = new ContactRecipient(dataReader);
                }
            }
            finally
            {
                // The reader is released inside the outer try, so it is closed before the
                // connection is closed in the outer finally.
                dataReader.Close();
                dataReader.Dispose();
            }
            }
            finally
            {
                // Shutdown.
                DatabaseManager.Instance.CloseDbConnection(connection);
            }
            return contactRecipient;
        }

        /// <summary>
        /// This constructor used when pulling from the database
        /// so no null checks are made.
        /// </summary>
        /// <param name="dataReader"></param>
        public ContactRecipient(IDataReader dataReader)
		{
            // Reads the current row by column name. GetOrdinal throws if an expected column is
            // missing, so the query must return all of them, as select * on t_contact does. Text
            // columns are assigned to the fields directly, bypassing the GSM setter checks.
            m_rb_carrierid = 0;
			this.ID = Convert.ToInt32(dataReader.GetValue(dataReader.GetOrdinal("id")));
			this.firstName = GetTextFieldFromDataReader(dataReader, "first_name");
			this.lastName = GetTextFieldFromDataReader(dataReader, "last_name");
			this.nickName = GetTextFieldFromDataReader(dataReader, "nick_name");
			// The MSISDN text is wrapped in a new Msisdn object without validation.
			this.msisdn = new Msisdn { Text = GetTextFieldFromDataReader(dataReader, "msisdn") };
			this.email = GetTextFieldFromDataReader(dataReader, "email");
			this.notes = GetTextFieldFromDataReader(dataReader, "notes");
			this.company = GetTextFieldFromDataReader(dataReader, "company");
			this.customField1 = GetTextFieldFromDataReader(dataReader, "custom_field_1");
			this.customField2 = GetTextFieldFromDataReader(dataReader, "custom_field_2");
			this.customField3 = GetTextFieldFromDataReader(dataReader, "custom_field_3");
			this.customField4 = GetTextFieldFromDataReader(dataReader, "custom_field_4");
			this.customField5 = GetTextFieldFromDataReader(dataReader, "custom_field_5");
            this.CountryId = GetCountryValue(dataReader,"f_country_id");
			// The cast requires deleted to come back as a boolean; a boxed integer would throw
			// InvalidCastException.
			this.isManual= (bool)dataReader.GetValue(dataReader.GetOrdinal("deleted"));
			
			// Convert.ToInt32 throws on a NULL optout, unlike country and carrier id, which map
			// NULL to 0.
			optout = 	Convert.ToInt32 ( dataReader.GetValue (dataReader.GetOrdinal("optout")) );
            // A NULL rbcarrierid becomes 0.
            this.RBCarrierID = Convert.IsDBNull(dataReader.GetValue(dataReader.GetOrdinal("rbcarrierid"))) ? 0 :
                Convert.ToInt32(dataReader.GetValue(dataReader.GetOrdinal("rbcarrierid"))); ;

		}

		public override Recipient.RecipientType GetRecipientType()
		{
			return RecipientType.Contact;
		}

        /// <summary>
        /// Returns 0 for a NULL column, otherwise the value converted to Int32: NULL gives 0, 47
        /// gives 47.
        /// </summary>
        public Int32 GetCountryValue(IDataReader dataReader, string fieldname)
        {
            if (Convert.IsDBNull(dataReader.GetValue(dataReader.GetOrdinal(fieldname))))
            {
                return 0;
            }
            return Convert.ToInt32(dataReader[dataReader.GetOrdinal(fieldname)]);
        }


        public override string GetDisplayText()
		{
			// Null names concatenate as empty strings, so FirstName "Ann" with a null LastName
			// gives "Ann ". If both names are null or blank, the result is only whitespace and the
			// MSISDN text is shown instead.
			string displayText = FirstName + " " + LastName;
			if (displayText.Trim().Length == 0)
			{
				displayText = this.Msisdn.Text;
			}

            return displayText;
		}

		/// <summary>
		/// Creates one of the two types of ContactRecipientListViewItem defined for contacts.
		/// </summary>
		public override void CreateListViewItem()
		{
			// The base RecipientListViewItem constructor calls Update, so the new item's columns
			// and icon are filled straight away.
			ListViewItem = new ContactRecipientListViewItem(this);
		}

        /// <summary>
        /// Saves the contact through the sp_contact stored procedure.
        /// </summary>
        /// <returns></returns>
        public bool SaveForNW()
        {
            // Set on every path through the try/catch below before it is returned.
            bool returnVal;
            IDbConnection dbcon = DatabaseManager.Instance.CreateDbConnection();
            IDbCommand dbcmd = DatabaseManager.Instance.CreateCommand();
            dbcmd.Connection = dbcon;
            dbcmd.CommandType = CommandType.StoredProcedure;
            dbcmd.CommandText = "sp_contact";

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@id", DbType.Int32));
            ((IDataParameter)dbcmd.Parameters["@id"]).Value = this.ID;

            // String parameters carry the same sizes (15 or 50) as the direct SQL path, and null
            // properties are sent as DBNull so the procedure receives NULL.
            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@fname", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@fname"]).Value = FirstName == null ? System.Convert.DBNull : FirstName;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@lname", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@lname"]).Value = LastName == null ? System.Convert.DBNull : LastName;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@nname", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@nname"]).Value = NickName == null ? System.Convert.DBNull : NickName;

            // Msisdn.Text is sent without DBNull substitution, and this line runs outside the try,
            // so a null Msisdn object throws to the caller before the command runs.
            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@msisdn", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@msisdn"]).Value = this.Msisdn.Text;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@email", DbType.String, 50));
            ((IDataParameter)dbcmd.Parameters["@email"]).Value = Email == null ? System.Convert.DBNull : Email;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@company", DbType.String, 50));
            ((IDataParameter)dbcmd.Parameters["@company"]).Value = Company == null ? System.Convert.DBNull : Company;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@notes", DbType.String, 50));
            ((IDataParameter)dbcmd.Parameters["@notes"]).Value = Notes == null ? System.Convert.DBNull : notes;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@cf1", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@cf1"]).Value = CustomField1 == null ? System.Convert.DBNull : CustomField1;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@cf2", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@cf2"]).Value = CustomField2 == null ? System.Convert.DBNull : CustomField2;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@cf3", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@cf3"]).Value = CustomField3 == null ? System.Convert.DBNull : CustomField3;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@cf4", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@cf4"]).Value = CustomField4 == null ? System.Convert.DBNull : CustomField4;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@cf5", DbType.String, 15));
            ((IDataParameter)dbcmd.Parameters["@cf5"]).Value = CustomField5 == null ? System.Convert.DBNull : CustomField5;


            // This path always sends 0 for @deleted.
            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@deleted", DbType.Int32));
            ((IDataParameter)dbcmd.Parameters["@deleted"]).Value = 0;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@countryid", DbType.Int32));
            ((IDataParameter)dbcmd.Parameters["@countryid"]).Value = this.CountryId;

            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@optout", DbType.Int32));
            ((IDataParameter)dbcmd.Parameters["@optout"]).Value = this.Optout;

            // @nid carries the id reported by the procedure; it is read only when @retval is 1.
            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@nid", DbType.Int32));

            //out parameter for inserted id
            ((IDataParameter)dbcmd.Parameters["@nid"]).Direction = ParameterDirection.Output;

            //out parameter for flag value
            dbcmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@retval", DbType.Int32));
            ((IDataParameter)dbcmd.Parameters["@retval"]).Direction = ParameterDirection.ReturnValue;

            try
            {
                dbcmd.ExecuteNonQuery();
                // The cast requires the return value to be a boxed int. Any value other than 1 is
                // reported to the user as a duplicate mobile number.
                int retval = (int)((IDataParameter)dbcmd.Parameters["@retval"]).Value;
                if (retval == 1)
                {
                    // ID is replaced by @nid only on success, so a failed save leaves the previous
                    // ID in place.
                    this.ID = (int)((IDataParameter)dbcmd.Parameters["@nid"]).Value;
                }

                if (retval == 1)
                {
                    returnVal = true;
                }
                else
                {
                    App.Instance.UserError(null, "Mobile number already exist.Please delete existing contact or use another mobile number...");
                    returnVal = false;
                }


            }

            catch (Exception)
            {

                // Any exception, including a failed cast of @retval or @nid, shows a generic
                // message and returns false instead of propagating.
                App.Instance.UserError(null, "Could not save contact. Try again later.");
                returnVal = false;

            }
            finally
            {
                // The command and connection are released on every path, including after the user
                // error messages.
                dbcmd.Dispose();
                DatabaseManager.Instance.CloseDbConnection(dbcon);
            }
            return returnVal;
        }
		/// <summary>
		/// Saves the contact; uses the stored procedure path when App.nw is set,
		/// otherwise inserts or updates t_contact directly.
		/// </summary>
		/// <returns></returns>
		public override bool Save()
        {
            // When App.nw is set, the stored-procedure path is used and its result returned;
            // nothing below runs.
            if (App.nw)
            {
                return SaveForNW();
            }
			string sqlStatement;
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand();
			command.Connection = connection;
			try
			{
			// A non-zero ID updates that row; zero inserts a new row and then reads back its
			// generated id.
			if (this.ID != 0)
			{
				sqlStatement = "";
				sqlStatement = sqlStatement + "UPDATE t_contact SET ";
				sqlStatement = sqlStatement + "first_name = @FirstName, ";
				sqlStatement = sqlStatement + "last_name = @LastName, ";
				sqlStatement = sqlStatement + "nick_name = @NickName, ";
				sqlStatement = sqlStatement + "email = @Email, ";
				sqlStatement = sqlStatement + "company= @Company, ";
				sqlStatement = sqlStatement + "notes = @Notes, ";
				sqlStatement = sqlStatement + "msisdn = @Msisdn, ";
				sqlStatement = sqlStatement + "custom_field_1 = @CustomField1, ";
				sqlStatement = sqlStatement + "custom_field_2 = @CustomField2, ";
				sqlStatement = sqlStatement + "custom_field_3 = @CustomField3, ";
				sqlStatement = sqlStatement + "custom_field_4 = @CustomField4, ";
				sqlStatement = sqlStatement + "custom_field_5 = @CustomField5, " ;
				sqlStatement = sqlStatement + "f_country_id = @countryid, " ;
				sqlStatement = sqlStatement + "optout=@optout, " ;
                sqlStatement = sqlStatement + "rbcarrierid=@rbcarrierid ";
				sqlStatement = sqlStatement + "WHERE id = " + this.ID.ToString();				
			
				command.CommandText = sqlStatement;
				command.CommandType = CommandType.Text;

                // Text goes through AddTextFieldParamToCommand, so null or whitespace-only values
                // are stored as NULL. Email, Company and Notes are read from their fields and the
                // others through properties, whose getters return the same fields.
                AddTextFieldParamToCommand(command, "@FirstName", this.FirstName, 15);
                AddTextFieldParamToCommand(command, "@LastName", this.LastName, 15);
                AddTextFieldParamToCommand(command, "@NickName", this.NickName, 15);
                AddTextFieldParamToCommand(command, "@Email", this.email, 50);
                AddTextFieldParamToCommand(command, "@Company", this.company, 50);
                AddTextFieldParamToCommand(command, "@Notes", this.notes, 50);
                AddTextFieldParamToCommand(command, "@Msisdn", this.Msisdn.Text, 15);
                AddTextFieldParamToCommand(command, "@CustomField1", this.CustomField1, 15);
                AddTextFieldParamToCommand(command, "@CustomField2", this.CustomField2, 15);
                AddTextFieldParamToCommand(command, "@CustomField3", this.CustomField3, 15);
                AddTextFieldParamToCommand(command, "@CustomField4", this.CustomField4, 15);
                AddTextFieldParamToCommand(command, "@CustomField5", this.CustomField5, 15);
				
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@countryid",DbType.Int32));
				((IDataParameter)command.Parameters ["@countryid"]).Value = this.CountryId ;

				command.Parameters.Add	(DatabaseManager.Instance.CreateDataParameter("@optout",DbType.Int32));
				((IDataParameter)command.Parameters ["@optout"]).Value = optout ;

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@rbcarrierid", DbType.Int32));
                ((IDataParameter)command.Parameters["@rbcarrierid"]).Value = RBCarrierID;

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID",DbType.Int32));
				((IDataParameter)command.Parameters ["@ID"]).Value = this.ID ;


				// If no row has this ID, the UPDATE changes nothing and Save still returns true.
				command.ExecuteNonQuery();
			}
			else
			{
                sqlStatement = "";
				// The column list and the VALUES list are matched by position, so both must stay
				// in the same order.
				sqlStatement = sqlStatement + "INSERT INTO t_contact ";
				sqlStatement = sqlStatement + "(";
				sqlStatement = sqlStatement + "first_name, last_name, nick_name, msisdn, email,company,notes,";
                sqlStatement = sqlStatement + "custom_field_1, custom_field_2, custom_field_3, custom_field_4, custom_field_5, f_country_id, optout,rbcarrierid";
				sqlStatement = sqlStatement + ") ";
				sqlStatement = sqlStatement + "VALUES ";
				sqlStatement = sqlStatement + "(";
				sqlStatement = sqlStatement + "@FirstName, ";
				sqlStatement = sqlStatement + "@LastName, ";
				sqlStatement = sqlStatement + "@NickName, ";
				sqlStatement = sqlStatement + "@Msisdn, ";
				sqlStatement = sqlStatement + "@Email, ";
				sqlStatement = sqlStatement + "@Company, ";
				sqlStatement = sqlStatement + "@Notes, ";
				sqlStatement = sqlStatement + "@CustomField1, ";
				sqlStatement = sqlStatement + "@CustomField2, ";
				sqlStatement = sqlStatement + "@CustomField3, ";
				sqlStatement = sqlStatement + "@CustomField4, ";
				sqlStatement = sqlStatement + "@CustomField5, ";
				sqlStatement = sqlStatement + "@countryid, ";
				sqlStatement = sqlStatement + "@optout, ";
                sqlStatement = sqlStatement + "@rbcarrierid ";
				sqlStatement = sqlStatement + ")";
				command.CommandText = sqlStatement;
				command.CommandType = CommandType.Text;
				
				AddTextFieldParamToCommand(command, "@FirstName", this.FirstName, 15);
				AddTextFieldParamToCommand(command, "@LastName", this.LastName, 15);
				AddTextFieldParamToCommand(command, "@NickName", this.NickName, 15);
				AddTextFieldParamToCommand(command, "@Msisdn", this.Msisdn.Text, 15);
				AddTextFieldParamToCommand(command, "@Email", this.email, 50);
				AddTextFieldParamToCommand(command, "@Company", this.company, 50);
				AddTextFieldParamToCommand(command, "@Notes", this.notes, 50);
				AddTextFieldParamToCommand(command, "@CustomField1", this.CustomField1, 15);
				AddTextFieldParamToCommand(command, "@CustomField2", this.CustomField2, 15);
				AddTextFieldParamToCommand(command, "@CustomField3", this.CustomField3, 15);
				AddTextFieldParamToCommand(command, "@CustomField4", this.CustomField4, 15);
				AddTextFieldParamToCommand(command, "@CustomField5", this.CustomField5, 15);
				
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@countryid",DbType.Int32));
				((IDataParameter)command.Parameters ["@countryid"]).Value = this.CountryId ;
				
				command.Parameters.Add	(DatabaseManager.Instance.CreateDataParameter("@optout",DbType.Int32));
				((IDataParameter)command.Parameters ["@optout"]).Value = optout ;

                command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@rbcarrierid", DbType.Int32));
                ((IDataParameter)command.Parameters["@rbcarrierid"]).Value = RBCarrierID;

				command.ExecuteNonQuery();
				// The same command and connection are reused because @@IDENTITY reports the last
				// identity value generated in this connection's session, so the new row's id must
				// be read before the connection closes.
				command.CommandText = "SELECT @@IDENTITY";
				IDataReader dataReader = command.ExecuteReader();
				try
				{
					if (dataReader.Read())
					{
						// Convert.ToInt32 is used because SQL Server returns @@IDENTITY as a
						// numeric value, which arrives as a decimal rather than an int.
						ID = Convert.ToInt32(dataReader[0]);
					}
				}
				finally
				{
					dataReader.Close();
					dataReader.Dispose();
				}
			}
			}
			finally
			{
			// The connection is closed even when a statement throws; the exception still reaches
			// the caller.
			DatabaseManager.Instance.CloseDbConnection(connection);
			}

			// Reached only when no statement threw, so true means the SQL ran, not that a row
			// changed.
			return true;
		}

		public override void Delete()
		{
			// An ID of 0 or less means the contact was never stored, so nothing is done.
			if (this.ID > 0)
			{
				IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();

				try
				{
				// Soft delete: the row stays in t_contact with deleted=1, which
				// GetContactRecipientByMSISDN then skips.
				string sqlStatement = "update t_contact set deleted=1 where id = @ID";
				IDbCommand command = DatabaseManager.Instance.CreateCommand(sqlStatement, connection);
				command.CommandType = CommandType.Text;
				
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID",DbType.Int32));
				((IDataParameter)command.Parameters ["@ID"]).Value = this.ID ;
				
				command.ExecuteNonQuery();
				
				
				// Also delete related groupcontacts from group tables.
				sqlStatement = "delete from t_groupcontacts where contact_id = @ID";
				// A fresh command is built for the second statement on the same open connection.
				// An exception here leaves the soft delete already applied.
				command = DatabaseManager.Instance.CreateCommand(sqlStatement, connection);
				command.CommandType = CommandType.Text;
				
				command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID",DbType.Int32));
				((IDataParameter)command.Parameters ["@ID"]).Value = this.ID ;
				
				command.ExecuteNonQuery();
				
				}
				finally
				{
				DatabaseManager.Instance.CloseDbConnection(connection);
				}
			}
		}

		/// <summary>
		/// Returns an empty string for null or whitespace-only input; any other input comes back
		/// unchanged and untrimmed, so " Bo" stays " Bo".
		/// </summary>
		private string NormalizeString (string textField)
		{
			if(textField==null||textField.Trim().Length==0)
			{
				return "";
			}
			else
			{
				return textField;
			}
		}

		/// <summary>
		/// Declares a sized string parameter and binds it. Null or whitespace-only text becomes
		/// DBNull.Value, so "   " is stored as NULL while " Ann" keeps its leading space.
		/// </summary>
		private void AddTextFieldParamToCommand(IDbCommand command, string paramName, string textField, int length)
		{
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, DbType.String, length));
			if(textField!= null&&textField.Trim().Length>0)
			{
				((IDataParameter)command.Parameters [paramName]).Value = textField;
			}
			else
			{
				((IDataParameter)command.Parameters [paramName]).Value = DBNull.Value;
			}
		}
		
		/// <summary>
		/// Looks the column up by name and returns its value converted with ToString.
		/// </summary>
		private string GetTextFieldFromDataReader(IDataReader dataReader, string fieldname)
		{
			if(!Convert.IsDBNull(dataReader.GetValue(dataReader.GetOrdinal(fieldname)).ToString()))
			{
				return dataReader.GetValue(dataReader.GetOrdinal(fieldname)).ToString();
			}
			else
			{
				return null;
			}
		}
	}
}
