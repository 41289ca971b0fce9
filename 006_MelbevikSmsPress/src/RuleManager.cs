/*
 * Keeps message-handling rules in one DataSet and works with them in four ways: it loads the rule,
 * action and criteria tables and their link tables from the database, binds them to WinForms list
 * boxes, and shows a rule as rich text whose underlined parts can be clicked to open edit dialogs.
 * It then validates the rule and writes the DataSet changes back to the database. It also
 * evaluates the enabled rules against an incoming message document and carries out the client-side
 * actions. GetRuleDataSet, normally through LoadRules, must run first, because nearly every method
 * reads RulesDS tables and the four relations it adds. LoadRuleDetails and ProcessMouseDown share
 * state: rendering fills folderid and the reply helper fields, and a later click reads them back
 * to rebuild the stored action text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;
using Melbevik.Core.Model;
namespace Melbevik.SmsPress
{
	/// <summary>
	/// One object owns the rule DataSet and the state of the last rendered rule, so rendering,
	/// clicking and saving must go through the same instance.
	/// </summary>
	public class RuleManager
	{
		/// <summary>
		/// Shared instance; the public constructors still allow separate instances with their own
		/// DataSets.
		/// </summary>
		public static RuleManager Instance = new RuleManager();
		/// <summary>
		/// After GetRuleDataSet it holds t_rule, t_action, t_criteria, t_rule_criteria and
		/// t_rule_action, plus the relations Rule_RuleAction, Rule_RuleCriteria, Action_RuleAction
		/// and Criteria_RuleCriteria.
		/// </summary>
		public DataSet RulesDS = new DataSet();

		private ListBox clb;
		/// <summary>
		/// Opened on demand by GetRuleDataSet and SaveChangesToDatabase, then closed and set back
		/// to null at their end, so it is normally null between calls.
		/// </summary>
		private IDbConnection connection = null; 
		/// <summary>
		/// Set by ExecuteRules so that IsMatching can read the recipients of the message being
		/// evaluated for line criteria.
		/// </summary>
		private MessageMODocument modoc;
		/// <summary>
		/// Folder id taken from the last folder action rendered by StripFolderId. FormatText puts
		/// it back in front of the display text, and ShowMoveInFolder passes it as the preselected
		/// folder.
		/// </summary>
		private int folderid = 0;
		/// <summary>
		/// Separates the numeric folder id from the display text inside action_text, as in
		/// "12#^#'Inbox' folder". StripFolderId assumes its length is 3.
		/// </summary>
		private string id_separator="#^#";
		/// <summary>
		/// Each reply helper keeps the parsed message of the last action of its kind that
		/// StripAdditionalData rendered. Its mtdoc is cleared when the action still holds its bare
		/// default text, so FormatText does not rebuild stale text for it.
		/// </summary>
		private AutoReplyMessage autoreply = new AutoReplyMessage("");
		private UrlReplyMessage urlreply = new UrlReplyMessage("URL");
		private UrlReplyMessage wapurl = new UrlReplyMessage("URL link");
		private MultipleReplyMessage multireply = new MultipleReplyMessage();
		
		public DataSet AllRuleDS = new DataSet();
		
		public RuleManager()
		{
		}
		/// <summary>
		/// Gives the new instance its own empty RulesDS and AllRuleDS.
		/// </summary>
		public RuleManager(bool freshDS)
		{
			RulesDS = null;
			RulesDS = new DataSet();
			AllRuleDS = new DataSet();
		}

		/// <summary>
		/// A fresh DataSet is needed before each reload: GetRuleDataSet adds relations with fixed
		/// names, and adding them a second time to the same DataSet would throw a duplicate-name
		/// exception.
		/// </summary>
		public void LoadRules(ListBox clb)
		{
			RulesDS = null;
			RulesDS = new DataSet();

			this.clb= clb;
			AllRuleDS = null;
			AllRuleDS = new DataSet();
			GetRuleDataSet();
			BindCombo(clb);
		}

		/// <summary>
		/// Binds to a separate display table rather than to t_rule, so each entry reads
		/// "name(upload status)". The bound id value is what callers pass back as SelectedRule.
		/// </summary>
		public void BindCombo(ListBox clb)
		{
			clb.DataBindings.Clear();
			clb.DataSource = PrepareRuleDisplayTable();
			clb.DisplayMember = "rule_name";
			clb.ValueMember = "id";
			clb.Refresh();
		}

		/// <summary>
		/// The list must already be bound to DataRowView items with an int id column, because
		/// DoItemCheck casts each item that way.
		/// </summary>
		public void SelectEnabledRules(CheckedListBox clb)
		{
			DataRow[] d= RulesDS.Tables["t_rule"].Select("enabled=true");
			
			DoItemCheck(clb, d, "ID");
		}

		/// <summary>
		/// SelectedRule 0 stands for a rule not yet created, so no action is checked.
		/// </summary>
		public void LoadActions(CheckedListBox clb,int SelectedRule)
		{
			this.clb = clb;
			clb.DataSource = RulesDS.Tables["t_action"];
			clb.DisplayMember = "TEXT_TO_DISPLAY";
			clb.ValueMember = "id";
			if (SelectedRule!=0)
			{
				SelectActions(clb, SelectedRule);
			}
		}

		public void SelectActions(CheckedListBox clb, int SelectedRule)
		{
			DataRow[] d;
			// The link rows of this rule; their f_action_id is matched against each list item's
			// id.
			d = RulesDS.Tables["t_rule_action"].Select("f_rule_id=" + SelectedRule);
			DoItemCheck(clb, d, "f_action_id");
		}

		/// <summary>
		/// Same pattern as LoadActions, but over the criteria table and its link rows.
		/// </summary>
		public void LoadConditions(CheckedListBox clb, int SelectedRule)
		{
			clb.DataSource = RulesDS.Tables["t_criteria"];  
			clb.DisplayMember = "TEXT_TO_DISPLAY";
			clb.ValueMember = "id";
			if (SelectedRule!=0)
			{
				SelectConditions(clb,SelectedRule);
			}
		}

		public void SelectConditions(CheckedListBox clb, int SelectedRule)
		{
			DataRow[] d = RulesDS.Tables["t_rule_criteria"].Select("f_rule_id=" + SelectedRule);
			DoItemCheck(clb, d, "f_criteria_id");
		}

		/// <summary>
		/// For each row, scans the list until an item's id equals the row's value in colname, then
		/// checks that item. It only checks items and never unchecks them, so items left checked
		/// from an earlier rule stay checked. Both values are cast to int, so the columns must hold
		/// Int32.
		/// </summary>
		public void DoItemCheck(CheckedListBox clb, DataRow[] arrdr, string colname)
		{
			for (int cnt=0;cnt<arrdr.Length;cnt++)
			{
				int id = (int)arrdr[cnt][colname];
				for (int cnt1=0;cnt1<clb.Items.Count;cnt1++)
				{
					DataRowView drv=(DataRowView) clb.Items[cnt1];
					if ((int)drv["id"] == id)
					{
						clb.SetItemChecked(cnt1, true);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// The order matters: t_rule is filled first because its ids form the IN list that limits
		/// the two link tables, and the relations are added only after all five tables exist.
		/// </summary>
		public void GetRuleDataSet()
		{
			if (connection==null) 
			{
				connection = DatabaseManager.Instance.CreateDbConnection();
			}

			// MODRULE joins the rule name and upload status with SQL string '+';
			// PrepareRuleDisplayTable builds its own version of this text for the list.
			DbDataAdapter da = DatabaseManager.Instance.CreateDataAdapter("select (rule_name  +  '(' + uploaded_to_server + ')' ) as MODRULE,* from t_rule", connection);
			da.Fill(RulesDS, "t_rule");
			da.Dispose();
			string str= "";
			#region build condition
			// Builds the id list for the IN clauses. Ids 3 and 5 give "3,5", or "'3','5'" when
			// App.nw is set. With no rules the result is "''", so "in ('')" stays valid SQL and
			// matches no link rows.
			if (RulesDS!=null && RulesDS.Tables.Count>0 && RulesDS.Tables["t_rule"].Rows.Count>0)
			{
				foreach (DataRow dr in RulesDS.Tables["t_rule"].Rows)
				{
					str += (App.nw?"'":"") + dr["id"].ToString();
					str += (App.nw?"',":",");
				}
				if (str!=string.Empty && str!="'" )
					str = str.TrimEnd(',');
				else
					str = "''";
			}
			else
				str = "''";
			#endregion

			// TEXT_TO_DISPLAY, the display name followed by the default text, is the column the
			// action and condition list boxes show.
			da = DatabaseManager.Instance.CreateDataAdapter("select id,action,display_name,(display_name + ' ' + default_text) as TEXT_TO_DISPLAY,default_text,action_pattern,run_at_server from t_action;", connection);
			da.Fill(RulesDS, "t_action");
			da.Dispose();

			da = DatabaseManager.Instance.CreateDataAdapter("select id,display_name,(display_name + ' ' + default_text) as TEXT_TO_DISPLAY,message_part,default_text from t_criteria;", connection);
			da.Fill(RulesDS, "t_criteria");
			da.Dispose();

			// Only link rows that belong to the loaded rules are fetched.
			da = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule_criteria where f_rule_id in (" + str + ");", connection);
			da.Fill(RulesDS, "t_rule_criteria");
			da.Dispose();

			da = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule_action where f_rule_id in (" + str + ");", connection);
			da.Fill(RulesDS, "t_rule_action");
			da.Dispose();

			// The last argument, false, creates no constraints. Link rows therefore need no unique
			// parent keys and may point at missing parents, in which case GetParentRow returns
			// null for them.
			RulesDS.Relations.Add("Rule_RuleAction", RulesDS.Tables["t_rule"].Columns["id"], RulesDS.Tables["t_rule_action"].Columns["f_rule_id"], false);
			RulesDS.Relations.Add("Rule_RuleCriteria", RulesDS.Tables["t_rule"].Columns["id"], RulesDS.Tables["t_rule_criteria"].Columns["f_rule_id"], false);
			RulesDS.Relations.Add("Action_RuleAction", RulesDS.Tables["t_action"].Columns["id"], RulesDS.Tables["t_rule_action"].Columns["f_action_id"], false);
			RulesDS.Relations.Add("Criteria_RuleCriteria", RulesDS.Tables["t_criteria"].Columns["id"], RulesDS.Tables["t_rule_criteria"].Columns["f_criteria_id"], false);

            // Closed and set to null so the next load or save opens a new connection.
            DatabaseManager.Instance.CloseDbConnection(connection);
            connection = null;
		}
		
		/// <summary>
		/// Renders lines such as "Apply this rule:", then "From contain 'x'", then "   and Body
		/// starts with 'y'", then "Move to 'Inbox' folder". The global condition between criteria
		/// is underlined so that it can be clicked, but the "and" between actions is plain text.
		/// ProcessMouseDown finds clickable parts only by their underline.
		/// </summary>
		public void LoadRuleDetails(int SelectedRule, RichTextBox rtb)
		{
			Font f = rtb.Font;
			rtb.Clear();
			rtb.AppendText("Apply this rule:\r\n");
			StringBuilder sb = new StringBuilder();
			DataRow[] drrule;
			drrule = RulesDS.Tables["t_rule"].Select("id=" + SelectedRule);

			if (drrule.Length>0)
			{
				string glb_cond = drrule[0]["global_condition"].ToString();

				//first add the criteria rows
				DataRow[] drrulecrit = (DataRow[])drrule[0].GetChildRows(RulesDS.Relations["Rule_RuleCriteria"]);
				for (int count=0;count<drrulecrit.Length;count++)
				{
					DataRow drcrit = drrulecrit[count].GetParentRow("Criteria_RuleCriteria");
					AddNormalText(rtb, f, drcrit["display_name"].ToString() + " ");

					// Line criteria are shown only by the part after their comma;
					// ProcessSelectedText matches that suffix back with LIKE.
					string txttomatch = GetDisplayCriteria(drrulecrit[count]["text_to_match"].ToString());

					// The "does not " prefix is display only; ProcessSelectedText removes it
					// before looking up the stored text.
					if (Convert.ToBoolean(drrulecrit[count]["negate_criteria"]))
					{
						txttomatch = "does not " + txttomatch;
					}

					// The underlined span is always followed by "\r\n", which gives
					// ProcessMouseDown a non-underlined character after every span.
					AddUnderlineText(rtb, f, txttomatch);
					AddNormalText(rtb, f, "\r\n");
					if (count<drrulecrit.Length-1)
					{
						AddNormalText(rtb, f, "   ");
						AddUnderlineText(rtb, f, glb_cond);
						AddNormalText(rtb, f, " ");
					}
				}

				DataRow[] drruleaction = (DataRow[])drrule[0].GetChildRows(RulesDS.Relations["Rule_RuleAction"]);
				for (int count=0;count<drruleaction.Length;count++)
				{
					string fm = "";
					DataRow dr = drruleaction[count].GetParentRow("Action_RuleAction");
					AddNormalText(rtb, f, dr["display_name"].ToString() + " ");
					fm = drruleaction[count]["action_text"].ToString();
					// Besides producing the display text, this sets folderid and fills the reply
					// helpers, which FormatText relies on when the user later clicks this action.
					fm = StripAdditionalData(fm);
					AddUnderlineText(rtb, f, fm);
					AddNormalText(rtb, f, "\r\n");
					if (count<drruleaction.Length-1)
					{
						AddNormalText(rtb, f, "   ");
						AddNormalText(rtb, f, "and ");
					}
				}
				// Moves the caret to the end so no text stays selected after rendering.
				rtb.Select(rtb.Text.Length, 0);
			}
		}

		/// <summary>
		/// Stored line criteria look like "A,B line" and are shown as "B line". The text needs at
		/// least one comma, because the part after the first comma is read by index.
		/// </summary>
		private string GetDisplayCriteria(string text_to_match)
		{
			if (text_to_match!="specified Inbound line" && text_to_match.EndsWith(" line"))
			{
				string[] arr = text_to_match.Split(",".ToCharArray());
				return arr[1];
			}
			return text_to_match;
		}

		/// <summary>
		/// The tests run in a fixed order, and folder text is handled first. A bare default such as
		/// "Message" does not end with " Message" (the space is required), so it only clears the
		/// helper and is returned unchanged. The multi-reply default text also ends with " to
		/// others" and is excluded by name so that it stays a placeholder.
		/// </summary>
		private string StripAdditionalData(string action_text)
		{
			// strip the folder id first
			if (action_text.EndsWith(" folder"))
			{
				return StripFolderId(action_text);
			}

			if (action_text == "Message")
			{
				autoreply.mtdoc = null;
			}
			if (action_text.EndsWith(" Message"))
			{
				// PopulateMessage parses the stored raw text, and DisplayText is what the rule
				// view shows for it.
				autoreply.PopulateMessage(action_text);
				return autoreply.DisplayText;
			}

			if (action_text == "URL")
			{
				urlreply.mtdoc = null;
			}

			if (action_text.EndsWith(" URL"))
			{
				urlreply.PopulateMessage(action_text);
				return urlreply.DisplayText;
			}

			if (action_text == "URL link")
			{
				wapurl.mtdoc = null;
			}

			if (action_text.EndsWith(" URL link"))
			{
				wapurl.PopulateMessage(action_text);
				return wapurl.DisplayText;
			}
			
			// The multi-reply helper is only read here; GetMultiReplyMessage replaces it with a
			// new object before each edit.
			if (action_text.EndsWith(" to others") && action_text!="Message xxx to first n senders and Message yyy to others")
			{
				multireply.PopulateMessage(action_text);
				return multireply.GetDisplayMessage();
			}

			return action_text;
		}

		/// <summary>
		/// "12#^#'Inbox' folder" sets folderid to 12 and returns "'Inbox' folder". Without the
		/// separator the text is returned unchanged and folderid keeps its earlier value; a
		/// non-numeric prefix makes int.Parse throw FormatException.
		/// </summary>
		private string StripFolderId(string action_text)
		{
			int indx = action_text.IndexOf(id_separator);
			if (indx<0)
				return action_text;

			folderid = int.Parse(action_text.Substring(0, indx));
			action_text = action_text.Substring(indx + 3);
			return action_text;
		}
		
		// The text takes the format set at the end before it is added (under Mono a range selected
		// after AppendText is formatted at shifted places, so a link's underline missed its text).
		private void AddNormalText(RichTextBox rtb, Font f, string text)
		{
			rtb.Select(rtb.Text.Length, 0);
			rtb.SelectionFont = f;
			rtb.SelectionColor = Color.Black;
			rtb.AppendText(text);

		}

		private void AddUnderlineText(RichTextBox rtb, Font f, string text)
		{
			rtb.Select(rtb.Text.Length, 0);
			// The underline style is the marker ProcessMouseDown uses to find where a clickable
			// span starts and ends; the blue colour only affects how it looks.
			rtb.SelectionFont = new Font(f.FontFamily, f.Size, FontStyle.Underline);
			rtb.SelectionColor = Color.Blue;
			rtb.AppendText(text);
		}

		/// <summary>
		/// Adds a link row for the criterion in clb.SelectedItem. When SelectedRule is 0 it first
		/// creates a rule named "#temp#" and returns that rule's id, which the caller must pass to
		/// later calls until SaveRule renames the rule.
		/// </summary>
		public int AddNewRuleCondition(CheckedListBox clb, int index, int SelectedRule)
		{
			string criteria = clb.Items[index].ToString();
			int maxid = 0;
			DataRowView drv = (DataRowView) clb.SelectedItem;

			// if selected rule is null, add a new row to the rules table
			if (SelectedRule==0)
			{
				maxid = GetNewID(RulesDS.Tables["t_rule"]);
				
				DataRow drrule = RulesDS.Tables["t_rule"].NewRow();
				drrule["id"] = maxid;
				drrule["rule_name"] = "#temp#";
				drrule["global_condition"] = "and";
				drrule["unique_id"] = Guid.NewGuid().ToString();
				drrule["enabled"] = true;
				RulesDS.Tables["t_rule"].Rows.Add(drrule);
				// The rule id is read back by the "#temp#" name, so it is the id of the first row
				// with that name.
				DataRow[] dr = RulesDS.Tables["t_rule"].Select("rule_name='#temp#'");
				if (dr.Length>0)
					SelectedRule = int.Parse(dr[0]["id"].ToString());
			}
			else
			{
				// Changing an existing rule marks it not uploaded, but its MODRULE text is left as
				// it was.
				DataRow[] dr1 = RulesDS.Tables["t_rule"].Select("id = " + SelectedRule);
				if (dr1.Length>0)
				dr1[0]["uploaded_to_server"] = "Not Uploaded";
			}
			maxid = GetNewID(RulesDS.Tables["t_rule_criteria"]);
			DataRow drrulecrit = RulesDS.Tables["t_rule_criteria"].NewRow();
			drrulecrit["id"] = maxid;
			drrulecrit["f_rule_id"] = SelectedRule;
			drrulecrit["f_criteria_id"] = drv["id"];
			// The new link takes the criterion's default_text as its text_to_match. IsValidRule
			// rejects that placeholder until the user edits it.
			DataRow drcrit = drrulecrit.GetParentRow(RulesDS.Relations["Criteria_RuleCriteria"]);
			drrulecrit["text_to_match"] = drcrit["default_text"];
			drrulecrit["logic"] = "or";
			drrulecrit["negate_criteria"] = 0;
			RulesDS.Tables["t_rule_criteria"].Rows.Add(drrulecrit);

			return SelectedRule;

		}

		/// <summary>
		/// Deletes the first link row for this rule and the selected criterion. A row added since
		/// the last AcceptChanges is removed at once; a loaded row is only marked Deleted until the
		/// next save.
		/// </summary>
		public void RemoveRuleCondition(CheckedListBox clb, int SelectedRule)
		{
			string whereclause = "";
			DataRowView drv = (DataRowView) clb.SelectedItem;
			whereclause = "f_rule_id=" + SelectedRule + " and f_criteria_id=" + drv["id"];

			DataRow[] dr  = RulesDS.Tables["t_rule_criteria"].Select(whereclause);
			if (SelectedRule!=0)
			{
				DataRow[] dr1 = RulesDS.Tables["t_rule"].Select("id = " + SelectedRule);
				if (dr1.Length>0)
					dr1[0]["uploaded_to_server"] = "Not Uploaded";
			}
			if (dr.Length>0)
				dr[0].Delete();
		}

		/// <summary>
		/// Without App.nw: the in-memory maximum id plus 1, so ids 1 and 4 give 5. On an empty
		/// table Compute returns DBNull, parsing its empty text throws, the exception is caught,
		/// and the result becomes 1. With App.nw the GetNewId stored procedure supplies the id. If
		/// that call fails, the result is the in-memory maximum plus 1 plus Random.Next(10): a
		/// maximum of 4 gives a value from 5 to 14.
		/// </summary>
		private int GetNewID(DataTable dt)
		{
			int cnt = 0;
			if(!App.nw)
			{
				// get new row number
				object obj = dt.Compute("MAX(id)","");
				try
				{
					cnt = int.Parse(obj.ToString());
				}
				catch(Exception e)
				{
					e.ToString();
				}
				if(cnt==0)
				{
					cnt = 1;
				}
				else
				{
					cnt++;
				}
			}
			else
			{
				try
				{
					IDbConnection cnn = DatabaseManager.Instance.CreateDbConnection();
					IDbCommand cmd = DatabaseManager.Instance.CreateCommand("GetNewId",cnn);
					try
					{
						cmd.CommandType = CommandType.StoredProcedure;
						cnt = Convert.ToInt32(cmd.ExecuteScalar());
					}
					finally
					{
						// The command and connection are released in finally, so a failing
						// procedure call still closes the connection before the fallback runs.
						cmd.Dispose();
						DatabaseManager.Instance.CloseDbConnection(cnn);
					}
				}
				catch(Exception e)
				{
					e.ToString();
					// get new row number
					object obj = dt.Compute("MAX(id)","");
					try
					{
						cnt = int.Parse(obj.ToString());
					}
					catch(Exception ee)
					{
						ee.ToString();
					}
					if(cnt==0)
					{
						cnt = 1;
					}
					else
					{
						cnt = cnt + 1 + new Random().Next(10);
					}
				}
			}
			return cnt;
		}

		/// <summary>
		/// Mirrors AddNewRuleCondition for actions: it creates a "#temp#" rule when SelectedRule is
		/// 0, and the new link's action_text starts as the action's default_text placeholder.
		/// </summary>
		public int AddNewRuleAction(CheckedListBox clb, int index, int SelectedRule)
		{
			string action = clb.Items[index].ToString();

			int maxid= 0;
			DataRowView drv = (DataRowView) clb.SelectedItem;

			// if selected rule is null, add a new row to the rules table
			if (SelectedRule==0)
			{
				maxid = GetNewID(RulesDS.Tables["t_rule"]);
				
				DataRow drrule = RulesDS.Tables["t_rule"].NewRow();
				drrule["id"] = maxid;
				drrule["rule_name"] = "#temp#";
				drrule["global_condition"] = "and";
				drrule["enabled"] = true;
				drrule["unique_id"] = System.Guid.NewGuid().ToString();
				RulesDS.Tables["t_rule"].Rows.Add(drrule);
				DataRow[] dr = RulesDS.Tables["t_rule"].Select("rule_name='#temp#'");
				if (dr.Length>0)
					SelectedRule = int.Parse(dr[0]["id"].ToString());
			}
			else
			{
				DataRow[] dr1 = RulesDS.Tables["t_rule"].Select("id = " + SelectedRule);
				if (dr1.Length>0)
				dr1[0]["uploaded_to_server"] = "Not Uploaded";
			}

			maxid = GetNewID(RulesDS.Tables["t_rule_action"]);
			DataRow drruleaction = RulesDS.Tables["t_rule_action"].NewRow();
			drruleaction["id"] = maxid;
			drruleaction["f_rule_id"] = SelectedRule;
			drruleaction["f_action_id"] = drv["id"];
			DataRow drterm = drruleaction.GetParentRow(RulesDS.Relations["Action_RuleAction"]);
			drruleaction["action_text"] = drterm["default_text"];
			RulesDS.Tables["t_rule_action"].Rows.Add(drruleaction);

			return SelectedRule;

		}

		/// <summary>
		/// Mirrors RemoveRuleCondition for the selected action.
		/// </summary>
		public void RemoveRuleAction(CheckedListBox clb, int SelectedRule)
		{
			string whereclause = "";
			DataRowView drv = (DataRowView) clb.SelectedItem;
			whereclause = "f_rule_id=" + SelectedRule + " and f_action_id=" + drv["id"];

			DataRow[] dr  = RulesDS.Tables["t_rule_action"].Select(whereclause);
			if (SelectedRule!=0)
			{
				DataRow[] dr1 = RulesDS.Tables["t_rule"].Select("id = " + SelectedRule);
				if (dr1.Length>0)
					dr1[0]["uploaded_to_server"] = "Not Uploaded";
			}
			if (dr.Length>0)
				dr[0].Delete();
		}

		/// <summary>
		/// Expects the caret to sit where the user clicked. At a zero-length selection,
		/// SelectionFont reports the format of the character before the caret. The backward walk
		/// stops with the caret at the start of the underlined span, and the forward walk stops one
		/// character past the span's end. That extra character is why one is subtracted. Example: a
		/// span covering positions 5 to 7 gives firstind 5 and lastind 9, so the text read is
		/// Substring(5, 3).
		/// </summary>
		public bool ProcessMouseDown(RichTextBox rtb, int SelectedRule)
		{
			bool rulenamechanged = false;
			if (rtb.SelectionFont.Underline)
			{
				while (rtb.SelectionFont.Underline)
				{
					if (rtb.SelectionStart==0)
						break;
					rtb.SelectionStart--;
				}
			}
			else
				return rulenamechanged;

			int firstind = rtb.SelectionStart;
			rtb.SelectionStart++;
			while(rtb.SelectionFont.Underline)
			{
				rtb.SelectionStart++;
				if (rtb.SelectionStart==rtb.Text.Length)
					break;
			}

			int lastind = rtb.SelectionStart;
			string curtext = rtb.Text.Substring(firstind, lastind-firstind-1);
			// The only underlined text that can read exactly "and" or "or" is the global condition
			// that LoadRuleDetails renders.
			if (curtext == "and" || curtext=="or")
			{
				rulenamechanged = ShowGlobalConditionDialog(curtext, SelectedRule);
			}
			else
			{
				rulenamechanged = ProcessSelectedText(curtext, SelectedRule);
			}
			// A change marks the rule not uploaded and refreshes its MODRULE text, and the caller
			// gets true so it can redraw.
			if (rulenamechanged)
			{
				UpdateRuleStatus(SelectedRule);
			}
			return rulenamechanged;
		}
		
		/// <summary>
		/// Returns true only when the dialog is confirmed with a different choice; cancelling, or
		/// keeping the same value, changes nothing.
		/// </summary>
		private bool ShowGlobalConditionDialog(string linktext, int SelectedRule)
		{
			bool updated = false;
			frmAndOr frm = new frmAndOr(linktext);
			if (frm.ShowDialog()==DialogResult.OK)
			{
				if (frm.Logic != linktext)
				{
					UpdateRuleGlobalCondition(frm.Logic, SelectedRule);
					updated = true;
				}
			}
			else
				updated = false;
			return updated;
		}

		private void UpdateRuleGlobalCondition(string logic, int SelectedRule)
		{
			DataRow[] drrule = RulesDS.Tables["t_rule"].Select("ID=" + SelectedRule);
			if (drrule.Length>0)
			{
				drrule[0]["global_condition"] = logic;
			}
		}

		/// <summary>
		/// The clicked text is first looked up among this rule's criteria links and then among its
		/// action links. If it matches both, the result of the action branch replaces the result of
		/// the criteria branch. The criterion's default_text decides which dialog opens.
		/// </summary>
		private bool ProcessSelectedText(string linktext, int SelectedRule)
		{
			bool updated = false;
			string wherecls = "";
			string terminame = "";
			string logic = "";
			bool negated = false;

			if (linktext.StartsWith("does not "))
			{
				linktext = linktext.Remove(0, "does not ".Length);
			}

			// Single quotes are doubled because DataTable filter expressions use SQL-style string
			// literals.
			wherecls = "text_to_match ='" + linktext.Replace("'", "''") + "' and f_rule_id=" + SelectedRule;
			// Line criteria are shown only by their suffix, so they are matched with a leading
			// wildcard; for example "B line" finds a stored "A,B line".
			if (linktext.EndsWith(" line"))
			{
				wherecls = "text_to_match like '%" + linktext.Replace("'", "''") + "' and f_rule_id=" + SelectedRule;
			}

			DataRow[] drcriteria = RulesDS.Tables["t_rule_criteria"].Select(wherecls);

			if (drcriteria.Length>0)
			{
				DataRow dr = drcriteria[0].GetParentRow(RulesDS.Relations["Criteria_RuleCriteria"]);
				terminame = dr["display_name"].ToString();
				logic = drcriteria[0]["logic"].ToString();
				negated = Convert.ToBoolean(drcriteria[0]["negate_criteria"]);
				// When the clicked text is still the placeholder, each dialog opens empty;
				// otherwise it opens prefilled with the current text.
				if (dr["default_text"].ToString()=="contain people")
				{
					string crittext = "";

					if (dr["default_text"].ToString()==linktext)
					{
						crittext = "";
					}
					else
					{
						crittext = linktext;
					}

					AddCondition cndn = new AddCondition(terminame, crittext, logic, negated);
					if (cndn.ShowDialog()==DialogResult.OK)
					{
						// Text that is still the placeholder with unchanged logic counts as no
						// change, but the logic and negation checks below can still set updated to
						// true.
						if (cndn.ConditionText == dr["default_text"].ToString() && cndn.Logic==logic)
						{
							updated = false;
						}
						else
						{
							drcriteria[0]["text_to_match"] = cndn.ConditionText;
							updated = true;
						}

						if (drcriteria[0]["logic"].ToString()!=cndn.Logic)
						{
							drcriteria[0]["logic"] = cndn.Logic;
							updated = true;
						}
						if (Convert.ToBoolean(drcriteria[0]["negate_criteria"])!=cndn.NegateCondition)
						{
							drcriteria[0]["negate_criteria"] = cndn.NegateCondition;
							updated = true;
						}
					}
				}
				if (dr["default_text"].ToString()=="starts with specific words")
				{
					string crittext = "";

					if (dr["default_text"].ToString()==linktext)
					{
						crittext = "";
					}
					else
					{
						crittext = linktext;
					}

					AddWords awords = new AddWords(terminame, crittext, logic, negated);
					if (awords.ShowDialog()==DialogResult.OK)
					{
						if (awords.ConditionText == dr["default_text"].ToString() && awords.Logic==logic)
						{
							updated = false;
						}
						else
						{
							drcriteria[0]["text_to_match"] = awords.ConditionText;
							updated = true;
						}

						if (drcriteria[0]["logic"].ToString()!=awords.Logic)
						{
							drcriteria[0]["logic"] = awords.Logic;
							updated = true;
						}
						if (Convert.ToBoolean(drcriteria[0]["negate_criteria"])!=awords.NegateCondition)
						{
							drcriteria[0]["negate_criteria"] = awords.NegateCondition;
							updated = true;
						}
					}
				}

				if (dr["default_text"].ToString().Trim()== "these hours")
				{
					string crittext = "";

					if (dr["default_text"].ToString()==linktext)
					{
						crittext = "";
					}
					else
					{
						crittext = linktext;
					}

					AddOfficeHours offhr = new AddOfficeHours(terminame, crittext, logic, negated);
					if (offhr.ShowDialog()==DialogResult.OK)
					{
						if (offhr.ConditionText == dr["default_text"].ToString() && offhr.Logic==logic)
						{
							updated = false;
						}
						else
						{
							drcriteria[0]["text_to_match"] = offhr.ConditionText;
							updated = true;
						}

						if (drcriteria[0]["logic"].ToString()!=offhr.Logic)
						{
							drcriteria[0]["logic"] = offhr.Logic;
							updated = true;
						}
						if (Convert.ToBoolean(drcriteria[0]["negate_criteria"])!=offhr.NegateCondition)
						{
							drcriteria[0]["negate_criteria"] = offhr.NegateCondition;
							updated = true;
						}
					}
				}
				if (dr["default_text"].ToString()=="is equal to specified text")
				{
					// Stores the value as "is equal to 'text'", the form that GetTextArray later
					// unwraps for matching.
					updated = AcceptInput(dr["default_text"].ToString(), "Message Text", "Enter Message Text", linktext, drcriteria[0], "is equal to", "text_to_match");
				}
				if (dr["default_text"].ToString().Trim().EndsWith(" line"))
				{
					frmPhoneLine frmphnline = new frmPhoneLine();
					// The placeholder line text is not passed to the dialog, so it opens with no
					// line selected.
					if (drcriteria[0]["text_to_match"].ToString() != "specified Inbound line")
					{
						frmphnline.selectedlineraw = drcriteria[0]["text_to_match"].ToString();
					}
					if (frmphnline.ShowDialog()==DialogResult.OK)
					{
						drcriteria[0]["text_to_match"] = frmphnline.selectedlineraw;
						updated =true;
					}
				}
			}

			// Converts the display text back to the raw action_text stored in t_rule_action, so
			// that the lookup below can find the clicked action.
			linktext = FormatText(linktext);
			wherecls = "action_text='" + linktext.Replace("'", "''") + "' and f_rule_id=" + SelectedRule;
			DataRow[] drrulecrit = RulesDS.Tables["t_rule_action"].Select(wherecls);

			if (drrulecrit.Length>0)
			{
				DataRow dr = drrulecrit[0].GetParentRow(RulesDS.Relations["Action_RuleAction"]);
				string dt = dr["default_text"].ToString();
				// Chooses the editor by the action type's default_text; each editor writes the new
				// raw text into the link row.
				if (dt=="Message")
				{
					updated = GetReplyMessage(dt, linktext, drrulecrit[0], SelectedRule);
				}
				if (dt=="Message xxx to first n senders and Message yyy to others")
				{
					updated = GetMultiReplyMessage(dt, linktext, drrulecrit[0], SelectedRule);
				}
				if (dt=="URL")
				{
					updated = GetUrlReplyMessage(dt, linktext, drrulecrit[0], SelectedRule);
				}
				if (dt == "URL link")
				{
					updated = GetWapUrlMessage(dt, linktext, drrulecrit[0], SelectedRule);
				}
				if (dt=="specified email address")
				{
					updated = AcceptInput(dt, "Reply to Email", "Enter Email Address", linktext, drrulecrit[0], "email", "action_text");
				}

				if (dt=="specified mobile number")
				{
					updated = AcceptInput(dt, "Reply to Mobile Number", "Enter Mobile Number in International format without any spaces in between.", linktext, drrulecrit[0], "mobile number", "action_text");
				}

				if (dt =="specified folder")
				{    
					updated = ShowMoveInFolder(dt, linktext, drrulecrit[0]);
				}
				if (dt=="specified rate")
				{
					// The charge is stored as "£ 'value'".
					updated = AcceptInput(dt, "Charge SMS", "Enter Charge(in £) per SMS ", linktext, drrulecrit[0], "£", "action_text");
				}
			}
			return updated;
		}
		
		/// <summary>
		/// A bare default text is returned as it is. Otherwise the helper state left by the last
		/// LoadRuleDetails rebuilds the stored form. For example, "'Inbox' folder" with folderid 12
		/// becomes "12#^#'Inbox' folder", and a message display text becomes the helper's raw
		/// message.
		/// </summary>
		private string FormatText(string linktext)
		{
			// if the action is one among the basic ones, then skip this processing
			DataRow[] drs = RulesDS.Tables["t_action"].Select("default_text='" + linktext.Replace("'", "''") + "'");
			if (drs.Length>0)
				return linktext;
				
			if (linktext.EndsWith(" folder") && folderid!=0)
			{
				linktext = folderid + id_separator + linktext;
			}

			if (linktext.EndsWith(" Message") && autoreply.mtdoc != null)
			{
				linktext = autoreply.GetRawMessage(true);
			}

			if (linktext.EndsWith(" URL") && urlreply.mtdoc != null)
			{
				linktext = urlreply.GetRawMessage();
			}

			if (linktext.EndsWith(" URL link") && wapurl.mtdoc != null)
			{
				linktext = wapurl.GetRawMessage();
			}
			if (linktext.EndsWith(" to others"))
			{
				linktext = multireply.GetRawMessage();
			}
			return linktext;
		}

		/// <summary>
		/// The line code from CheckForRBCriteria is passed to the form for its sender options. When
		/// the clicked text is the bare "Message" placeholder, the helper is not repopulated, and
		/// the mtdoc that StripAdditionalData cleared goes to the form.
		/// </summary>
		private bool GetReplyMessage(string defaulttext, string defaultinput, DataRow RuleActionDR, int SelectedRule)
		{
			bool updated = false;
			string showrbsenderoption = CheckForRBCriteria(SelectedRule);
			if (defaulttext != defaultinput)
			{
				autoreply.PopulateMessage(defaultinput);
			}
			SendMessageForm smf = new SendMessageForm(SendMessagePurpose.EditAutoResponse, showrbsenderoption);
			smf.showRBSenderOptions = showrbsenderoption;
			smf.MessageDoc = autoreply.mtdoc;
			if (smf.ShowDialog()==DialogResult.OK)
			{
				autoreply.mtdoc = (MessageMTDocument) smf.MessageDoc;
				RuleActionDR["action_text"] = autoreply.GetRawMessage(false);
				updated = true;
			}
			return updated;
		}

		/// <summary>
		/// Same flow as GetReplyMessage, using the URL helper and its form purpose.
		/// </summary>
		private bool GetUrlReplyMessage(string defaulttext, string defaultinput, DataRow RuleActionDR, int SelectedRule)
		{
			bool updated = false;
			string showrbsenderoption = CheckForRBCriteria(SelectedRule);
			if (defaulttext != defaultinput)
			{
				urlreply.PopulateMessage(defaultinput);
			}
			SendMessageForm smf = new SendMessageForm(SendMessagePurpose.EditUrlAutoResponse, showrbsenderoption);
			smf.MessageDoc = urlreply.mtdoc;
			if (smf.ShowDialog()==DialogResult.OK)
			{
				urlreply.mtdoc = (MessageMTDocument) smf.MessageDoc;
				RuleActionDR["action_text"] = urlreply.GetRawMessage();
				updated = true;
			}
			return updated;
		}

		/// <summary>
		/// Same flow again for the "URL link" helper.
		/// </summary>
		private bool GetWapUrlMessage(string defaulttext, string defaultinput, DataRow RuleActionDR, int SelectedRule)
		{
			bool updated = false;
			string showrbsenderoption = CheckForRBCriteria(SelectedRule);
			if (defaulttext != defaultinput)
			{
				wapurl.PopulateMessage(defaultinput);
			}
			SendMessageForm smf = new SendMessageForm(SendMessagePurpose.EditUrlResponse, showrbsenderoption);
			smf.MessageDoc = wapurl.mtdoc;
			if (smf.ShowDialog()==DialogResult.OK)
			{
				wapurl.mtdoc = (MessageMTDocument) smf.MessageDoc;
				RuleActionDR["action_text"] = wapurl.GetRawMessage();
				updated = true;
			}
			return updated;
		}
		
		/// <summary>
		/// A new helper is created so that nothing from an earlier rule carries over. The form
		/// receives this manager and the rule id along with the helper.
		/// </summary>
		private bool GetMultiReplyMessage(string defaulttext, string defaultinput, DataRow RuleActionDR, int SelectedRule)
		{
			bool updated = false;
			string showrbsenderoption = CheckForRBCriteria(SelectedRule);
			multireply = new MultipleReplyMessage();
			if (defaultinput != defaulttext)
			{
				multireply.PopulateMessage(defaultinput);
			}
			MultiReplyMessage mrm = new MultiReplyMessage(multireply, SelectedRule, this);
			if (mrm.ShowDialog()==DialogResult.OK)
			{
				multireply = mrm.mrm;
				RuleActionDR["action_text"] = multireply.GetRawMessage();
				updated = true;
			}
			return updated;
		}
		
		/// <summary>
		/// The local folderid shadows the field; the field only preselects a folder in the dialog
		/// and is not updated here. The stored text takes the form "id#^#'name' folder".
		/// </summary>
		private bool ShowMoveInFolder(string default_text, string linktext, DataRow dr_ruleaction)
		{
			bool updated = false;
			string folder = "";
			int folderid = 0;
			MoveToFolder mtf = new MoveToFolder(this.folderid);
			if (mtf.ShowDialog()==DialogResult.OK)
			{
				folder = mtf.SelectedFolder;
				folderid = mtf.SelectedFolderId;
				string text = folderid + id_separator + "'" + folder + "' folder";
				if (default_text == linktext)
				{
					dr_ruleaction["action_text"] = text;
					updated = true;
				}
				else
				{
					if (dr_ruleaction["action_text"].ToString() != text)
					{
						dr_ruleaction["action_text"] = text;
						updated = true;
					}
				}
			}
			return updated;
		}

		/// <summary>
		/// Example: prefix "email" and stored text "email 'a@b'". The dialog opens with "'a@b'",
		/// quotes included. Confirming that same text changes nothing; entering a@c stores "email
		/// 'a@c'".
		/// </summary>
		private bool AcceptInput(string defaulttext, string title, string message, string defaultinput, DataRow RuleActionOrCritDR, string prefix, string colname)
		{
			bool updated = false;
			string newinput = "";
			
			if (defaulttext==defaultinput)
				newinput = "";
			else
				newinput = RemovePrefix(defaultinput, prefix);

			InputBox ip = new InputBox(title,message,newinput);
			if (ip.ShowDialog()==DialogResult.OK)
			{
				newinput = ip.InputText;
				if (newinput!=RemovePrefix(defaultinput, prefix))
				{
					RuleActionOrCritDR[colname] = prefix + " '" + newinput + "'";
					updated = true;
				}
			}
			return updated;
		}
		
		/// <summary>
		/// Updates both the status and MODRULE so that the displayed name text shows "Not
		/// Uploaded".
		/// </summary>
		private void UpdateRuleStatus(int SelectedRule)
		{
			DataRow[] dr = RulesDS.Tables["t_rule"].Select("ID=" + SelectedRule);
			if (dr.Length>0)
			{
				dr[0]["uploaded_to_server"] = "Not Uploaded";
				dr[0]["MODRULE"] = dr[0]["rule_name"] + " (" + dr[0]["uploaded_to_server"] + ")";
			}
		}

		private string RemovePrefix(string input, string prefix)
		{
			if (input.StartsWith(prefix + " "))
			{
				input = input.Remove(0, (prefix + " ").Length);
			}
			return input;
		}

		/// <summary>
		/// Saving writes every pending change in RulesDS, not just this rule's.
		/// </summary>
		public bool SaveRule(string rulename, int SelectedRule)
		{
			if (!IsValidRule(rulename, SelectedRule))
				return false;

			string wherecls = "id=" + SelectedRule;
			DataRow[] drrule = RulesDS.Tables["t_rule"].Select(wherecls);
			if (drrule.Length>0)
			{
				drrule[0]["rule_name"] = rulename;
				drrule[0]["uploaded_to_server"] = "Not Uploaded";
				drrule[0]["MODRULE"] = drrule[0]["rule_name"] + " (" + drrule[0]["uploaded_to_server"] + ")";
				drrule[0]["f_user_id"] = App.Instance.User.UserId;
			}

			SaveChangesToDatabase();
			return true;
		}

		private bool IsValidRule(string rulename, int SelectedRule)
		{
			string global_condition="";
			if (rulename=="")
			{
				System.Windows.Forms.MessageBox.Show("Please enter a name for this rule.");
				return false;
			}

			// Names are compared both in memory and in the database, excluding this rule's own id,
			// so unsaved rules and rules missing from RulesDS are both caught.
			string wherecls = "rule_name='" + rulename.Replace("'", "''") + "' and id <> " + SelectedRule;
			DataRow[] drrule = RulesDS.Tables["t_rule"].Select(wherecls);
			{
				// The filter text is reused as an SQL WHERE clause; this works because it only
				// uses =, <> and doubled quotes, which both syntaxes share.
				string cls = "select count(*) from t_rule where " + wherecls;
				int cnt = Convert.ToInt32(DatabaseManager.Instance.ExecuteScalar(cls));
				if (drrule.Length>0 || cnt>0)
				{
					App.Instance.UserInfo(null, "Rule with same name already present. Please specify a different rule name.");
					return false;
				}
			}

			wherecls = "id = " + SelectedRule.ToString();
			drrule = RulesDS.Tables["t_rule"].Select(wherecls);
			if (drrule.Length>0)
			{
				global_condition = drrule[0]["global_condition"].ToString();
			}

			wherecls = "f_rule_id=" + SelectedRule;
			DataRow[] cnts = RulesDS.Tables["t_rule_criteria"].Select(wherecls);
			if (cnts.Length==0)
			{
				App.Instance.UserInfo(null, "You must select atleast 1 criteria from the list to create a rule.");
				return false;
			}
			DataRow[] acts = RulesDS.Tables["t_rule_action"].Select(wherecls);
			if (acts.Length==0)
			{
				App.Instance.UserInfo(null, "You must select atleast 1 action from the list to create a rule.");
				return false;
			}

			// check if any of the criterias are not inserted properly.
			bool improperiscriteria= false;
			for (int ind=0;ind<cnts.Length;ind++)
			{
				DataRow dr = cnts[ind].GetParentRow(RulesDS.Relations["Criteria_RuleCriteria"]);
				// A criterion whose text still equals its type's default_text was never edited.
				if (dr["default_text"].ToString() == cnts[ind]["text_to_match"].ToString())
				{
					improperiscriteria = true;
					break;
				}
			}
			if (improperiscriteria)
			{
				App.Instance.UserInfo(null, "Some Rule Criteria are not properly entered.");
				return false;
			}
			// check if there are any RB, or FR criterias in the rule... but dont check if we are editing action - because it defeats the purpose of displaying message
			string ismorefreebx = CheckForRBCriteria(SelectedRule);
			// The line code from CheckForRBCriteria decides these two checks: a code containing
			// "REB" forbids a global "or", and a code containing "FREE" forbids any action whose
			// sender option starts with REB~.
			if (ismorefreebx.IndexOf("REB")!=-1 && global_condition=="or")
			{
				App.Instance.UserInfo(null, "OR condition in criteria is not allowed when Reverse Billing line is selected.");
				return false;
			}
			if (ismorefreebx.IndexOf("FREE")!=-1) // if the message received in Reverse billing line or Free lines
			{
				DataRow[] rulerow = RulesDS.Tables["t_rule"].Select("id=" + SelectedRule.ToString());
				if (rulerow.Length>0)
				{
					DataRow[] actrws = rulerow[0].GetChildRows(RulesDS.Relations["Rule_RuleAction"]);
					foreach(DataRow dr in actrws)
					{
						if (dr["action_text"].ToString().IndexOf("senderoption=\"REB~")!=-1)
						{
							App.Instance.UserInfo(null, "A Reverse Billing Sender Option is specified on a Free Line criteria. Change Sender Option to any of the FREE Line Criteria.");
							return false;
						}
					}
				}
			}
			bool improperisaction= false;
			for (int ind=0;ind<acts.Length;ind++)
			{
				DataRow dr = acts[ind].GetParentRow(RulesDS.Relations["Action_RuleAction"]);
				// Actions whose type has a blank default_text are never treated as unedited.
				if (dr["default_text"].ToString().Trim() != "" &&
					dr["default_text"].ToString() == acts[ind]["action_text"].ToString())
				{
					improperisaction = true;
					break;
				}
			}
			if (improperisaction)
			{
				System.Windows.Forms.MessageBox.Show("Some Rule Actions are not properly entered.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the part before the first comma of the last criterion ending in " line", for
		/// example "A" from "A,B line", or an empty string when the rule has no such criterion.
		/// </summary>
		public string CheckForRBCriteria(int SelectedRule)
		{
			string wherecls = "f_rule_id=" + SelectedRule;
			DataRow[] cnts  = RulesDS.Tables["t_rule_criteria"].Select(wherecls);
			string showrbsenderoption = "";
			for (int pCntr=0;pCntr<cnts.Length;pCntr++)
			{
				if (cnts[pCntr]["text_to_match"].ToString().EndsWith(" line"))
				{
					showrbsenderoption = cnts[pCntr]["text_to_match"].ToString().Split(",".ToCharArray())[0];
				}
			}
			return showrbsenderoption;
		}

		public void DiscardChanges()
		{
			// Undoes every table change made since the last AcceptChanges; rows added in that time
			// are removed.
			RulesDS.RejectChanges();
		}

		/// <summary>
		/// Takes a snapshot of added rows before any update. In the added pass, the link tables are
		/// updated from the full RulesDS, so all their pending changes go out, and t_rule is
		/// updated from the snapshot. The modified and deleted snapshot is taken afterwards.
		/// Concurrency exceptions are caught and ignored. AcceptChanges then marks everything
		/// unchanged before SyncManager records the modified rules.
		/// </summary>
		public void SaveChangesToDatabase()
		{
			SyncManager sm = new SyncManager();
			DbDataAdapter da = null;
			DbDataAdapter da1 = null;
			DbDataAdapter da2 = null;
			object o = null, o1 = null, o2 = null;

			if (connection==null) 
			{
				connection = DatabaseManager.Instance.CreateDbConnection();
			}

			// GetChanges returns null when nothing matches, which is why each pass is guarded.
			DataSet added = RulesDS.GetChanges(DataRowState.Added);
			// SyncManager receives the DataSet before any update runs.
			sm.AddData(RulesDS);
			if (added != null)
			{
				if (added.Tables["t_rule_criteria"]!=null)
				{
					da1 = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule_criteria", connection);
					// Each command builder generates the insert, update and delete commands for
					// its adapter and is kept so it can be disposed after the updates.
					o1= DatabaseManager.Instance.CreateCommandBuilder(da1);
					try
					{
						da1.Update(RulesDS, "t_rule_criteria");
					}
					catch (DBConcurrencyException)
					{
					}
					da1.Dispose();
					da1=null;
				}

				if (added.Tables["t_rule_action"]!=null)
				{
					da2 = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule_action", connection);
					o2= DatabaseManager.Instance.CreateCommandBuilder(da2);
					try
					{
						da2.Update(RulesDS, "t_rule_action");
					}
					catch (DBConcurrencyException)
					{
					}
					da2.Dispose();
					da2=null;
				}

				if (added.Tables["t_rule"]!=null)
				{
					da = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule", connection);
					o = DatabaseManager.Instance.CreateCommandBuilder(da);
					try
					{
						// Updating the snapshot leaves the rule rows in RulesDS marked Added,
						// which keeps them out of the modified snapshot below.
						da.Update(added, "t_rule");
					}
					catch (DBConcurrencyException)
					{
					}
					da.Dispose();
					da= null;
				}
			}


			DataSet modified = RulesDS.GetChanges(DataRowState.Modified | DataRowState.Deleted);

			if (modified != null)
			{
				if (modified.Tables["t_rule"]!=null)
				{
					da = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule", connection);
					o = DatabaseManager.Instance.CreateCommandBuilder(da);
					try
					{
						da.Update(modified, "t_rule");
					}
					catch(DBConcurrencyException)
					{
					}
					da.Dispose();
				}
				if (modified.Tables["t_rule_criteria"]!=null)
				{
					da1 = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule_criteria", connection);
					o1 = DatabaseManager.Instance.CreateCommandBuilder(da1);
					try
					{
						da1.Update(RulesDS, "t_rule_criteria");
					}
					catch (DBConcurrencyException)
					{
					}
					da1.Dispose();
				}
				if (modified.Tables["t_rule_action"]!=null)
				{
					da2 = DatabaseManager.Instance.CreateDataAdapter("select * from t_rule_action", connection);
					o2 = DatabaseManager.Instance.CreateCommandBuilder(da2);
					try
					{
						da2.Update(RulesDS, "t_rule_action");
					}
					catch (DBConcurrencyException)
					{
					}
					da2.Dispose();
				}
			}
			if (o!=null)
			{
				((IDisposable)o).Dispose();
				o=null;
			}
			if (o1!=null)
			{
				((IDisposable)o1).Dispose();
				o1=null;
			}
			if (o2!=null)
			{
				((IDisposable)o2).Dispose();
				o2=null;
			}
			
			if (da != null) da.Dispose();
			if (da1 != null) da1.Dispose();
			if (da2 != null) da2.Dispose();

			// Needed because updates run against snapshots do not accept changes on the RulesDS
			// rows themselves.
			RulesDS.AcceptChanges();
			sm.InsertModifiedRules(RulesDS, connection);
            DatabaseManager.Instance.CloseDbConnection(connection);
            connection = null;						
		}

		/// <summary>
		/// Marks the link rows and then the rule row deleted, and saves only if at least one row
		/// was found.
		/// </summary>
		public void DeleteRule(int SelectedRule)
		{
			bool deleted = false;
			string wherecls = "f_rule_id=" + SelectedRule;
			DataRow[] dr = RulesDS.Tables["t_rule_criteria"].Select(wherecls);
			if (dr.Length>0)
			{
				deleted = true;
				for (int cnt = 0; cnt<dr.Length;cnt++)
				{
					dr[cnt].Delete();
				}
			}
			dr  = RulesDS.Tables["t_rule_action"].Select(wherecls);
			if (dr.Length>0)
			{
				deleted = true;
				for (int cnt = 0; cnt<dr.Length;cnt++)
				{
					dr[cnt].Delete();
				}
			}
			wherecls = "id=" + SelectedRule;
			dr  = RulesDS.Tables["t_rule"].Select(wherecls);
			if (dr.Length>0)
			{
				deleted = true;
				for (int cnt = 0; cnt<dr.Length;cnt++)
				{
					dr[cnt].Delete();
				}
			}
			if (deleted)
			{
				SaveChangesToDatabase();
				RulesDS.AcceptChanges();
			}
		}

		/// <summary>
		/// Changes only the in-memory row; the value reaches the database on the next save.
		/// </summary>
		public void EnableRule(int SelectedRule, bool enabled)
		{
			string wherecls = "id=" + SelectedRule;
			DataRow[] drs  = RulesDS.Tables["t_rule"].Select(wherecls);
			if (drs.Length>0)
			{
				drs[0]["enabled"] = enabled;
			}
		}
		
		public string getRuleName(int SelectedRule)
		{
			string rname = "";
			string wherecls = "id = " + SelectedRule;
			DataRow[] d = RulesDS.Tables["t_rule"].Select(wherecls);
			if (d.Length>0)
				rname = d[0]["rule_name"].ToString();
			return rname;
		}
		
		/// <summary>
		/// Closes any connection still held and disposes RulesDS.
		/// </summary>
		public void Dispose()
		{
			if (connection!=null) 
				DatabaseManager.Instance.CloseDbConnection(connection);
			RulesDS.Dispose();
		}

		/// <summary>
		/// A missing value makes ExecuteScalar return null; the ToString call then throws and the
		/// exception is caught, leaving the keyword empty and the result false. The local
		/// connection shadows the field.
		/// </summary>
		private bool IsSharedUser(out string keyword)
		{
			keyword = "";
			bool sharedaccount = false;
			IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
			string qry = "select mokeyword from t_modetails where motype='SHA'";
			IDbCommand cmd = DatabaseManager.Instance.CreateCommand(qry, connection);
			try
			{
				keyword = cmd.ExecuteScalar().ToString();
			}
			catch(Exception)
			{
				// do nothing
			}

			if (keyword != null && keyword.Trim()!="" && !Convert.IsDBNull(keyword))
			{
				sharedaccount = true;
			}
			cmd.Dispose();
			cmd = null;
			DatabaseManager.Instance.CloseDbConnection(connection);
			connection = null;

			return sharedaccount;
		}
		
		/// <summary>
		/// Looks at each enabled rule and at each of its actions that is not marked run_at_server.
		/// For every such action the rule's criteria are evaluated again. Matching folder actions
		/// assign the folder one after another, so the last one wins. Opt-out and unassign errors
		/// are ignored, while add-to-group errors are shown in a message box. The document that was
		/// passed in is returned with these changes.
		/// </summary>
		public MessageMODocument ExecuteRules(MessageMODocument modoc)
		{
			string keyword = "";
			bool isshared = IsSharedUser(out keyword);

			DataRow[] drrules = RulesDS.Tables["t_rule"].Select("enabled=true");
			this.modoc = modoc;
			for (int i=0;i<drrules.Length;i++)
			{
				DataRow[] drruleaction = (DataRow[])drrules[i].GetChildRows(RulesDS.Relations["Rule_RuleAction"]);
				string glb_cond = drrules[i]["global_condition"].ToString();
				for (int j=0; j<drruleaction.Length;j++)
				{
					DataRow dr = drruleaction[j].GetParentRow(RulesDS.Relations["Action_RuleAction"]);
					// if run_at_server, then skip executing the rule at client
					if (Convert.ToBoolean(dr["run_at_server"]))
						continue;

					DataRow[] drrulecrit = (DataRow[])drrules[i].GetChildRows(RulesDS.Relations["Rule_RuleCriteria"]);

					bool matchfound = MatchCriteria(glb_cond, drrulecrit, modoc, isshared, keyword);

					if (matchfound)
					{    
						// depending on the action, perform necessary operations.
						if ((dr["action"].ToString().ToUpper().Trim()=="MOVE_TO_FOLDER"))
						{
							Folder fldr = GetFolder(drruleaction[j]["action_text"].ToString()); 
							modoc.Folder = fldr;
						}
						if ((dr["action"].ToString().ToUpper().Trim()=="OPT_OUT"))
						{
							try
							{
								// The originator is passed already quoted, with its quotes
								// doubled.
								Common.OptOutUser("'" + modoc.Originator.Text.Replace("'", "''") + "'");
							}
							catch(Exception)
							{
							}
						}
						if (dr["action"].ToString().ToUpper().Trim()=="UNASSIGN_USER")
						{
							try
							{
								UnassignUserFromGroup(modoc.Content.Text,modoc.Originator.Text);
							}
							catch(Exception)
							{
							}
						}
						if (dr["action"].ToString().ToUpper().Trim()=="ADD_TO_GROUP")
						{
							try
							{
								AddUserToGroup(modoc.Content.Text, modoc.Originator.Text);
							}
							catch(Exception exp)
							{
								System.Windows.Forms.MessageBox.Show(exp.ToString());
							}
						}
					}
				}
			}
			return modoc;
		}

		/// <summary>
		/// The group name is the second space-separated word of the message, so "X team" gives
		/// "team". A sender with no contact row uses contact id 0 in the delete.
		/// </summary>
		private void UnassignUserFromGroup(string content, string mobile)
		{
			content = content.Trim();
			string[] actioninput = content.Split(" ".ToCharArray());
			string groupname = "";
			if (actioninput.Length>=2)
			{
				groupname = actioninput[1];
			}
				
			string qry = "select id from t_contact where msisdn='" + mobile.Replace("'", "''") +  "' and deleted=0";
			object homingid = DatabaseManager.Instance.ExecuteScalar(qry);
			if (homingid==null || Convert.IsDBNull(homingid))
				homingid = 0;
			
			qry = "select group_id from t_group where groupname='" +  groupname.Replace("'", "''") + "' and deleted=0"; 
			object groupid = DatabaseManager.Instance.ExecuteScalar(qry);
			if (groupid != null && !Convert.IsDBNull(groupid))
			{
				qry = "Delete from t_groupcontacts where group_id=" + groupid + " and contact_id=" + homingid;
				DatabaseManager.Instance.ExecSQLNoRec(qry);
			}
		}

		/// <summary>
		/// The message is split on single spaces into group name, first name and last name, as in
		/// "team Ann Lee". Two spaces in a row produce an empty word that shifts the later parts. A
		/// missing contact or group is created first. The membership row is then deleted and
		/// inserted again, so repeating the message adds no duplicate.
		/// </summary>
		private void AddUserToGroup(string content, string mobile)
		{
			content = content.Trim();
			string[] actioninput = content.Split(" ".ToCharArray());
			string groupname = "";
			string firstname = "";
			string lastname = "";
			if (actioninput.Length>=1)
			{
				groupname = actioninput[0].Trim();
			}
			if (actioninput.Length>=2)
			{
				firstname = actioninput[1].Trim();
			}
			if (actioninput.Length>=3)
			{
				lastname = actioninput[2].Trim();
			}

			if (groupname=="")
				return;

			object o = DatabaseManager.Instance.ExecuteScalar("select id from t_contact where msisdn='"+ mobile.Replace("'", "''") + "' and deleted=0");
			if (o==null)
			{
				ContactRecipient dr = new ContactRecipient();
				dr.Msisdn = new Msisdn(mobile);
				if (firstname!="")
					dr.FirstName = firstname;
				if (lastname != "")
					dr.LastName = lastname;
				if (dr.Save())
					o = dr.ID;
			}

			object groupid = DatabaseManager.Instance.ExecuteScalar("select group_id from t_group where groupname ='" + groupname.Replace("'", "''") + "' and deleted=0");
			if (groupid==null)
			{
				DistributionRecipient dstr = new DistributionRecipient();
				dstr.Name = groupname;
				// New groups are created under parent group 1.
				dstr.ParentGroupId = 1;
				if (dstr.Save())
					groupid = dstr.ID;
				else
					groupid = 0;
			}
			// The casts need ExecuteScalar and the save to have produced Int32 ids.
			if ((int)o>0)
			{
				// Update the contact
				if ((int)groupid>0)
				{
					string ss = "Update t_contact set ";
					if (firstname!="")
						ss +=  " first_name='" + firstname.Replace("'", "''") + "'";
					if (firstname!="" && lastname!="")
						ss += ", ";
					if (lastname!="")
						ss +=  " last_name = '" + lastname.Replace("'", "''") + "'";
					ss +=  " where id = " + o;

					if (firstname!="" || lastname!="")
						DatabaseManager.Instance.ExecSQLNoRec(ss);
				}
			}
			else if ((int)groupid>0)
			{
				// add contact
				DatabaseManager.Instance.ExecSQLNoRec("insert into t_contact(first_name,last_name,msisdn,deleted) values('"
										+ firstname.Replace("'", "''") + "','"
										+ lastname.Replace("'", "''") + "','"
										+ mobile.Replace("'", "''") + "',0)");
				o = DatabaseManager.Instance.ExecuteScalar("select id from t_contact where msisdn='"+ mobile.Replace("'", "''") + "' and deleted=0");
			}
			if ((int)groupid>0 && (int)o>0)
			{
				// Deleting before inserting keeps at most one membership row per contact and
				// group.
				DatabaseManager.Instance.ExecSQLNoRec("Delete from t_groupcontacts where group_id=" + groupid + " and contact_id=" + o);
				DatabaseManager.Instance.ExecSQLNoRec("Insert into t_groupcontacts(group_id,contact_id) values(" + groupid + "," + o + ")");
			}
		}
		/// <summary>
		/// Reads the id in front of the separator and builds a folder only for the Inbox and Custom
		/// types, reading the columns by position (0 id, 1 type, 2 and 3 passed to the
		/// constructor). Any other type, or text without the separator, gives null.
		/// </summary>
		private Folder GetFolder(string fldrstring)
		{
			Folder fldr = null;
			if (fldrstring.IndexOf(id_separator)!=-1)
			{
				fldrstring = fldrstring.Substring(0, fldrstring.IndexOf(id_separator));
				IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
				string qry = "select * from t_folder where id=" + fldrstring;
				IDbCommand cmd = DatabaseManager.Instance.CreateCommand(qry, connection);
				cmd.CommandType= CommandType.Text;
				IDataReader reader = cmd.ExecuteReader();
				try
				{
					if (reader.Read())
					{
						switch (Convert.ToInt32(reader[1]))
						{
							case (int)Folder.FolderType.Inbox:
								fldr = new MessageMOFolder(Convert.ToInt32(reader[0]), Folder.FolderType.Inbox, Convert.ToInt32(reader[2]), reader.GetString(3));
								break;
							case (int)Folder.FolderType.Custom:
								fldr = new MessageMOFolder(Convert.ToInt32(reader[0]), Folder.FolderType.Custom, Convert.ToInt32(reader[2]), reader.GetString(3));
								break;
							default:
								break;
						}
					}
				}
				finally
				{
					reader.Close();
					reader.Dispose();
				}
				cmd.Dispose();
				DatabaseManager.Instance.CloseDbConnection(connection);
			}
			return fldr;
		}

		/// <summary>
		/// With "and", the running result starts true and is combined with each match, and the loop
		/// stops at the first false. With "or", it starts false and stops at the first true.
		/// Negation flips the running result, not only the current criterion. Example with "and": a
		/// match, then a negated match, gives true, then true, flipped to false. With no criteria
		/// the result is true for "and" and false for any other condition.
		/// </summary>
		private bool MatchCriteria(string glb_cond, DataRow[] drrulecrit, MessageMODocument modoc, bool sharedAccount, string keyword)
		{
			bool matchfound = false;
			bool fullcritmatch = true;
			
			if (glb_cond=="and")
				fullcritmatch = true;
			else
				fullcritmatch = false;
			for (int k=0;k<drrulecrit.Length;k++)
			{
				DataRow drparent= drrulecrit[k].GetParentRow(RulesDS.Relations["Criteria_RuleCriteria"]);
				string text_to_search = "";
				matchfound = false;
				string message_part= drparent["message_part"].ToString().ToUpper().Trim();
				if (message_part=="FROM")
				{
					text_to_search = modoc.Originator.Text;
					matchfound = matchBodyFromCriteria(drrulecrit[k], text_to_search, message_part);
				}

				if (message_part=="BODY")
				{
					text_to_search = modoc.Content.Text;
					// On a shared account the keyword word is removed before matching, so with
					// keyword "ABC" the body "abc hello" is matched as "hello".
					if (sharedAccount && text_to_search.ToLower().StartsWith(keyword.ToLower() + " "))
					{   // remove the initial value
						int indx = text_to_search.IndexOf(" ");
						if (indx>0)
							text_to_search = text_to_search.Substring(indx + 1);
					}

					matchfound = matchBodyFromCriteria(drrulecrit[k], text_to_search, message_part);
				}
				if (message_part=="RECEIVED")
				{
					// The time is packed as an HHmm integer, so 09:05 becomes 905.
					int currentTime = int.Parse(DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00"));
					string currentDay = DateTime.Now.DayOfWeek.ToString();
					matchfound = matchReceivedCriteria(drrulecrit[k], currentTime, currentDay);
				}
				if (glb_cond=="and")
				{
					fullcritmatch = fullcritmatch && matchfound;
					if (Convert.ToBoolean(drrulecrit[k]["negate_criteria"]))
					{
						fullcritmatch = !fullcritmatch;
					}
					if (!fullcritmatch)
						break;
				}

				if (glb_cond=="or") 
				{
					fullcritmatch = fullcritmatch || matchfound;
					if (Convert.ToBoolean(drrulecrit[k]["negate_criteria"].ToString()))
					{
						fullcritmatch = !fullcritmatch;
					}
					if (fullcritmatch)
						break;
				}
			}
			return fullcritmatch;
		}

		/// <summary>
		/// With "and", every part must match. With "or", or any other logic value, one matching
		/// part is enough. No parts means false.
		/// </summary>
		private bool matchBodyFromCriteria(DataRow drrulecrit, string text_to_search, string search_type)
		{
			string logic = drrulecrit["LOGIC"].ToString();
			string text_to_match = drrulecrit["TEXT_TO_MATCH"].ToString();
			string[] textarr = GetTextArray(text_to_match, logic, search_type);
			bool matchfound = false;
			for (int t=0;t<textarr.Length;t++)
			{
				if (!IsMatching(text_to_search, textarr[t], search_type, text_to_match))
				{
					if (logic=="and")
					{
						matchfound = false;
						break;
					}
					continue;
				}
				matchfound = true;
				if (logic=="or")
					break;
			}
			return matchfound;
		}

		/// <summary>
		/// Reads text of the form "start,end;days", such as "900,1700;monday,tuesday". The day
		/// check is a case-insensitive substring search for today's name. The result is the
		/// negation of being inside the window: Monday at 1030 is inside, so the method returns
		/// false. Text that cannot be parsed also gives false.
		/// </summary>
		private bool matchReceivedCriteria(DataRow drrulecrit, int currentTime, string currentDay)
		{
			bool matchfound = false;

			try
			{
				bool matchfoundTime = false;
				bool matchfoundDay = false;
				string logic = drrulecrit["LOGIC"].ToString();
				string text_to_match = drrulecrit["TEXT_TO_MATCH"].ToString();
				string[] textArray = text_to_match.Split(";".ToCharArray());
				string textTimeArray = textArray[0];
				string textDayArray = textArray[1];
				textArray = textTimeArray.Split(",".ToCharArray());
				int startTime = int.Parse(textArray[0]);
				int endTime = int.Parse(textArray[1]);
				if (currentTime >= startTime && currentTime <= endTime)
				{
					matchfoundTime = true;
				}
				if (textDayArray.ToLower().IndexOf(currentDay.ToLower().Trim())>-1)
				{
					matchfoundDay = true;
				}
				matchfound = matchfoundTime && matchfoundDay;
				matchfound = !matchfound;
			}
			catch (Exception)
			{
			}
			return matchfound;
		}
		
		private bool IsMatching(string text_to_search, string text_to_match, string message_part, string orig_text_to_match)
		{
			if (message_part=="BODY")
			{
				// "is equal to" criteria need a case-insensitive exact match; every other body
				// criterion, "contain" included, is checked as a case-insensitive prefix.
				if (orig_text_to_match.StartsWith("is equal to "))
				{
					if (text_to_search.ToLower() == text_to_match.ToLower())
						return true;
					else
						return false;
				}
				if (text_to_search.ToLower().StartsWith(text_to_match.ToLower()))
					return true;
				else 
					return false;
			}
			else if (message_part=="FROM")
			{
				if (orig_text_to_match.EndsWith(" line"))
				{
					// A line code containing "DED" is looked up by the part after '~' in the line
					// numbers. Other codes are looked up by the message's recipients and
					// description, and a "FREE" code with no matching row still counts as a match.
					if (text_to_match.IndexOf("DED")>-1)
					{
						string qry = "select id from t_modetails where monumber like '%" + text_to_match.Split("~".ToCharArray())[1].Replace("'", "''") + "%'";
						object o = DatabaseManager.Instance.ExecuteScalar(qry);
						if (o != null && (int)o>0)
							return true;
						else
							return false;
					}
					else
					{
						object o = DatabaseManager.Instance.ExecuteScalar("select id from t_modetails where monumber like '%" + modoc.RecipientsDisplayText.Replace("'", "''") + "%' and etxtdescription like '%" + text_to_match.Replace("'", "''") + "%'");
						if (text_to_match.IndexOf("FREE")!=-1 && o == null)
							return true;
						else if (o != null && (int)o>0)
							return true;
						else
							return false;
					}
				}
				else
				{
					// Any other sender criterion compares the trimmed originator with the trimmed
					// value exactly.
					return (text_to_search.Trim()==text_to_match.Trim());
				}
			}
			return false;
		}
		
		/// <summary>
		/// Example: "contain '447' or '448'" with logic "or" gives the parts "447" and "448".
		/// Sender criteria that are not line criteria are assumed to start with "contain ", whose
		/// length is removed unchecked. Any other match type returns null.
		/// </summary>
		private string[] GetTextArray(string text_to_match, string match_logic, string match_type)
		{
			string[] arr = null;
			if (match_type == "FROM")
			{
				if (text_to_match.EndsWith(" line"))
				{
					string[] arr1 = text_to_match.Split(",".ToCharArray());
					arr = new string[1];
					arr[0] = arr1[0];
				}
				else
				{
					text_to_match = text_to_match.Remove(0, "contain ".Length);
					arr = GetCritTextArray(match_logic, text_to_match);			
				}
			}
			else if (match_type == "BODY")
			{
				if (text_to_match.StartsWith("is equal to "))
				{
					text_to_match = text_to_match.Remove(0, "is equal to ".Length);
					if (text_to_match.StartsWith("'"))
						text_to_match = text_to_match.Remove(0, 1);
					if (text_to_match.EndsWith("'"))
						text_to_match = text_to_match.Remove(text_to_match.Length - 1, 1);
					arr = new string[1];
					arr[0] = text_to_match;
				}
				else
				{
					if (text_to_match.StartsWith("contain "))
					{
						text_to_match = text_to_match.Remove(0, "contain ".Length);
					}
					else if (text_to_match.StartsWith("starts with "))
					{
						text_to_match = text_to_match.Remove(0, "starts with ".Length);
					}
					arr = GetCritTextArray(match_logic, text_to_match);
				}
			}
			return arr;
		}

		/// <summary>
		/// The logic word is put into the pattern as it is, so it should hold no regex
		/// metacharacters. "'a' and 'b'" splits into "'a" and "b'", which the trimming below turns
		/// into "a" and "b".
		/// </summary>
		private string[] GetCritTextArray(string match_logic, string text_to_match)
		{
			Regex re =new Regex("' " + match_logic + " '");
			string[] arr = re.Split(text_to_match);
			for (int cnt=0;cnt<arr.Length;cnt++)
			{
				if (arr[cnt].StartsWith("'"))
					arr[cnt] = arr[cnt].Remove(0, 1);
				if (arr[cnt].EndsWith("'"))
					arr[cnt] = arr[cnt].Remove(arr[cnt].Length - 1, 1);
			}
			return arr;
		}

		/// <summary>
		/// With App.nw only the current user's rules are listed; if the conversion returns null, an
		/// empty copy of t_rule's columns is used so the loop has no rows to read.
		/// </summary>
		public DataTable PrepareRuleDisplayTable()
		{	
			DataTable dtable = new DataTable();
			dtable.Columns.Add("rule_name", Type.GetType("System.String"));
			dtable.Columns.Add("id", Type.GetType("System.Int32"));
			DataTable dt =  RulesDS.Tables["t_rule"] ;
			if (App.nw)
			{
			    DataRow[] drs = dt.Select("f_user_id =" + App.Instance.User.UserId);
                dt = Helper.ConvertDRCToDT(drs);
				if(dt == null)
				{
					dt = RulesDS.Tables["t_rule"].Clone();
				}
			}
			for(int i=0;i<dt.Rows.Count;i++)
			{
				string rulename = dt.Rows[i]["rule_name"].ToString() + "(" + dt.Rows[i]["uploaded_to_server"].ToString() + ")";
				dtable.Rows.Add(new object[] {rulename, (int)dt.Rows[i]["id"]});
			}
			return dtable;
		}
		
		/// <summary>
		/// The copy is written straight to the database and not to RulesDS, so the rule appears in
		/// the DataSet only after a reload, and getNewRuleRow finds it only then. The id is read
		/// back through the new GUID. If an exception occurs after the rule row was inserted, all
		/// rows for that id are deleted and false is returned.
		/// </summary>
		public bool CopySelectedRule(int ruleid, out int newruleid)
		{
			bool done = true;
			newruleid = 0;
			DataRow dr = null;
			DataRow[] drrul = RulesDS.Tables["t_rule"].Select("id = " + ruleid);
			if(drrul.Length == 0)
				return false;
			
			dr = drrul[0];
			
			string newrulename="";
			string origrulename = dr["rule_name"].ToString();
			// Rows are ordered by id descending, so ExecuteScalar returns the name of the most
			// recent copy.
			string qry="select rule_name from t_Rule where rule_name like 'Copy of " +  origrulename.Replace("'", "''") +
				"' or rule_name like 'Copy(%) of " +  origrulename.Replace("'", "''") + "' order by id desc";

			object o = DatabaseManager.Instance.ExecuteScalar(qry);
			o = o==null?"":o;
			newrulename = GetNewRuleName(o.ToString(), origrulename);
			
			string guid = Guid.NewGuid().ToString();
			
			int ret = 0;
			try
			{
				newruleid = this.GetMaxRuleId();
				qry="insert into t_rule(id,rule_name, global_condition,enabled,unique_id) values(" + 
					newruleid + ",'" + newrulename.Replace("'", "''") + "','" + dr["global_condition"].ToString() + "'," +
					DatabaseManager.Instance.GetTrueFalseValue(true) + ",'" + guid + "')";
				ret = DatabaseManager.Instance.ExecSQLNoRec(qry);
				if(ret == 0)
				{
					return false;
				}
				qry = "Select id from t_rule where unique_id = '" + guid + "'";
				newruleid = int.Parse(DatabaseManager.Instance.ExecuteScalar(qry).ToString());
				DataRow[] drcrits = dr.GetChildRows(RulesDS.Relations["Rule_RuleCriteria"]);
				for (int c=0;c<drcrits.Length;c++)
				{
					qry="insert into t_rule_criteria(f_rule_id, f_criteria_id, text_to_match, logic, negate_criteria) values(" +
						newruleid + "," + drcrits[c]["f_criteria_id"].ToString() + ",'" + drcrits[c]["text_to_match"].ToString().Replace("'", "''") +
						"','" + drcrits[c]["logic"].ToString() + "'," + 
						DatabaseManager.Instance.GetTrueFalseValue(bool.Parse(drcrits[c]["negate_criteria"].ToString())) + ")";
					DatabaseManager.Instance.ExecSQLNoRec(qry);
				}
				DataRow[] acts = dr.GetChildRows(RulesDS.Relations["Rule_RuleAction"]);
				for (int c=0;c<acts.Length;c++)
				{
					qry="insert into t_rule_action(f_rule_id,f_action_id,action_text) values(" +
						newruleid + "," + acts[c]["f_action_id"].ToString() + ",'" + acts[c]["action_text"].ToString().Replace("'", "''") + "')";
					DatabaseManager.Instance.ExecSQLNoRec(qry);
				}
			}
			catch(Exception)
			{
				if(ret > 0)
				{
					qry = "Delete from t_rule_criteria where f_rule_id=" + newruleid;
					DatabaseManager.Instance.ExecSQLNoRec(qry);
					qry = "Delete from t_rule_action where f_rule_id=" + newruleid;
					DatabaseManager.Instance.ExecSQLNoRec(qry);
					qry = "Delete from t_rule where id=" + newruleid;
					DatabaseManager.Instance.ExecSQLNoRec(qry);
				}
				done = false;
			}
			return done;
		}
		
		/// <summary>
		/// No earlier copy gives "Copy of X"; "Copy of X" gives "Copy(1) of X"; "Copy(3) of X"
		/// gives "Copy(4) of X". Any other text starts again with "Copy of X".
		/// </summary>
		private string GetNewRuleName(string rulname, string orig_rulename)
		{
			string newrulename = "";
			if (rulname == "")
			{
				newrulename = "Copy of " + orig_rulename;
			}
			else if (rulname == "Copy of " + orig_rulename)
			{
				newrulename = "Copy(1) of " + orig_rulename;
			}
			else
			{
				Regex exp =new Regex(@"^Copy\((\d+)\)");
				MatchCollection matches = exp.Matches(rulname);
				if (matches.Count == 1)
				{
					int cnt = int.Parse(matches[0].Groups[1].Value);
					cnt += 1;
					newrulename = "Copy(" + cnt + ") of " + orig_rulename;
				}
				else
				{
					newrulename = "Copy of " + orig_rulename;
				}
			}
			return newrulename;
		}

		/// <summary>
		/// The cast requires the provider to return the maximum as an Int32.
		/// </summary>
		private int GetMaxRuleId()
		{
			string qry="select max(id) from t_rule";
			object o = DatabaseManager.Instance.ExecuteScalar(qry);
			if (o==null)
				return 1;
			else
				return (int)o + 1;
		}

		public DataRow getNewRuleRow(int newruleid)
		{
			DataRow[] drs = RulesDS.Tables["t_rule"].Select("id = " + newruleid);
			if (drs.Length>0)
				return drs[0];
			return null;
		}
		

		/// <summary>
		/// Writes a single messagemt element with its attributes and a content child. deliverAfter
		/// is always written empty, and null sender option, originator or SMS class become empty
		/// attributes.
		/// </summary>
		public string ConvertMTDocToString(MessageMTDocument mtdoc)
		{
			XmlDocument xmldoc = new XmlDocument();
			XmlElement messagetag = xmldoc.CreateElement("messagemt");
			XmlAttribute senderoption = xmldoc.CreateAttribute("senderoption");
			if (mtdoc.SenderOption == null)
				senderoption.Value = "";
			else
				senderoption.Value = mtdoc.SenderOption;
			messagetag.Attributes.Append(senderoption);
			XmlAttribute sender = xmldoc.CreateAttribute("sender");
			if (mtdoc.Originator == null)
				sender.Value = "";
			else
				sender.Value = mtdoc.Originator.Text;
			messagetag.Attributes.Append(sender);
			XmlAttribute deliveraft = xmldoc.CreateAttribute("deliverAfter");
			deliveraft.Value = "";
			messagetag.Attributes.Append(deliveraft);
			XmlAttribute smsclass = xmldoc.CreateAttribute("smsclass");
			if (mtdoc.SmsClass == null)
				smsclass.Value = "";
			else
				smsclass.Value = mtdoc.SmsClass.Value.ToString();
			messagetag.Attributes.Append(smsclass);
			XmlAttribute sendmail = xmldoc.CreateAttribute("sendmail");
			sendmail.Value = mtdoc.SendEmail.ToString();
			messagetag.Attributes.Append(sendmail);
			XmlAttribute validFor = xmldoc.CreateAttribute("validFor");
			validFor.Value = mtdoc.ValidityPeriod.ToString();
			messagetag.Attributes.Append(validFor);
			XmlElement content = xmldoc.CreateElement("content");
			content.InnerText = mtdoc.Content.Text;
			messagetag.AppendChild(content);
			xmldoc.AppendChild(messagetag);
			return xmldoc.OuterXml;
		}

		/// <summary>
		/// Reverses the XML layout built by ConvertMTDocToString. The sendmail, smsclass and
		/// validFor attributes must hold numbers, or byte.Parse and int.Parse throw
		/// FormatException. Setting XmlResolver to null keeps external entities from being
		/// resolved.
		/// </summary>
		public MessageMTDocument PopulateMessageDoc(string msg)
		{
			XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(msg);
			MessageMTDocument mtdoc = new MessageMTDocument();
			mtdoc.Content = new Content(doc.GetElementsByTagName("content")[0].InnerText);
			mtdoc.SenderOption = doc.DocumentElement.GetAttribute("senderoption").ToString();
			mtdoc.Originator = new Originator(doc.DocumentElement.GetAttribute("sender"));
			string df = doc.DocumentElement.GetAttribute("deliverAfter");
			if (df != "")
			{
				mtdoc.DeliverAfter  = new DeliverAfterSmsDateTime(DateTime.Parse(df));
			}
			
			mtdoc.SendEmail = byte.Parse(doc.DocumentElement.GetAttribute("sendmail").ToString());
			mtdoc.SmsClass = new SmsClass(byte.Parse(doc.DocumentElement.GetAttribute("smsclass").ToString()));
			mtdoc.ValidityPeriod = int.Parse(doc.DocumentElement.GetAttribute("validFor").ToString());
		
			return mtdoc;
		}
		
		/// <summary>
		/// The non-greedy match with Singleline finds each messagemt block on its own, even when it
		/// spans several lines.
		/// </summary>
		public System.Text.RegularExpressions.MatchCollection GetMessageXml(string action_text)
		{
			Regex re = new Regex(@"(<messagemt.*?</messagemt>)", RegexOptions.Singleline);
			return re.Matches(action_text);
		}

	}
}
