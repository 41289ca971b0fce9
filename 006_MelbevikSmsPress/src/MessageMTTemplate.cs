/*
 * Stores named message templates in t_message_mt_template, with one save path for the standalone
 * database and another for network mode. Load turns reader rows into templates and serves both the
 * selection list and the lookup by id. Save writes through parameterised SQL or the
 * sp_msg_template procedure and keeps the id it gets back. Every database method opens its own
 * connection from DatabaseManager rather than sharing one.
 */
using System;
using System.Collections;
using System.Data;
using Melbevik.Core.Model;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// A stored message template (t_message_mt_template). Names are unique among the templates
	/// not deleted; Delete only marks the row deleted.
	/// </summary>
	public class MessageMTTemplate
	{
		public MessageMTTemplate()
		{
		}

		/// <summary>
		/// Reads the row at the reader's current position; a null validity_period leaves the field
		/// at 0, and the text columns go through ToString, so a DBNull name becomes an empty
		/// string.
		/// </summary>
		private MessageMTTemplate(IDataReader dataReader)
		{
			id = Convert.ToInt32(dataReader["id"]);
			name = dataReader["name"].ToString();
			originator = new Originator(dataReader["originator"].ToString());
			content = new Content(dataReader["content"].ToString());
			senderOption = dataReader["sender_option"].ToString();
			if (!Convert.IsDBNull(dataReader["validity_period"]))
				validityPeriod = Convert.ToInt32(dataReader["validity_period"]);
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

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

		public Originator Originator
		{
			get
			{
				return originator;
			}
			set
			{
				originator = value;
			}
		}

		public Content Content
		{
			get
			{
				return content;
			}
			set
			{
				content = value;
			}
		}

		public string SenderOption
		{
			get
			{
				return senderOption;
			}
			set
			{
				senderOption = value;
			}
		}

		/// <summary>
		/// In minutes.
		/// </summary>
		public int ValidityPeriod
		{
			get
			{
				return validityPeriod;
			}
			set
			{
				validityPeriod = value;
			}
		}

		public static bool MessageTemplatesExist
		{
			get
			{
				// Only rows with deleted=0 are counted, so a table holding nothing but deleted
				// templates gives false.
				object count = DatabaseManager.Instance.ExecuteScalar("select count(*) from t_message_mt_template where deleted=0");
				return Convert.ToInt32(count) > 0;
			}
		}

		public static ArrayList LoadAllForSelection()
		{
			return Load("select * from t_message_mt_template where deleted=0 order by name", 0);
		}

		public static MessageMTTemplate LoadByID(int id)
		{
			ArrayList templates = Load("select * from t_message_mt_template where id=@id", id);
			// Returns null when no row has that id; a deleted template is still found, because
			// this query does not filter on deleted.
			return templates.Count > 0 ? (MessageMTTemplate)templates[0] : null;
		}

		/// <summary>
		/// Inserts or updates the template. Returns 1 when saved, -1 when another template has the
		/// same name, -2 when the save failed.
		/// </summary>
		public int Save()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand();
			command.Connection = connection;
			try
			{
				// In network mode the name check and the write both happen inside the stored
				// procedure, and the finally block still disposes the command and closes the
				// connection.
				if (App.nw)
					return SaveForNW(command);

				// The id<>@id term leaves the template itself out of the check, so saving it again
				// under its own name passes; a new template with id 0 is checked against every
				// live row.
				command.CommandText = "select count(*) from t_message_mt_template where deleted=0 and name=@name and id<>@id";
				AddParameter(command, "@name", name);
				AddParameter(command, "@id", id);
				if (Convert.ToInt32(command.ExecuteScalar()) > 0)
					return -1;

				// Parameters are cleared and re-added in the same order as their placeholders in
				// each statement, which matters for a provider such as OLE DB that binds by
				// position rather than by name.
				command.Parameters.Clear();
				if (id > 0)
					command.CommandText = "update t_message_mt_template set name=@name, originator=@originator, content=@content, "
						+ "sender_option=@senderoption, validity_period=@validity_period, modified=@modified where id=@id";
				else
					command.CommandText = "insert into t_message_mt_template (name, originator, content, sender_option, validity_period, modified, created, deleted) "
						+ "values (@name, @originator, @content, @senderoption, @validity_period, @modified, @created, 0)";
				AddParameter(command, "@name", name);
				AddParameter(command, "@originator", originator.Text);
				AddParameter(command, "@content", content.Text);
				AddParameter(command, "@senderoption", senderOption);
				AddParameter(command, "@validity_period", validityPeriod);
				AddParameter(command, "@modified", DateTime.Now);
				if (id > 0)
					AddParameter(command, "@id", id);
				else
					AddParameter(command, "@created", DateTime.Now);
				command.ExecuteNonQuery();

				// SELECT @@IDENTITY on the same open connection returns the key just inserted, so
				// the object takes its new id and a later Save updates instead of inserting again.
				if (id == 0)
				{
					command.Parameters.Clear();
					command.CommandText = "SELECT @@IDENTITY";
					id = Convert.ToInt32(command.ExecuteScalar());
				}
				return 1;
			}
			catch (Exception)
			{
				// A failure in the name check, the write or the identity query all come back as
				// the single code -2.
				return -2;
			}
			finally
			{
				command.Dispose();
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
		}

		public void Delete()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			// The row stays in the table, so LoadByID still returns it, while the selection list
			// and the name check skip it.
			IDbCommand command = DatabaseManager.Instance.CreateCommand("update t_message_mt_template set deleted=1 where id=@id", connection);
			AddParameter(command, "@id", id);
			command.ExecuteNonQuery();
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);
		}

		/// <summary>
		/// Saves through the sp_msg_template procedure, which returns the same codes as Save.
		/// </summary>
		private int SaveForNW(IDbCommand command)
		{
			command.CommandType = CommandType.StoredProcedure;
			command.CommandText = "sp_msg_template";
			AddParameter(command, "@id", id);
			AddParameter(command, "@name", name);
			AddParameter(command, "@originator", originator.Text);
			AddParameter(command, "@content", content.Text);
			AddParameter(command, "@senderoption", senderOption);
			AddParameter(command, "@validity_period", validityPeriod);
			// @nid carries the new id out of the procedure, and @retval receives its return value;
			// both are read only after ExecuteNonQuery.
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@nid", DbType.Int32));
			((IDataParameter)command.Parameters["@nid"]).Direction = ParameterDirection.Output;
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@retval", DbType.Int32));
			((IDataParameter)command.Parameters["@retval"]).Direction = ParameterDirection.ReturnValue;
			command.ExecuteNonQuery();

			// The id is taken from @nid only when the procedure returns 1; on -1 or any other code
			// it is left unchanged.
			int retval = (int)((IDataParameter)command.Parameters["@retval"]).Value;
			if (retval == 1)
				id = (int)((IDataParameter)command.Parameters["@nid"]).Value;
			return retval;
		}

		private static ArrayList Load(string sql, int id)
		{
			ArrayList templates = new ArrayList();
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand(sql, connection);
			// The @id parameter is added only for a positive id; LoadAllForSelection passes 0
			// because its query has no placeholder.
			if (id > 0)
				AddParameter(command, "@id", id);
			using (IDataReader dataReader = command.ExecuteReader())
			{
				while (dataReader.Read())
					templates.Add(new MessageMTTemplate(dataReader));
			}
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);
			return templates;
		}

		private static void AddParameter(IDbCommand command, string name, object value)
		{
			// Null becomes DBNull.Value, so a null string is written as SQL NULL rather than
			// leaving the parameter without a value.
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(name, value == null ? DBNull.Value : value));
		}

		/// <summary>
		/// 0 marks a template not yet saved: Save inserts while id is 0 and updates once it holds a
		/// database key.
		/// </summary>
		private int id = 0;
		private string name = "";
		private Originator originator = new Originator("");
		private Content content = new Content("");
		private string senderOption = "";
		private int validityPeriod = 0;
	}
}
