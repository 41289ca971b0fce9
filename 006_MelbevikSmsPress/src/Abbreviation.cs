/*
 * Keeps a list of words and their replacements for message text. The list is stored in the
 * t_abbreviation table and held in memory both as the AbbreviationTable rows and as the
 * Abbreviations hashtable. Construction loads the list. Each add, update or delete writes to the
 * database first and then reloads both copies through SetAbbreviations, so the memory copies
 * follow the table. DoAbbreviation walks the loaded rows in order, longest replace word first, and
 * rewrites each whole-word match regardless of case. DuplicateAbbreviation and
 * IsAbbreviationPresent check a proposed key against the cached keys without querying the
 * database.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;

namespace Melbevik.SmsPress
{
	public class Abbreviation
	{
        #region Class Members

		public string ReplaceWord 
		{
			get {return replaceWord ;}
			set { replaceWord = value; }
		}	

		public int AbbreviationId 
		{
			get {return abbreviationId ;}
			set { abbreviationId = value; }
		}

		public string WithWord
		{
			get {return withWord;}
			set { withWord = value ;}
		}

		private string replaceWord="";
		private string withWord="";
		private int abbreviationId=0;

		/// <summary>
		/// Maps replace word to with word and is rebuilt on each reload; the hashtable compares
		/// keys case-sensitively, so the duplicate checks below lower-case and scan every key
		/// instead of using a lookup.
		/// </summary>
		public Hashtable Abbreviations = new Hashtable();
		/// <summary>
		/// Holds the rows in the order the load query returns them, longest replace word first, and
		/// DoAbbreviation depends on that order.
		/// </summary>
		public DataTable AbbreviationTable=new DataTable();

        #endregion

        #region Constructor methods

		public Abbreviation()
		{	
            
            // The list is loaded while the object is built, so DatabaseManager must be able to
            // open a connection before an instance is created.
            SetAbbreviations();
            
		}

        #endregion

        #region Public methods

		public void AddAbbreviation(string ReplaceWord,string WithWord)
		{			
            // The id argument of 0 is not bound for an insert; the new identity value ends up in
            // AbbreviationId.
            this.SaveAbbreviation(ReplaceWord, WithWord, 0, true);
		}

		public void UpdateAbbreviation(string ReplaceWord,string WithWord,int ID)
		{			
            this.SaveAbbreviation(ReplaceWord, WithWord, ID, false);

		}

		public void DeleteAbbreviation(string ReplaceWord)
		{ 

			string str_query ="Delete From t_abbreviation Where replaceword=@Replace";
		
			IDbConnection db_connection =DatabaseManager.Instance.CreateDbConnection();
			IDbCommand db_command =DatabaseManager.Instance.CreateCommand();
			db_command.Connection =db_connection;

			db_command.CommandText =str_query;
			db_command.CommandType=System.Data.CommandType.Text;
			this.AddTextFieldParamToCommand(db_command, "@Replace", ReplaceWord);

			try
			{
				db_command.ExecuteNonQuery();
			}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(db_connection);
			}
			
			Abbreviations.Remove(ReplaceWord);
			// SetAbbreviations clears and refills the hashtable from the table, so the cache
			// matches the table after the delete.
			SetAbbreviations();




		}

		private void SaveAbbreviation(string ReplaceWord,string WithWord,int Id,bool IsInsert)
		{
			
			string str_query ="";
			
			if(IsInsert)
			{
				str_query="insert Into t_abbreviation(withword,replaceword) values(@With,@Replace)";
			}
			else
			{
				str_query="Update t_abbreviation set withword=@With,replaceword=@Replace where abbreviation_id=@ID";
			}
			
			IDbConnection db_connection =DatabaseManager.Instance.CreateDbConnection();
			IDbCommand db_command =DatabaseManager.Instance.CreateCommand();
			db_command.Connection =db_connection;

			db_command.CommandText =str_query;
			db_command.CommandType = System.Data.CommandType.Text;

			this.AddTextFieldParamToCommand(db_command, "@With", WithWord);
			this.AddTextFieldParamToCommand(db_command, "@Replace", ReplaceWord);
			if (!IsInsert) 
			{
				this.AddIntFieldParamToCommand(db_command, "@ID", Id);
			}
			

			try
			{
			db_command.ExecuteNonQuery();
			if(IsInsert)
			{
				
				// @@IDENTITY is scoped to the connection, so the read reuses the same command and
				// the still-open connection before the finally block closes it.
				db_command.CommandText = "SELECT @@IDENTITY";
				using (IDataReader drSQLIdentity = db_command.ExecuteReader())
				{
					if (drSQLIdentity.Read()==true)
					{
						AbbreviationId    = Convert.ToInt32(drSQLIdentity[0]);
						
											
					}

				}
			
			}
		
			}
			finally
			{
				DatabaseManager.Instance.CloseDbConnection(db_connection);
			}

			if(IsInsert)
			{
				// Hashtable.Add throws if the exact key is already cached.
				Abbreviations.Add(ReplaceWord,WithWord);
			}
			else
			{	Abbreviations.Remove(ReplaceWord);
				// Remove then Add replaces the value under the same key; if the update changed the
				// replace word, the old key stays until the reload below clears it.
				Abbreviations.Add(ReplaceWord,WithWord);
			}
			SetAbbreviations();



		}

		private void SetAbbreviations()
		{
			string str_query ="";
			// Descending length makes longer phrases get replaced before shorter ones they
			// contain; with rows for 'as soon as possible' and 'as', the whole phrase is rewritten
			// before 'as' can match inside it.
			str_query="select * from t_abbreviation order by len(replaceword) desc";
				IDbConnection db_connection =DatabaseManager.Instance.CreateDbConnection();
				IDbCommand db_command =DatabaseManager.Instance.CreateCommand(str_query, db_connection);

				db_command.CommandType = System.Data.CommandType.Text;
				

				DataSet DS = new DataSet();
				System.Data.Common.DbDataAdapter DA = DatabaseManager.Instance.CreateDataAdapter(str_query,db_connection);
				
				try
				{
					// The adapter opens and closes the connection itself if it is given a closed
					// one, and Tables[0] holds the whole result.
					DA.Fill(DS);
					AbbreviationTable  = DS.Tables[0];
				}
				finally
				{
					DA.Dispose();
					DatabaseManager.Instance.CloseDbConnection(db_connection);
				}

            Abbreviations.Clear();


			for(int i=0; i< AbbreviationTable.Rows.Count; i++)
			{
				// Values pass through ToString, so a NULL column becomes an empty string key or
				// value.
				Abbreviations.Add(AbbreviationTable.Rows[i]["replaceword"].ToString(),AbbreviationTable.Rows[i]["withword"].ToString());
			}

		}




		/// <summary>
		///Add a parameter to a command object representing a text field
		///Empty string text fields are converted to DBNull type.<
		///Null string values are also converted to DBNull type.
		/// </summary>
		/// <param name="command">The command of the object to which the 
		/// parameter is to be added.</param>
		/// <param name="paramName">The name of the parameter to be added</param>
		/// <param name="textField">The string value the parameter is to hold</param>
		private void AddTextFieldParamToCommand(IDbCommand command, string paramName, string textField) 
		{
			// Every text parameter is declared with size 25. Null, empty and whitespace-only
			// values, such as "  ", are sent as DBNull rather than as text.
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, System.Data.DbType.String, 25));
			if (textField != null && textField.Trim().Length > 0) 
			{
				((IDataParameter)command.Parameters[paramName]).Value = textField;
			}
			else 
			{
				((IDataParameter)command.Parameters[paramName]).Value = DBNull.Value;
			}
		}

		/// <summary>
		///Add a parameter to a command object representing a numeric field
		///</summary>
		/// <param name="command">The command of the object to which the 
		///parameter is to be added.</param>
		/// <param name="paramName">The name of the parameter to be added</param>
		/// <param name="textField">The int value the parameter is to hold</param>
		private void AddIntFieldParamToCommand(IDbCommand command, string paramName, int textField) 
		{
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName, System.Data.DbType.Int32));
			((IDataParameter)command.Parameters[paramName]).Value = textField;
		}


        public string DoAbbreviation(string strContent)
        {
         
          // Runs one Regex.Replace per row in table order, each on the output of the one before,
          // so a replacement's text can be matched again by a later, shorter row.
          for(int i=0; i<AbbreviationTable.Rows.Count ; i++)

		    	{
						// Regex.Escape makes characters such as '.' or '+' match literally, and \b
						// limits a match to whole words; 'u' matches in 'see u soon' but not
						// inside 'sun'.
						string replaceword="\\b"+Regex.Escape(AbbreviationTable.Rows[i]["replaceword"].ToString())+"\\b";
						// '$' starts a substitution in a replacement string, so it is doubled:
						// 'US$' becomes 'US$$', which inserts 'US$' literally.
						string withword=AbbreviationTable.Rows[i]["withword"].ToString().Replace("$","$$");

						strContent= Regex.Replace(strContent, replaceword , withword, RegexOptions.IgnoreCase | RegexOptions.Multiline);
		     	}
          return strContent;
        }
        
        public bool DuplicateAbbreviation(string key)
        {
            
            foreach (object existingKey in Abbreviations.Keys)
            {
                // The comparison ignores case and runs linearly over all cached keys, so 'ASAP'
                // matches a stored 'asap'.
                if (existingKey.ToString().ToLower() == key.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsAbbreviationPresent(string oldkey, string newkey, string val)
        {
            
            // Only a changed key is checked; renaming 'asap' to 'ASAP' differs only in case and
            // returns false without scanning.
            if (oldkey.ToLower() != newkey.ToLower())
            { 
                foreach (object existingKey in Abbreviations.Keys)
                {
                    if (existingKey.ToString().ToLower() == newkey.ToLower())
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }


        #endregion



	}
}
