/*
 * Keeps an in-memory table of sender names, loaded from the rows of t_from whose isdirty is 0 and
 * sorted by smsfrom, and offers two ways to change it. AddFrom, UpdateFrom and DeleFrom change
 * only rows in FromTable. Those changes stay pending until SaveSenderNames is given FromDataSet
 * and writes them to the database. AddFrom1, UpdateFrom1 and DeleFrom1 write straight to t_from
 * and then call PopulateFrom, which replaces FromTable and FromDataSet, so any pending in-memory
 * changes are dropped. IsMobile reads a name's flag from the loaded table.
 */
using System;
using System.Data;
using System.Web.Mail;


namespace Melbevik.SmsPress 
{
	public class From 
	{	
		/// <summary>
		/// After PopulateFrom this is the first table of FromDataSet; the in-memory methods search
		/// and edit it, and its row states drive SaveSenderNames.
		/// </summary>
		public DataTable FromTable=null;
		public System.Data.DataSet FromDataSet=null;
		public From()
		{
			PopulateFrom();
		}

		public void PopulateFrom()
		{
			FromTable=new DataTable();

			string sql = "";
			// Retrieve from number list
			sql="select * from t_from where isdirty=0 order by smsfrom";
			FromDataSet = (DataSet)DatabaseManager.Instance.ExecDataSet( sql );
			FromTable = FromDataSet.Tables[0];
		}

		public bool AddFrom(string From, bool ismobile)
		{
			bool ret=false;
			// Quotes in the name are doubled so the filter literal stays intact; Select does not
			// match rows marked deleted, so a name deleted but not yet saved can be added again.
			DataRow[] drc=FromTable.Select("smsfrom = '" + From.Replace("'","''") + "'");
			if(drc.Length==0){
				int id=0;
				// The new id is one above the largest id in the table: with ids up to 7 the row
				// gets 8, and on an empty table Compute returns DBNull so the id is 1.
				Object ob = FromTable.Compute("MAX(from_id)","");
				if(Convert.IsDBNull(ob)){
					++id;
				}else{
					id=(int)ob + 1;
				}
				DataRow dr=FromTable.NewRow();
				// Values are given in the table's column order with the last one set to false; the
				// row stays in Added state until SaveSenderNames writes it.
				dr.ItemArray=new object[] {id, From, ismobile, false};
				FromTable.Rows.Add(dr);
				ret=true;
			}
			return ret;
	 
		}

		public bool AddFrom1(string From, bool ismobile)
		{
			bool ret=false;

			// Check if the from exists in database
			IDbConnection oConn=DatabaseManager.Instance.CreateDbConnection();
			IDbCommand oCmd=DatabaseManager.Instance.CreateCommand();
			oCmd.Connection=oConn;
			string  sql = "select from_id from t_from where smsfrom =@From";
			oCmd.CommandText=sql;
			oCmd.CommandType=CommandType.Text;
			oCmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@From",DbType.String,25));
			((IDataParameter)oCmd.Parameters["@From"]).Value=From;
			Object obj=oCmd.ExecuteScalar();
			// Parameters are cleared so the insert can add its own @From without a name clash.
			oCmd.Parameters.Clear();
			if(obj!=null && obj!=Convert.DBNull){
				ret=false;
				oCmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(oConn);
			}else
			{
				sql = "insert into t_from(smsfrom,ismobile) values(@From,@ismobile)";
				oCmd.CommandText=sql;
				oCmd.CommandType=CommandType.Text;
				// A blank or whitespace-only name is stored as DBNull.
				AddTextFieldParamToCommand(oCmd,"@From",From);
				oCmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ismobile",DbType.Boolean));		
				((IDataParameter)oCmd.Parameters["@ismobile"]).Value=Convert.ToBoolean(ismobile);
				//Execute command and close connection
				oCmd.ExecuteNonQuery();
				oCmd.Dispose();		
				DatabaseManager.Instance.CloseDbConnection(oConn);		
				ret=true;
				// Re load to to ensure new address is included.
				PopulateFrom();
			}
		
			return ret;
	 
		}

		public bool UpdateFrom(string id, string fromval, bool ismobile)
		{
			bool ret=false;
		
			// A name already used by a row with another id makes the update return false; id goes
			// into the filter as is, so it must be numeric text.
			DataRow[] drcFrom=FromTable.Select("from_id <> " + id+ " and smsfrom = '" + fromval.Replace("'","''") + "'");
			if(drcFrom.Length==0){
				// Also returns false when no row has this id; otherwise the row becomes Modified
				// and is written by SaveSenderNames.
				drcFrom=FromTable.Select("from_id = " + id);
				if(drcFrom.Length > 0){
					drcFrom[0]["smsfrom"]=fromval;
					drcFrom[0]["ismobile"]=ismobile;
					ret=true;
				}
			}
	
			return ret;
	 
		}

		public bool UpdateFrom1(string id, string fromval, bool ismobile)
		{
			string sql="";
			// Check if from name already exists for another record
			IDbConnection oConn=DatabaseManager.Instance.CreateDbConnection();
			IDbCommand oCmd=DatabaseManager.Instance.CreateCommand();
			oCmd.Connection=oConn;
			oCmd.CommandType=CommandType.Text;
			oCmd.CommandText="select from_id from t_from where smsfrom=@From and from_id <> @Fromid";
			oCmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@From",DbType.String,25));
			((IDataParameter)oCmd.Parameters["@From"]).Value=fromval;
			oCmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Fromid",DbType.Int32));
			((IDataParameter)oCmd.Parameters["@Fromid"]).Value=id;
			Object obj=oCmd.ExecuteScalar();
			oCmd.Parameters.Clear();
			if(obj!=null && obj!=Convert.DBNull){
				App.Instance.UserError(null,"From name already exists. Please enter a different name.");
				oCmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(oConn);
				return false;
			}

			sql = "update t_from set smsfrom=@From, ismobile=@ismobile where from_id=@Fromid";
			oCmd.CommandText=sql;
			oCmd.CommandType=CommandType.Text;
			AddTextFieldParamToCommand(oCmd,"@From",fromval);
			oCmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ismobile",DbType.Boolean));		
			((IDataParameter)oCmd.Parameters["@ismobile"]).Value=Convert.ToBoolean(ismobile);
			oCmd.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Fromid",DbType.Int32));		
			((IDataParameter)oCmd.Parameters["@Fromid"]).Value=id;
			oCmd.ExecuteNonQuery();
			DatabaseManager.Instance.CloseDbConnection(oConn);
			PopulateFrom();		

			return true;
	 
		}
	

		public void DeleFrom(string From)
		{
			DataRow[] drc=FromTable.Select("smsfrom = '" + From.Replace("'","''") + "'");
			// Only the first matching row is deleted. A row still in Added state is removed from
			// the table at once; other rows become Deleted and are written by SaveSenderNames.
			if(drc.Length>0){
				// Mark the record as deleted, that way the record will not be shown but will
				// will be deleted once the user clicks save.

				drc[0].Delete();
			}
		
		}

		public void DeleFrom1(string From)
		{
			string sql="";

			IDbConnection oConn=DatabaseManager.Instance.CreateDbConnection();
			IDbCommand oCmd=DatabaseManager.Instance.CreateCommand();
			oCmd.Connection=oConn;
			sql = "delete from t_from where smsfrom=@From";
			oCmd.CommandText=sql;
			oCmd.CommandType=CommandType.Text;
			AddTextFieldParamToCommand(oCmd,"@From",From);
			oCmd.ExecuteNonQuery();
			DatabaseManager.Instance.CloseDbConnection(oConn);
			PopulateFrom();

		}

		/// <summary>
		/// Adds a DBNull value if textField is null or zero length
		/// </summary>
		private void AddTextFieldParamToCommand(IDbCommand command, string paramName, string textField)
		{
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName,DbType.String,25));		
			if (textField != null && textField.Trim().Length > 0 ) 
				((IDataParameter)command.Parameters[paramName]).Value=textField;
			else 
				((IDataParameter)command.Parameters[paramName]).Value=System.DBNull.Value;
		}

		
		public bool IsMobile(string str)
		{
			bool ret=false;
			// LIKE treats any wildcard characters in str as a pattern; the flag of the first match
			// is returned, and false when nothing matches.
			DataRow[] drc=FromTable.Select("smsfrom like '" + str.Replace("'","''") + "'");
			if(drc.Length>0){
				ret=(bool)drc[0]["ismobile"];
			}
			return ret;
		}


		public static void SaveSenderNames(DataSet FromDataSet)
		{
			// Insert, Update or delete all rows depending on the row state.
			IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();		
			// Need the first select to generate the insert, update and delete statements.
			System.Data.Common.DbDataAdapter oDataAdapter=DatabaseManager.Instance.CreateDataAdapter("select * from t_from",conn);
			// The command builder attaches to the adapter and generates its insert, update and
			// delete commands from the select.
			DatabaseManager.Instance.CreateCommandBuilder(oDataAdapter);

			// Deleted rows
			DataSet DeleteDataSet;
			// Deletes are sent first, then updates, then inserts, so a name freed by a delete is
			// gone from t_from before another row takes it.
			if(FromDataSet.HasChanges(DataRowState.Deleted))
			{
				DeleteDataSet=FromDataSet.GetChanges(DataRowState.Deleted);
				oDataAdapter.Update(DeleteDataSet);
			}
			// Modified rows
			if(FromDataSet.HasChanges(DataRowState.Modified))
			{
				DataSet ModDataSet;
				ModDataSet=FromDataSet.GetChanges(DataRowState.Modified);
				oDataAdapter.Update(ModDataSet);
			}
			// Added rows
			if(FromDataSet.HasChanges(DataRowState.Added))
			{
				DataSet AddDataSet;
				AddDataSet=FromDataSet.GetChanges(DataRowState.Added);
				oDataAdapter.Update(AddDataSet);
			}
			// commit the changes by sending the call to AcceptChanges to the table								
			FromDataSet.AcceptChanges();
			oDataAdapter.Dispose();			
			DatabaseManager.Instance.CloseDbConnection(conn);
		}


	}
}
