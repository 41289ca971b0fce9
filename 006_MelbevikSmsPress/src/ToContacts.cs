using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// The recipients of the To line of SendMessageForm, one row each. The line is a list of
	/// entries separated by ';': a contact "Name (+number)", a group "Name (group)", a number, or
	/// a contact's name. LoadContacts resolves the entries against the contacts and groups (a
	/// number in the local form of the selected country is also found in international form)
	/// and gives the line back with each entry that cannot be sent to marked: '?' unknown or not
	/// a valid number for the country, '!' opted out, '*' a name several contacts share.
	/// </summary>
	public class ToContacts
	{
		private static readonly char[] Markers = { '?', '!', '*' };

		public ToContacts()
		{
			toDtbl.Columns.Add("id", typeof(int));
			toDtbl.Columns.Add("name", typeof(string));
			toDtbl.Columns.Add("number", typeof(string));
			// 1 found in the contacts or groups, 0 not found, 2 a name several contacts share
			toDtbl.Columns.Add("IsPresent", typeof(int));
			// 1 when the message can be sent to this entry
			toDtbl.Columns.Add("IsValid", typeof(int));
			toDtbl.Columns.Add("IsGroup", typeof(int));
			toDtbl.Columns.Add("isContact", typeof(int));
			toDtbl.Columns.Add("isvalidnumber", typeof(int));
			toDtbl.Columns.Add("optout", typeof(int));
			toDtbl.Columns.Add("ruleId", typeof(int));
			toDtbl.Columns.Add("RecipientObject", typeof(object));
		}

		public DataTable GetToDtbl()
		{
			return toDtbl;
		}

		/// <summary>
		/// Replaces the rows with the entries of the text and returns the text rebuilt from them.
		/// </summary>
		public string LoadContacts(string text, string countryCode)
		{
			DataTable contacts = DatabaseManager.Instance.ExecTable("select id, first_name, last_name, msisdn, optout, deleted from t_contact");
			DataTable groups = DatabaseManager.Instance.ExecTable("select group_id, groupname from t_group where deleted=0");

			toDtbl.Rows.Clear();
			foreach (string entry in text.Split(';'))
			{
				string name, number;
				int validNumber, isGroup;
				ParseContactString(entry, countryCode, out name, out number, out validNumber, out isGroup);
				if (isGroup == 1)
					AddGroup(groups, name);
				else if (number != "")
					AddNumber(contacts, name, number, validNumber, countryCode);
				else if (name != "")
					AddName(contacts, name);
			}
			RemoveMultipleContacts();
			PurgeRecords();
			return GetContactString();
		}

		/// <summary>
		/// Splits one entry of the To line into a name and a number. parsedValue1 is 1 when the
		/// number is valid for the country (local or international form), parsedValue2 is 1 when
		/// the entry is a group.
		/// </summary>
		public static void ParseContactString(string text, string countryCode, out string name, out string number,
			out int parsedValue1, out int parsedValue2)
		{
			string entry = text.Trim().TrimEnd(Markers).Trim();
			name = "";
			number = "";
			parsedValue1 = 0;
			parsedValue2 = 0;

			Match contact = Regex.Match(entry, @"^(.*)\(\+?\s*(\d+)\s*\)$");
			if (entry.ToLower().EndsWith("(group)"))
			{
				name = entry.Substring(0, entry.Length - "(group)".Length).Trim();
				parsedValue2 = 1;
			}
			else if (contact.Success)
			{
				name = contact.Groups[1].Value.Trim();
				number = contact.Groups[2].Value;
			}
			else if (Regex.IsMatch(entry, @"^\+?\d+$"))
				number = entry.TrimStart('+');
			else
				name = entry;

			if (number != "" && (Msisdn.ValidateLocal(number, countryCode) || Msisdn.ValidateInternational(number, countryCode)))
				parsedValue1 = 1;
		}

		public string GetContactString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (DataRow row in toDtbl.Rows)
			{
				if (row.RowState == DataRowState.Deleted)
					continue;
				if (sb.Length > 0)
					sb.Append(";");
				sb.Append(GetEntryText(row));
			}
			return sb.ToString();
		}

		public void AddContact(int id, string name, string number, int isPresent, int isValid, int isGroup, int isContact,
			Recipient recipient, int ruleId)
		{
			AddRow(id, name, number, isPresent, isValid, isGroup, isContact, 1, 0, ruleId, recipient);
		}

		/// <summary>
		/// Clears optFlag when the number has opted out (a contact, or a number once sent to).
		/// </summary>
		public void CheckifOptout(string number, string name, ref int optFlag, ref int ruleId)
		{
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			IDbCommand command = DatabaseManager.Instance.CreateCommand("select count(*) from t_contact where optout=1 and msisdn=@msisdn", connection);
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@msisdn", number));
			if (Convert.ToInt32(command.ExecuteScalar()) > 0)
				optFlag = 0;
			command.Dispose();
			DatabaseManager.Instance.CloseDbConnection(connection);
		}

		/// <summary>
		/// Removes the entries picked from the address book (found contacts and groups); the
		/// typed ones stay.
		/// </summary>
		public void DeleteSeleted()
		{
			foreach (DataRow row in toDtbl.Select("IsPresent=1"))
				row.Delete();
		}

		/// <summary>
		/// Removes the later of two entries for the same group, number or name.
		/// </summary>
		public void RemoveMultipleContacts()
		{
			System.Collections.Hashtable seen = new System.Collections.Hashtable();
			foreach (DataRow row in toDtbl.Select())
			{
				string key = Convert.ToInt32(row["IsGroup"]) == 1 ? "group:" + row["name"].ToString().ToLower()
					: row["number"].ToString() != "" ? "number:" + row["number"] : "name:" + row["name"].ToString().ToLower();
				if (seen.ContainsKey(key))
					row.Delete();
				else
					seen[key] = null;
			}
		}

		public void PurgeRecords()
		{
			toDtbl.AcceptChanges();
		}

		private void AddGroup(DataTable groups, string name)
		{
			foreach (DataRow group in groups.Rows)
			{
				if (String.Compare(group["groupname"].ToString().Trim(), name, true) == 0)
				{
					AddRow(Convert.ToInt32(group["group_id"]), group["groupname"].ToString().Trim(), "", 1, 1, 1, 0, 1, 0, 0, null);
					return;
				}
			}
			AddRow(0, name, "", 0, 0, 1, 0, 1, 0, 0, null);
		}

		private void AddNumber(DataTable contacts, string name, string number, int validNumber, string countryCode)
		{
			string international = Msisdn.ValidateLocal(number, countryCode) ? Msisdn.GetInternationalFormat(number, countryCode) : number;
			int optout = 0;
			foreach (DataRow contact in contacts.Rows)
			{
				string msisdn = contact["msisdn"].ToString().Trim();
				if (msisdn != number && msisdn != international)
					continue;
				if (!Convert.ToBoolean(contact["deleted"]))
				{
					AddContactRow(contact);
					return;
				}
				optout |= GetOptout(contact);
			}
			// A number that is not a contact; with a name it is not sent to.
			int valid = validNumber == 1 && optout == 0 && name == "" ? 1 : 0;
			AddRow(0, name, number, 0, valid, 0, 1, validNumber, optout, 0, null);
		}

		private void AddName(DataTable contacts, string name)
		{
			DataRow found = null;
			foreach (DataRow contact in contacts.Rows)
			{
				string fullName = (contact["first_name"].ToString() + " " + contact["last_name"].ToString()).Trim();
				if (Convert.ToBoolean(contact["deleted"]) || String.Compare(fullName, name, true) != 0)
					continue;
				if (found != null)
				{
					AddRow(0, name, "", 2, 0, 0, 1, 0, 0, 0, null);
					return;
				}
				found = contact;
			}
			if (found != null)
				AddContactRow(found);
			else
				AddRow(0, name, "", 0, 0, 0, 1, 0, 0, 0, null);
		}

		private void AddContactRow(DataRow contact)
		{
			int optout = GetOptout(contact);
			AddRow(Convert.ToInt32(contact["id"]), (contact["first_name"].ToString() + " " + contact["last_name"].ToString()).Trim(),
				contact["msisdn"].ToString().Trim(), 1, optout == 1 ? 0 : 1, 0, 1, 1, optout, 0, null);
		}

		private static int GetOptout(DataRow contact)
		{
			return !Convert.IsDBNull(contact["optout"]) && Convert.ToInt32(contact["optout"]) == 1 ? 1 : 0;
		}

		private void AddRow(int id, string name, string number, int isPresent, int isValid, int isGroup, int isContact,
			int isValidNumber, int optout, int ruleId, Recipient recipient)
		{
			toDtbl.Rows.Add(new object[] { id, (name ?? "").Trim(), (number ?? "").Trim(), isPresent, isValid, isGroup, isContact,
				isValidNumber, optout, ruleId, recipient == null ? (object)DBNull.Value : recipient });
		}

		private static string GetEntryText(DataRow row)
		{
			string name = row["name"].ToString();
			string number = row["number"].ToString();
			if (Convert.ToInt32(row["IsGroup"]) == 1)
				return name + " (group)" + (Convert.ToInt32(row["IsValid"]) == 0 ? "?" : "");

			string entry = name != "" && number != "" ? name + " (+" + number + ")" : name + number;
			if (Convert.ToInt32(row["IsPresent"]) == 2)
				return entry + "*";
			if (Convert.ToInt32(row["optout"]) == 1)
				return entry + "!";
			if (Convert.ToInt32(row["IsValid"]) == 0)
				return entry + "?";
			return entry;
		}

		private DataTable toDtbl = new DataTable("To");
	}
}
