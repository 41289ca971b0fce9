// Stand-in for the vendor's SMS server: its state (accounts, credits, sent messages and their delivery,
// inbound messages, uploaded rules, SMTP preferences) and its fixed tables (countries, credit bundles,
// currencies, inbound number plans). Nothing reaches a phone: a message is delivered when its time comes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using Melbevik.Core.Model;

namespace SmsServer
{
	/// <summary>A call the server turns down: Code is the Rpc return code, Message the text.</summary>
	public class Refusal : Exception
	{
		public readonly string Code;

		public Refusal(string code, string text) : base(text)
		{
			Code = code;
		}
	}

	public class Account
	{
		public int Id;
		public string Name, Password, ProductKey;
		public int Credits;
		public int RuleStamp;
		public DateTime Created;
		public Dictionary<string, string> Info = new Dictionary<string, string>();
		public DataTable Preferences = Store.Table("Preference", "id:Int32,sendername,from_address,max_limit_per_day:Int32,ack_required:Boolean,f_smtp_sms_instruction_id:Int32");
	}

	public class Store
	{
		public const string Vat = "1.175";

		public static readonly DataTable Countries = Table("Table", "country_name,country_code,help_text,localcheckexpr,icheckexpr,replaceexpr",
			"International", "", "Enter mobile number in International Format", @"^[1-9]\d{7,14}$", @"^[1-9]\d{7,14}$", "",
			"UK", "44", "Enter mobile number in UK Format 07xxxxxxxxx or 44707xxxxxxxxx", @"^07\d{9}$", @"^447\d{9}$", "^0",
			"USA", "1", "Enter mobile number in US Format xxxxxxxxx or 1xxxxxxxxx", @"^[123456789]\d{9}$", @"^1[123456789]\d{9}$", "",
			"India", "91", "Enter mobile number in Indian Format 9xxxxxxxxx or 919xxxxxxxxx", @"^9\d{9}$", @"^919\d{9}$", "");
		public static readonly DataTable MarketSectors = Table("MarketSector", "id,name", "1", "Retail", "2", "Education", "3", "Health", "4", "Public sector", "5", "Other");
		public static readonly DataTable PurchaseChannels = Table("PurchaseChannel", "id,name", "1", "Web site", "2", "Reseller", "3", "Telephone");
		public static readonly DataTable Bundles = Table("Bundle", "Name,Quantity:Int32,Code,Amount",
			"100 SMS credits", 100, "SMS100", "0.08", "500 SMS credits", 500, "SMS500", "0.07", "1000 SMS credits", 1000, "SMS1000", "0.065");
		public static readonly DataTable Currencies = Table("Table", "ID:Int32,CURRENCY,CONVERSION,DECIMALCURRENCY,DECIMALDIVIDOR:Int32",
			1, "GB Pounds", "1", "pence", 100, 2, "Euro", "1.15", "cent", 100, 3, "US Dollars", "1.25", "cents", 100);
		public static readonly DataTable Plans = Table("Table", "BillingProductId:Int32,title,AccountType,Description,SetupFee,Monthly_Rent,vat_SetupFee,vat_Monthly_Rent",
			1, "Shared inbound number", "SHA", "Messages starting with your keyword, sent to a shared number", "0.00", "11.75", "0.00", "1.75",
			2, "Dedicated inbound number", "DED", "A number of your own for all your messages", "117.50", "58.75", "17.50", "8.75");
		public static readonly DataTable Numbers = Table("Table", "id:Int32,originator,AccountType",
			1, "447700900100", "SHA", 2, "447700900200", "DED", 3, "447700900201", "DED");
		public static readonly DataTable Instructions = Table("Instruction", "id:Int32,instruction",
			1, "Send the subject line as the message", 2, "Send the body as the message");

		public int StartCredits = 10;
		public int DeliverySeconds = 30;

		private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		private readonly DataTable sent = Table("Sent", "transaction_id:Int32,f_user_id:Int32,originator,content,numbers,queued:DateTime,delivered:DateTime");
		private readonly DataTable inbound = Table("Table", "id:Int32,msisdn,originator,sms_class:Byte,PAYLOAD,created:DateTime,f_rb_carrier_id:Int32,f_rb_mo_account_id:Int32,f_user_id:Int32");
		private readonly DataTable autoReplies = Table("Table", "id:Int32,msisdn,sms_class:Byte,PAYLOAD,f_user_id:Int32");
		private readonly DataSet rules = new DataSet();
		private int lastTransaction = 1000, lastInbound, lastRule;

		public Store()
		{
			DataTable rule = Add(rules, Table("t_rule", "id:Int32,rule_name,global_condition,unique_id,f_user_id:Int32"));
			DataTable criteria = Add(rules, Table("t_rule_criteria", "f_rule_id:Int32,f_criteria_id:Int32,text_to_match,logic,negate_criteria:Boolean"));
			DataTable action = Add(rules, Table("t_rule_action", "f_rule_id:Int32,f_action_id:Int32,action_text"));
			rules.Relations.Add("Rule_RuleCriteria", rule.Columns["id"], criteria.Columns["f_rule_id"]);
			rules.Relations.Add("Rule_RuleAction", rule.Columns["id"], action.Columns["f_rule_id"]);
		}

		/// <summary>A table of the given "name[:Type]" columns, filled row by row from values.</summary>
		public static DataTable Table(string name, string columns, params object[] values)
		{
			DataTable table = new DataTable(name);
			foreach (string column in columns.Split(','))
			{
				string[] parts = column.Split(':');
				table.Columns.Add(parts[0], parts.Length > 1 ? Type.GetType("System." + parts[1]) : typeof(string));
			}
			for (int i = 0; i < values.Length; i += table.Columns.Count)
			{
				object[] row = new object[table.Columns.Count];
				Array.Copy(values, i, row, 0, row.Length);
				table.Rows.Add(row);
			}
			return table;
		}

		private static DataTable Add(DataSet ds, DataTable table)
		{
			ds.Tables.Add(table);
			return table;
		}

		public static DataSet Set(string name, params DataTable[] tables)
		{
			DataSet ds = new DataSet(name);
			foreach (DataTable table in tables)
			{
				ds.Tables.Add(table.Copy());
			}
			return ds;
		}

		public Account Create(string name, string password, string productKey)
		{
			if (!Regex.IsMatch(name, @"^[A-Za-z\d]{6,16}$"))
				throw new Refusal("ErrUserNameFormatInvalid", "The user name must be 6 to 16 letters or digits.");
			if (!Regex.IsMatch(password, @"^[A-Za-z\d]{6,16}$"))
				throw new Refusal("ErrUserPasswordFormatInvalid", "The password must be 6 to 16 letters or digits.");
			if (accounts.ContainsKey(name))
				throw new Refusal("ErrUserExistent", "The user name is taken.");
			Account account = new Account();
			account.Id = accounts.Count + 1;
			account.Name = name;
			account.Password = password;
			account.ProductKey = productKey;
			account.Credits = StartCredits;
			account.Created = DateTime.Now;
			accounts.Add(name, account);
			return account;
		}

		public Account Find(string name)
		{
			Account account;
			if (name == null || !accounts.TryGetValue(name, out account))
				throw new Refusal("ErrUserNonExistent", "There is no user " + name + ".");
			return account;
		}

		/// <summary>The account if the password is its own; prefix is "User" or "Account" for the error codes.</summary>
		public Account Login(string name, string password, string prefix)
		{
			Account account;
			if (name == null || !accounts.TryGetValue(name, out account))
				throw new Refusal("Err" + prefix + "NonExistent", "There is no user " + name + ".");
			if (account.Password != password)
				throw new Refusal("Err" + prefix + "PasswordInvalid", "The password is wrong.");
			return account;
		}

		/// <summary>The caller alone, or in network mode every account of its product key.</summary>
		public List<Account> Network(Account account, bool nw)
		{
			List<Account> network = new List<Account>();
			foreach (Account other in accounts.Values)
			{
				if (other == account || (nw && other.ProductKey == account.ProductKey))
					network.Add(other);
			}
			return network;
		}

		/// <summary>Accepts a message for its numbers and draws one credit per number and part.</summary>
		public int Send(Account owner, string originator, string content, string[] numbers, DateTime deliverAfter)
		{
			try
			{
				Originator.Validate(originator);
			}
			catch (ApplicationException ex)
			{
				throw new Refusal("ErrOriginatorInvalid", ex.Message);
			}
			if (content.Length == 0)
				throw new Refusal("ErrContentZeroLength", "The message is empty.");
			foreach (string number in numbers)
			{
				if (!Regex.IsMatch(number, @"^\+?\d+$"))
					throw new Refusal("ErrNumberFormat", "Not a number: " + number);
				if (number.TrimStart('+').Length < 7 || number.TrimStart('+').Length > 15)
					throw new Refusal("ErrNumberLength", "Wrong length: " + number);
			}
			int cost = numbers.Length * (content.Length <= 160 ? 1 : (content.Length + 152) / 153);
			if (cost > owner.Credits)
				throw new Refusal("ErrUserCreditsInsufficient", "The message needs " + cost + " credits; " + owner.Credits + " are left.");
			owner.Credits -= cost;
			DateTime now = DateTime.Now;
			sent.Rows.Add(++lastTransaction, owner.Id, originator, content, string.Join(",", numbers), now,
				(deliverAfter > now ? deliverAfter : now).AddSeconds(DeliverySeconds));
			return lastTransaction;
		}

		/// <summary>
		/// The statuses of the owners' messages that changed after since: a message is queued at the
		/// SMSC (3) from its acceptance and delivered (1) from its delivery time. Tables: the
		/// transactions (value, complete), their recipients per status (tranid_Id = the transaction's
		/// row index, value, msisdn) and the time up to which this reports.
		/// </summary>
		public DataSet DeliveryStatus(List<Account> owners, DateTime since)
		{
			DateTime now = DateTime.Now;
			DataSet ds = new DataSet();
			DataTable transactions = Add(ds, Table("tranid", "value,complete"));
			DataTable statuses = Add(ds, Table("status", "tranid_Id,value,msisdn"));
			DataTable time = Add(ds, Table("statustime", "value"));
			foreach (DataRow message in sent.Rows)
			{
				bool delivered = (DateTime)message["delivered"] <= now;
				DateTime changed = (DateTime)(delivered ? message["delivered"] : message["queued"]);
				if (changed > since && owners.Exists(a => a.Id == (int)message["f_user_id"]))
				{
					statuses.Rows.Add(transactions.Rows.Count.ToString(), delivered ? "1" : "3", message["numbers"]);
					transactions.Rows.Add(message["transaction_id"].ToString(), delivered ? "1" : "0");
				}
			}
			if (transactions.Rows.Count > 0)
				time.Rows.Add(now.ToString("yyyy-MM-ddTHH:mm:ss"));
			return ds;
		}

		/// <summary>Puts in a message from the phone number from to the inbound number to.</summary>
		public int Receive(string user, string from, string to, string text)
		{
			Account owner = Find(user);
			inbound.Rows.Add(++lastInbound, from, to, (byte)1, text.Replace("\r\n", "\n").Replace("\n", "<LF>"), DateTime.Now,
				DBNull.Value, DBNull.Value, owner.Id);
			return lastInbound;
		}

		public DataSet Inbound(List<Account> owners, int lastId)
		{
			return Messages(inbound, owners, lastId);
		}

		/// <summary>Replies the server sent on its own. It runs no rules, so there are none.</summary>
		public DataSet AutoReplies(List<Account> owners, int lastId)
		{
			return Messages(autoReplies, owners, lastId);
		}

		private static DataSet Messages(DataTable source, List<Account> owners, int lastId)
		{
			DataSet ds = new DataSet("ds");
			DataTable table = Add(ds, source.Clone());
			foreach (DataRow row in source.Select("id > " + lastId, "id"))
			{
				if (table.Rows.Count < 50 && owners.Exists(a => a.Id == (int)row["f_user_id"]))
					table.ImportRow(row);
			}
			return ds;
		}

		public void DeleteInbound(Account owner, int firstId, int lastId)
		{
			foreach (DataRow row in inbound.Select("f_user_id = " + owner.Id + " and id >= " + firstId + " and id <= " + lastId))
			{
				inbound.Rows.Remove(row);
			}
		}

		/// <summary>
		/// Applies the rows of the client's t_transit: each data_value is a rule (row with its
		/// critrow and actionrow children) inserted, modified or deleted by its unique id.
		/// </summary>
		public DataSet Upload(Account owner, DataTable transit)
		{
			DataSet ds = new DataSet();
			DataTable result = Add(ds, Table("Table", "IDCOL,message"));
			foreach (DataRow row in transit.Rows)
			{
				string message = "Success";
				try
				{
					Apply(owner, row["action_value"].ToString(), row["data_value"].ToString());
				}
				catch (Exception ex)
				{
					message = "Rule not stored: " + ex.Message;
				}
				result.Rows.Add(row["transit_id"].ToString(), message);
			}
			owner.RuleStamp++;
			return ds;
		}

		private void Apply(Account owner, string action, string data)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			XmlElement row = doc.DocumentElement;
			string uniqueId = Field(row, action == "deleted" ? "uniqueid" : "unique_id");
			foreach (DataRow old in rules.Tables["t_rule"].Select("f_user_id = " + owner.Id + " and unique_id = '" + uniqueId.Replace("'", "''") + "'"))
			{
				old.Delete();
			}
			if (action != "deleted")
			{
				rules.Tables["t_rule"].Rows.Add(++lastRule, Field(row, "rule_name"), Field(row, "global_condition"), uniqueId, owner.Id);
				foreach (XmlNode criteria in row.SelectNodes("critrow"))
				{
					string negate = Field(criteria, "negate_criteria");
					rules.Tables["t_rule_criteria"].Rows.Add(lastRule, int.Parse(Field(criteria, "f_criteria_id")), Field(criteria, "text_to_match"),
						Field(criteria, "logic"), !(negate == "" || negate == "0" || negate.Equals("False", StringComparison.OrdinalIgnoreCase)));
				}
				foreach (XmlNode ruleAction in row.SelectNodes("actionrow"))
				{
					rules.Tables["t_rule_action"].Rows.Add(lastRule, int.Parse(Field(ruleAction, "f_action_id")), Field(ruleAction, "action_text"));
				}
			}
			rules.AcceptChanges();
		}

		private static string Field(XmlNode node, string name)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (string.Equals(child.Name, name, StringComparison.OrdinalIgnoreCase))
					return child.InnerText;
			}
			return "";
		}

		public DataSet Rules(Account owner)
		{
			DataSet ds = rules.Copy();
			foreach (DataRow rule in ds.Tables["t_rule"].Select("f_user_id <> " + owner.Id))
			{
				rule.Delete();
			}
			ds.AcceptChanges();
			return ds;
		}

		/// <summary>Replaces the account's SMTP preferences; new rows (id -1) get their ids here.</summary>
		public void SetPreferences(Account owner, DataTable preferences)
		{
			DataTable table = owner.Preferences.Clone();
			int lastId = 0;
			foreach (DataRow row in preferences.Rows)
			{
				table.ImportRow(row);
				lastId = Math.Max(lastId, Convert.ToInt32(row["id"]));
			}
			foreach (DataRow row in table.Select("id <= 0"))
			{
				row["id"] = ++lastId;
			}
			owner.Preferences = table;
		}
	}
}
