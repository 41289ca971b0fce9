/*
 * Reads the signature text and append flag from the first row of t_signature when constructed, and
 * Save writes them back by updating every row, or inserting one when the table is empty.
 */
using System;
using System.Data;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The user's signature (t_signature): its text and whether it is added to every new message.
	/// </summary>
	public class Signature
	{
		public Signature()
		{
			DataTable signature = DatabaseManager.Instance.ExecTable("select signaturenote, isappend from t_signature");
			// With no stored row, the text stays empty and Append stays false.
			if (signature.Rows.Count > 0)
			{
				signatureText = signature.Rows[0]["signaturenote"].ToString();
				// A null isappend counts as false instead of reaching Convert.ToBoolean.
				append = !Convert.IsDBNull(signature.Rows[0]["isappend"]) && Convert.ToBoolean(signature.Rows[0]["isappend"]);
			}
		}

		public bool Append
		{
			get
			{
				return append;
			}
			set
			{
				append = value;
			}
		}

		public string SignatureText
		{
			get
			{
				return signatureText;
			}
			set
			{
				signatureText = value;
			}
		}

		public void Save()
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("update t_signature set signaturenote=@note, isappend=@append", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@note", signatureText));
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@append", append));
			// The update has no where clause, so zero affected rows means the table is empty; only
			// then is a row inserted, reusing the same parameters.
			if (command.ExecuteNonQuery() == 0)
			{
				command.CommandText = "insert into t_signature (signaturenote, isappend) values (@note, @append)";
				command.ExecuteNonQuery();
			}
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);
		}

		private string signatureText = "";
		private bool append = false;
	}
}
