/*
 * Holds one rule criterion row and inserts it into t_rule_criteria. ID is not part of the insert.
 */
using System;

namespace Melbevik.SmsPress
{
    public class clsRuleCriteria
    {
        #region Private Member Variables


        private int m_id;
        private int m_rule_id;
        private int m_criteria_id;
        private string m_text_to_match;
        private string m_logic;
        private bool m_negate_criteria;
        #endregion



        #region Public  PropertiesMember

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

        public int CriteriaID
        {
            get
            {
                return m_criteria_id;
            }
            set
            {
                m_criteria_id = value;
            }
        }

        public string TextToMatch
        {
            get
            {
                return m_text_to_match;
            }
            set
            {

                m_text_to_match = value;
            }
        }

        public string Logic
        {
            get
            {
                return m_logic;
            }
            set
            {

                m_logic = value;
            }
        }

        public bool NegateCriteria
        {
            get
            {
                return m_negate_criteria;
            }
            set
            {

                m_negate_criteria = value;
            }
        }

        #endregion

        #region Public Methods


        public void AddNewCriteria()
        {
            string strSQL = "Insert into t_rule_criteria(f_rule_id,f_criteria_id,text_to_match,logic,negate_criteria) values (";
            // Text values are single-quoted with embedded quotes doubled. A null Logic is written
            // as an empty string, while TextToMatch is used as it stands. The negate flag goes
            // through GetTrueFalseValue to produce the database's boolean literal. For example,
            // RuleID 3, CriteriaID 2, TextToMatch it's and a null Logic give values
            // (3,2,'it''s','', followed by that literal and a closing parenthesis.
            strSQL = strSQL + this.RuleID.ToString() + "," + this.CriteriaID.ToString() + ",'" + this.TextToMatch.Replace("'", "''") + "','" + (this.Logic ?? "").Replace("'", "''") + "'," + DatabaseManager.Instance.GetTrueFalseValue(this.NegateCriteria) + ")";
            DatabaseManager.Instance.ExecSQLNoRec(strSQL);
        }
        #endregion
    }
}
