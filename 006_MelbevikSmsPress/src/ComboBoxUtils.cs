/*
 * Helpers for filling and querying WinForms combo boxes. Populate turns a NameValueCollection into
 * ComboBoxObject items that show the value and carry the key as data. The select and read methods
 * then match on that data text, and they cast every item to ComboBoxObject. ComboBoxHelper instead
 * searches combo boxes whose items are DataRowView rows, comparing a named column's value.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Data;

namespace Melbevik.SmsPress
{
	public class ComboBoxUtils
	{
		public static ComboBoxUtils Instance = new ComboBoxUtils(); //Create the Instance


		public ComboBoxUtils()
		{
		}

		public void Populate(ComboBox comboBox, NameValueCollection col)
		{
			comboBox.SuspendLayout() ;
			comboBox.Items.Clear() ;
			for (int i = 0 ; i < col.Count; i++) 
			{
				string display = col[i] ;
				// The key becomes the data text and the value becomes the display text. For
				// example, key "1" with value "Red" shows Red and is selected by "1".
				string value = col.GetKey(i) ;
				comboBox.Items.Add(new ComboBoxObject(display,value));
			}
			comboBox.ResumeLayout();
		}

		public void SelectObjectNone(ComboBox comboBox) 
		{
			this.SelectObjectByDataText(comboBox, null) ;
		}


		public void SelectObjectByDataText(ComboBox comboBox, string dataText) 
		{
			comboBox.SuspendLayout() ; 
			bool selected = false ;
			if (dataText != null) 
			{
				int i = 0 ;
				// The linear scan stops at the first item whose data text equals dataText. If
				// nothing matches, or dataText is null, the selection is cleared to -1.
				while(i < comboBox.Items.Count && !selected)
				{
					ComboBoxObject obj = (ComboBoxObject)comboBox.Items[i] ;
					if (obj.DataText == dataText)
					{
						comboBox.SelectedIndex = i ;
						selected = true ;
					}
					else
					{
						i++ ;
					}
				}
			}
			if (!selected) 
			{
				comboBox.SelectedIndex = -1 ;
			}
			comboBox.ResumeLayout();
		}


		public string GetSelectedObjectDataText(ComboBox comboBox) 
		{		
			// Returns null when no item is selected.
			if (comboBox.SelectedIndex != -1) 
			{
				ComboBoxObject comboBoxObj = (ComboBoxObject)comboBox.SelectedItem ;
				return comboBoxObj.DataText ;
			}
			else
				return null;
		}




	}

	public class ComboBoxObject
	{
		private string displayText ;
		private string data ;

		public ComboBoxObject(string displayText , string dataText )
		{
			this.displayText = displayText ;
			this.data = dataText ;
		}

		public string DisplayText
		{
			get { return displayText; }
			set { displayText = value; }
		}

		public string DataText
		{
			get { return data; }
			set { data = value; }
		}

        /// <summary>
        /// The combo box shows each item's ToString, so the display text is what the user sees.
        /// </summary>
        public override string ToString()
        {
            return displayText;
        }
	}

    public class ComboBoxHelper
    {
        public ComboBoxHelper()
        { ; }

        // caller need to try-catch
        public static int FindIndexForDataRowViewItem(System.Windows.Forms.ComboBox Cmb,
                                                    string ColumnName,
                                                    string CheckValue)
        {

            // Returns the index of the first item whose column value, converted to a string,
            // equals CheckValue, or -1 if none does. ColumnName is trimmed first, and every item
            // must be a DataRowView.
            int iReturn = -1;

            ColumnName = ColumnName.Trim();

            try
            {
                for (int i = 0; i < Cmb.Items.Count; i++)
                {
                    DataRowView DRV = (DataRowView)Cmb.Items[i];
                    // A DBNull column converts to an empty string, so it matches an empty
                    // CheckValue.
                    object objType = DRV[ColumnName];
                    string strType = objType.ToString();

                    if (strType == CheckValue)
                    {
                        return i;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return iReturn;
        }
    }
}
