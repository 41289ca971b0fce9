/*
 * Holds one rule action row and inserts it into t_rule_action. ID is not written by the insert;
 * only the rule id, action id and text are.
 */
using System;

namespace Melbevik.SmsPress
{
    public class clsRuleAction
    {
        #region Private Member Variables

        private int m_id;
        private int m_rule_id;
        private int m_action_id;
        private string m_action_text;

        #endregion


        #region Public Methods

        public void AddNewAction()
        {
            string strSQL = "Insert into t_rule_action(f_rule_id,f_action_id,action_text) values (";
            // The ids are written as plain numbers and the text is single-quoted with embedded
            // quotes doubled. For example, RuleID 4, ActionID 1 and text O'Neil give values
            // (4,1,'O''Neil').
            strSQL = strSQL + this.RuleID.ToString() + "," + this.ActionID.ToString() + ",'" + this.ActionText.Replace("'", "''") + "')";
            DatabaseManager.Instance.ExecSQLNoRec(strSQL);
        }

        #endregion


        #region Public Properties

        public int ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public int RuleID
        {
            get
            {
                return m_rule_id;
            }
            set
            {
                m_rule_id = value;
            }
        }

        public int ActionID
        {
            get
            {
                return m_action_id;
            }
            set
            {
                m_action_id = value;
            }
        }

        public string ActionText
        {
            get
            {
                return m_action_text;
            }
            set
            {

                m_action_text = value;
            }
        }

        #endregion


    }
}
