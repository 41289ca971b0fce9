/*
 * Holds one message rule with its criteria and action lists and saves it as new rows. SaveRule
 * takes the next id as the current maximum plus one and inserts the rule through a SQL string
 * built by hand. It then stamps that id onto each clsRuleCriteria and clsRuleAction in list order
 * and has each one add itself.
 */
using System;
using System.Collections;

namespace Melbevik.SmsPress
{
	public class clsRule
	{


		private int m_id;
		private string m_rulename;
		private string m_global_cond;
		private bool m_enabled;
		private string m_uploaded_to_server;
		private string m_uniqueid;
		private DateTime m_date_created;

		public ArrayList RuleCriteria;
		public ArrayList RuleActions;

		public clsRule()
		{
			RuleCriteria = new ArrayList();
			RuleActions = new ArrayList();
		}

		public int ID
		{

			get { return m_id;}
			set {m_id = value;}
			
		}

		public string RuleName
		{

			get { return m_rulename;}
			set {m_rulename = value;}
			
		}

		public string GlobalCondition
		{
			get { return m_global_cond; }
			set { m_global_cond = value; }
		}

		public bool Enabled
		{

			get { return m_enabled;}
			set {m_enabled = value;} 
		}

		public string UploadedToServer
		{
			get { return m_uploaded_to_server;}
			set {m_uploaded_to_server = value;}
		}

		public string UniqueId
		{
			get { return m_uniqueid;}
			set {m_uniqueid = value;}
		}

		public DateTime DateCreated 
		{
			get { return m_date_created; }
			set {m_date_created = value;}
		}


		public void SaveRule()
		{
			

			string strSQL = "select max(id) from t_rule";


			// A null maximum gives id 1; otherwise the id is max + 1, so a maximum of 7 gives 8.
			object objMax = (object)  DatabaseManager.Instance.ExecuteScalar(strSQL);

			if(objMax == null)
				objMax = 1;
			else
				objMax = ((int)objMax) + 1;

			// Single quotes are doubled so that text such as "it's" stays one literal, and null
			// optional strings are stored as empty text. The date uses the 's' pattern, with a T
			// between date and time, when App.nw is set, and otherwise an invariant pattern with a
			// space.
			strSQL = "Insert into t_rule(id, rule_name, global_condition, enabled, uploaded_to_server, unique_id, date_created) values (" + 
				objMax + ",'" + RuleName.Replace("'", "''") + "','" + (GlobalCondition ?? "").Replace("'", "''") + 
				"'," + DatabaseManager.Instance.GetTrueFalseValue(Enabled) + ",'" + (UploadedToServer ?? "").Replace("'", "''") + "','" +
				 (UniqueId ?? "").Replace("'", "''") + "','" + (App.nw ? DateCreated.ToString("s") : DateCreated.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)) + "')" ;

			int iResult = 0;
			
				try
				{
					iResult = DatabaseManager.Instance.ExecSQLNoRec(strSQL);
				}
				catch (Exception exc)
				{
					App.Instance.UserInfo(null,exc.ToString());
					// The error is shown and then rethrown, so the criteria and actions are not
					// saved.
					throw exc;
				}

			

			// Zero affected rows leaves ID unchanged and skips the criteria and actions.
			if(iResult == 0)  //Error occured, nothing was created
				return;

			ID = ((int) objMax);

			//Do all the Criteria
			for (int i=0; i < RuleCriteria.Count;i++)
			{
				clsRuleCriteria objCrit = (clsRuleCriteria) RuleCriteria[i];
				objCrit.RuleID = ID;
				objCrit.AddNewCriteria();
			}

			//Do all the Actions
			for (int j=0; j < RuleActions.Count; j++)
			{
				clsRuleAction objActn = (clsRuleAction) RuleActions[j];
				objActn.RuleID = ID;
				objActn.AddNewAction();
			}




		}
	}
}
