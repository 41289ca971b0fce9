/*
 * Keeps the merge field definitions read from t_contact_merge_field, split into a fixed list and a
 * custom list, and uses them to turn message text between a storage form, a display form shown
 * bold and blue in a RichTextBox, and each recipient's actual values. Initialize has to run before
 * any other member, because both lists are null until then. It loads the rows and then sizes each
 * field from the column metadata of t_contact. Every conversion walks the fixed list first and the
 * custom list second. The editor helpers insert and delete a display token as one protected,
 * styled run, and GetMergeFieldWidth estimates how long a message gets once its tokens are
 * expanded.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Text.RegularExpressions;


namespace Melbevik.SmsPress
{
    /// <summary>
    /// Sealed, with a private constructor, so Instance is the only object and every caller shares
    /// its two lists.
    /// </summary>
    public sealed class MergeFieldManager
    {
        /// <summary>
        /// The delete logic compares single characters taken with Substring(pos, 1) against these
        /// delimiters, so each has to stay exactly one character long to be recognized.
        /// </summary>
        public static readonly string MergeFieldDisplayLeftDelimiter = "{";
        public static readonly string MergeFieldDisplayRightDelimiter = "}";        
        public static readonly int MergeFieldValueMaxLength = 15;
        /// <summary>
        /// Builds the regular expression \{MF(\d)+?\}, where the backslashes make the braces
        /// literal; it matches a token such as {MF12}: a left brace, MF, one or more digits and a
        /// right brace.
        /// </summary>
        public static readonly string MergeFieldDisplayMatchPattern = "\\" +
                                        MergeFieldDisplayLeftDelimiter +
                                        "MF(\\d)+?\\" +
                                        MergeFieldDisplayRightDelimiter;
        /// <summary>
        /// Created as soon as the class is first used, but the field lists stay null until
        /// Initialize runs, so the counts, getters and conversions throw a NullReferenceException
        /// if called earlier.
        /// </summary>
        public static MergeFieldManager Instance = new MergeFieldManager();
        
        /// <summary>
        /// Rows whose IsCustom is false, in ascending id order; LoadMergeFields relies on that
        /// order to pair each entry with a t_contact column by position.
        /// </summary>
        private ArrayList fixedFields;
        /// <summary>
        /// Rows whose IsCustom is true, in ascending id order; each gets its length from a
        /// t_contact column named custom_field_ followed by its id.
        /// </summary>
        private ArrayList customFields;
        
        private MergeFieldManager()
        {
            // nothing to do
        }
        
        public int FixedFieldCount 
        {
            get 
            { 
                return fixedFields.Count; 
            }
        }
        
        public int CustomFieldCount 
        {
            get 
            { 
                return customFields.Count; 
            }
        }
        
        /// <summary>
        /// Replaces both lists with new ones before loading, so calling it again rebuilds the
        /// definitions from the database, and MergeField objects handed out earlier are no longer
        /// the ones the manager updates.
        /// </summary>
        public void Initialize()
        {
            fixedFields = new ArrayList();
            customFields = new ArrayList();
            
            LoadMergeFields();
            
        }
        
        // merge field index is 0-based
        public MergeField GetFixedField(int index)
        {
            // Any index outside 0 to Count - 1, including any index on an empty list, returns null
            // instead of throwing; LoadMergeFields uses that null to detect a column position with
            // no fixed field.
            if (fixedFields.Count > 0 && index >= 0 && index < fixedFields.Count)
                return (MergeField) fixedFields[index];
            else
                return null;        
        }
        
        // merge field index is 0-based
        public MergeField GetCustomField(int index)
        {
            // Same bounds rule as GetFixedField, applied to the custom list; SetCustomFieldName
            // does nothing when this returns null.
            if (customFields.Count > 0 && index >= 0 && index < customFields.Count)
                return (MergeField) customFields[index];
            else
                return null;        
        }
        
        /// <summary>
        /// Renames a custom field both in t_contact_merge_field and in memory; an out-of-range
        /// index or an unchanged name leaves both untouched, and no database call is made.
        /// </summary>
        public void SetCustomFieldName(int index, string name)
        {
            MergeField mergeField = GetCustomField(index);
            if (mergeField != null)
            {
                if (mergeField.Name != name)
                {
                    string sql = "";
                    IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
                    IDbCommand command = DatabaseManager.Instance.CreateCommand();
                    command.Connection = connection;
                    sql += "update t_contact_merge_field set ";
                    sql += "name = @Name ";                    
                    sql += "where id = @ID";                    
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;                    
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@Name",DbType.String,15));
                    ((IDataParameter)command.Parameters["@Name"]).Value = name;
                    command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter("@ID",DbType.Int32));
                    ((IDataParameter)command.Parameters["@ID"]).Value = mergeField.ID;
                    command.ExecuteNonQuery();
                    DatabaseManager.Instance.CloseDbConnection(connection);
                    // The cached name changes only after ExecuteNonQuery returns, so an update
                    // that throws leaves the in-memory name matching the stored one.
                    mergeField.Name = name;
                }
            }
        } 
        
        // load the fields contained in t_contact_merge_field table 
        // and determine their lengths from t_contact table meta data
        private void LoadMergeFields()
        {
            fixedFields.Clear();
            customFields.Clear();
            
            // load fields from table
            IDbConnection connection = DatabaseManager.Instance.CreateDbConnection();
            // Ordering by id keeps both lists in id order, which the positional length matching
            // below depends on.
            string sql = "select * from t_contact_merge_field order by id asc";        
            IDbCommand command = DatabaseManager.Instance.CreateCommand(sql, connection);        
            command.CommandType = CommandType.Text;        
            IDataReader reader = command.ExecuteReader();            
            try 
            {
                MergeField field;
                while (reader.Read()) 
                {
                    field = new MergeField(reader);
                    // IsCustom, read from the row by the MergeField constructor, decides which of
                    // the two lists a field joins.
                    if (field.IsCustom)
                        customFields.Add(field);
                    else
                        fixedFields.Add(field);
                }
            } 
            finally 
            {
                // In the finally block the reader is closed even when a MergeField constructor
                // throws partway through the rows; the exception still propagates out of
                // Initialize.
                reader.Close();
                reader.Dispose();
            }
            DatabaseManager.Instance.CloseDbConnection(connection);
            
            
            // set up lengths from table meta data
            connection = DatabaseManager.Instance.CreateDbConnection();
            sql = "select * from t_contact";        
            command = DatabaseManager.Instance.CreateCommand(sql, connection);        
            command.CommandType = CommandType.Text;        
            // Only the schema is used: KeyInfo asks the provider for column metadata,
            // GetSchemaTable returns one row per t_contact column with its name, ordinal and size,
            // and the reader is closed before any data row is read.
            reader = command.ExecuteReader(CommandBehavior.KeyInfo);
            DataTable schema = reader.GetSchemaTable();            
            reader.Close();
            reader.Dispose();
            DatabaseManager.Instance.CloseDbConnection(connection);
        
            // Each column sizes at most one field: a column at ordinal n above 0 sizes the fixed
            // field at index n - 1, so the fixed fields must follow the t_contact column order
            // after the id column; for example ordinal 3 sets the FieldLength of GetFixedField(2).
            foreach (DataRow row in schema.Rows)
            {
                string columnName = row["ColumnName"].ToString();
                
                bool bFixedField = false;
                // The column at ordinal 0 is taken to be the id column and is never matched to a
                // fixed field, though it still goes through the custom name check below.
                if (int.Parse(row["ColumnOrdinal"].ToString()) > 0) // not id column
                {
                    // since ColumnOrdinal is the ordinal of the column and is zero-based...
                    MergeField field = GetFixedField(int.Parse(row["ColumnOrdinal"].ToString())-1);
                    // Once the ordinal passes the end of the fixed list, GetFixedField returns
                    // null and the column falls through to the custom name matching.
                    if (field != null)
                    {
                        field.FieldLength = int.Parse(row["ColumnSize"].ToString());
                        bFixedField = true;
                    }
                }
                
                if (!bFixedField)
                {
                    // Matches a column named custom_field_ plus an id, compared
                    // case-insensitively: Custom_Field_4 lowercases to pass the prefix test,
                    // splits on '_' into Custom, Field and 4, and sets FieldLength on the custom
                    // field with ID 4.
                    foreach (MergeField field in customFields)
                    {
                        // The prefix and part-count tests don't depend on field, so a column that
                        // fails them breaks out on the first iteration; they filter the column,
                        // not the field.
                        if (!columnName.ToLower().StartsWith("custom_field"))
                            break;

                        string[] name = columnName.Split('_');
                        if (name.Length != 3)
                            break;
                        
                        // A third part that is not a number makes int.Parse throw, which ends the
                        // whole load with that exception.
                        if (field.ID == int.Parse(name[2].ToString()))
                        {
                            field.FieldLength = int.Parse(row["ColumnSize"].ToString());
                            break;
                        }
                    }
                }
            }
        }
        
        // utility methods
        public void AddMergeFieldsToComboBox(ComboBox comboBox)
        {
            // BeginUpdate and EndUpdate hold off repainting while items are added, fixed fields
            // first and then custom ones; the first item is selected only when there is at least
            // one.
            comboBox.BeginUpdate();
            foreach (MergeField field in fixedFields)
                field.AddToComboBox(comboBox);
            foreach (MergeField field in customFields)
                field.AddToComboBox(comboBox);
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
            comboBox.EndUpdate();
        }
        
        /// <summary>
        /// Inserts a field's display text at the caret, replacing any current selection, then
        /// styles it and protects it so the user cannot edit inside it.
        /// </summary>
        public void InsertMergeFieldIntoRichTextBox(RichTextBox textBox, MergeField mergeField)
        {
            textBox.SuspendLayout();
            textBox.Select();
            
            int currentPosition = textBox.SelectionStart;
            string mergeFieldDisplayText = mergeField.DisplayRepresentation;
            int mergeFieldDisplayTextLength = mergeFieldDisplayText.Length;
            
            int currentPositionAfterInsert = currentPosition;
            
          
            // The length check counts the display text, not the value it will later become: with
            // SmsMaxLength 160 and 150 trimmed characters already typed, a 12-character token
            // gives 162, so the warning shows and nothing is inserted.
            if(App.Pref.Allow_Message_Greater_160_Charecter==false)
            {
                if (textBox.Text.Trim().Length + mergeFieldDisplayTextLength > App.Instance.SmsMaxLength)
                {
                    App.Instance.UserWarning(null," character count cannot exceed " + App.Instance.SmsMaxLength.ToString());
                    // ResumeLayout has to balance the SuspendLayout above on this early return as
                    // well.
                    textBox.ResumeLayout();
                    return;
                }
            }

            // Assigning SelectedText leaves the caret after the new text, so the span is selected
            // again from its start to apply the styling.
            textBox.SelectedText = mergeFieldDisplayText;
            textBox.SelectionStart = currentPositionAfterInsert;
            textBox.SelectionLength = mergeFieldDisplayTextLength;
        
            Font f = textBox.SelectionFont;
            FontStyle mergeFontStyle = GetMergeFieldDisplayFontStyle();               
            // Keeps the family and size of the inserted text and changes only the style.
            textBox.SelectionFont = new Font(f.FontFamily, f.Size, mergeFontStyle);            
            textBox.SelectionColor = GetMergeFieldDisplayFontColor();            
            // Protection makes the token act as one unit; DeleteMergeFieldFromRichTextBox clears
            // it before removing the whole token.
            textBox.SelectionProtected = true;            
            textBox.SelectionStart = currentPosition + mergeFieldDisplayTextLength;
            // Collapsing the selection just past the token leaves the caret outside the protected
            // run, ready for further typing.
            textBox.SelectionLength = 0;
            textBox.ResumeLayout();
        }
        
        
        
        
        /// <summary>
        /// Removes the whole merge token next to or under the caret in one step; the caret counts
        /// as at a token's left edge when it sits on a left delimiter or at position 0, and at its
        /// right edge when it follows a right delimiter or is at the end of the text.
        /// </summary>
        public void DeleteMergeFieldFromRichTextBox(RichTextBox textBox)
        {
            // needed to prevent after-deletion exception
            try 
            {         

                textBox.SuspendLayout();
                // Collapsing the selection first means every check below works from the caret
                // position alone.
                textBox.SelectionLength = 0;
                int refPosition = textBox.SelectionStart;
                string totalText = textBox.Text;
                bool isAtLeftPos = false;
                bool isAtRightPos = false;
                if (refPosition < totalText.Length)
                {
                    if ((totalText.Substring(refPosition,1) == MergeFieldDisplayLeftDelimiter)
                        || (refPosition==0))
                    {
                        isAtLeftPos = true;
                    }
                }
                if (!isAtLeftPos && refPosition > 0)
                {
                    if ((totalText.Substring(refPosition-1,1) == MergeFieldDisplayRightDelimiter)
                        || (refPosition == totalText.Length))
                    {
                        isAtRightPos = true;
                    }
                }
                // Worked example with the text Hi {AB} x: a caret at 7 follows the right delimiter
                // at 6, so end is 6, and the backward scan from 7 stops at the left delimiter at
                // 3; length is 6 - 3 + 1 = 4 and {AB} is removed. A caret at 3 sits on the left
                // delimiter, so beginning is 3 and the forward scan ends at 6.
                if ((isAtRightPos) || (isAtLeftPos) || (textBox.SelectionProtected))
                {     
                    int beginning;
                    if (isAtLeftPos)
                        beginning = refPosition;
                    else
                    {
                        // Math.Min keeps the backward scan inside the text when the caret is at
                        // the very end.
                        int pos = Math.Min(refPosition, totalText.Length - 1);
                        for(; pos >= 0 && totalText.Substring(pos,1) != MergeFieldDisplayLeftDelimiter; pos--);
                        beginning = pos;
                    }
                    
                    int end;
                    if (isAtRightPos)
                        end = refPosition-1;
                    else
                    {
                        int pos = refPosition;
                        for (; pos <= totalText.Length - 1 && totalText.Substring(pos,1) != MergeFieldDisplayRightDelimiter; pos++);
                        end = pos;
                    }
                    
                    int length = end - beginning + 1;
                    textBox.SelectionStart = beginning;
                    textBox.SelectionLength = length;
                    // Protected text cannot be changed, so protection is cleared before
                    // SelectedText is set to empty; font and color are also reset to the box
                    // defaults on the span before it is removed.
                    textBox.SelectionProtected = false;
                    textBox.SelectionFont = textBox.Font;
                    textBox.SelectionColor = textBox.ForeColor;
                    textBox.SelectedText = "";
                }
                textBox.ResumeLayout();
            }
            catch (Exception) { }
        }
        
        // change the display of merge fields from storage representation
        // to display representation
        public void ConvertRichTextBoxMergeFieldsToDisplayRepresentation(RichTextBox textBox)
        {
            // Converts fixed fields first, then custom ones; each call rescans the whole text for
            // its own storage form.
            foreach(MergeField field in fixedFields)
            {
                ConvertRichTextBoxMergeFieldToDisplayRepresentation(field, textBox);                
            }
            foreach (MergeField field in customFields)
            {
                ConvertRichTextBoxMergeFieldToDisplayRepresentation(field, textBox);                
            }
        }
        
        /// <summary>
        /// Replaces every occurrence of one field's storage form with its display form, one at a
        /// time from the start of the text, styling and protecting each; the loop ends when IndexOf
        /// finds none, which holds as long as the display form never contains the storage form.
        /// </summary>
        private void ConvertRichTextBoxMergeFieldToDisplayRepresentation(MergeField field, RichTextBox textBox)
        {
            string textBoxText = textBox.Text;
            int currentPosition = textBoxText.IndexOf(field.StorageRepresentation);
            // The look restored after each token is the box's base font and black, not whatever
            // was selected before the call.
            Font oldSelectionFont = textBox.Font;
            Color oldSelectionColor = Color.Black;
            while (currentPosition >= 0)
            {
                // we must capture the old selection font and color and reset to it                                                                                   
                textBox.SelectionStart = currentPosition;
                textBox.SelectionLength = field.StorageRepresentation.Length;
                textBox.SelectionProtected = false;
                textBox.SelectedText = field.DisplayRepresentation;
                textBox.SelectionProtected = true;
                
                // The text is read again after each replacement because the display form's length
                // can differ from the storage form's, which shifts every later position.
                textBoxText = textBox.Text;
                
                textBox.SelectionStart = currentPosition;
                textBox.SelectionLength = field.DisplayRepresentation.Length;
                textBox.SelectionProtected = false;

                Font f = textBox.SelectionFont;
                FontStyle mergeFontStyle = GetMergeFieldDisplayFontStyle();
                textBox.SelectionFont = new Font(f.FontFamily, f.Size, mergeFontStyle);
                textBox.SelectionColor = GetMergeFieldDisplayFontColor();                
                textBox.SelectionProtected = true;
                
                // Moves one character past the token and resets the styling there to the base
                // look.
                textBox.SelectionStart = currentPosition + field.DisplayRepresentation.Length + 1;
                textBox.SelectionProtected = false;
                // we reset the selection font and color here
                textBox.SelectionFont = oldSelectionFont;            
                textBox.SelectionColor = oldSelectionColor;
                
                currentPosition = textBoxText.IndexOf(field.StorageRepresentation);
            }
        }
        
        // changes the display of merge fields from display representation
        // to the storage one
        // changes the text according to the fields' storage representation
        public string ConvertRichTextBoxMergeFieldsToStorageRepresentation(RichTextBox textBox)
        {
            // Works on a copy of Text and returns it; the box itself, with its styling and
            // protection, is left as it is.
            string text = textBox.Text;          
            foreach(MergeField field in fixedFields)
            {
                ConvertTextMergeFieldToStorageRepresentation(field, ref text);                
            }
            foreach (MergeField field in customFields)
            {
                ConvertTextMergeFieldToStorageRepresentation(field, ref text);                
            }
            return text;
        }

        private void ConvertTextMergeFieldToStorageRepresentation(MergeField field, ref string text)
        {
            // String.Replace swaps every occurrence, so a field used several times is converted in
            // one call.
            text = text.Replace(field.DisplayRepresentation, 
                                field.StorageRepresentation);
        }

        // changes the text according to the recipient's merge field values
        public void ConvertTextMergeFieldsToRecipientMergeFieldValues(ContactRecipient recipient, 
                                                        ref string text)
        {
            // Expects text in storage form, as produced by
            // ConvertRichTextBoxMergeFieldsToStorageRepresentation; display tokens are not
            // touched.
            foreach(MergeField field in fixedFields)
            {
                ConvertTextMergeFieldToRecipientMergeFieldValue(field,
                                                             recipient,
                                                             ref text);
            }
            foreach (MergeField field in customFields)
            {
                ConvertTextMergeFieldToRecipientMergeFieldValue(field,
                                                             recipient,
                                                             ref text);
            }
        }
        
        private void ConvertTextMergeFieldToRecipientMergeFieldValue(MergeField field, 
                                                                     ContactRecipient recipient, 
                                                                     ref string text)
        {                                             
            string fieldValue = GetFieldValue(field,recipient);
            text = text.Replace(field.StorageRepresentation, fieldValue);
        }
        
        /// <summary>
        /// Chooses the value by field ID alone, not by IsCustom: IDs 1 to 5 give CustomField1 to
        /// CustomField5, 6 to 11 give first name, last name, nickname, number text, e-mail and
        /// company, and any other ID gives an empty string; for example a field with ID 8 yields
        /// recipient.NickName.
        /// </summary>
        private string GetFieldValue(MergeField field, ContactRecipient recipient)
        {
            string fieldValue = "";
            switch(field.ID)
            {
                case 1:
                    fieldValue = recipient.CustomField1;
                    break;
                    
                case 2:
                    fieldValue = recipient.CustomField2;
                    break;
                    
                case 3:
                    fieldValue = recipient.CustomField3;
                    break;
                    
                case 4:
                    fieldValue = recipient.CustomField4;
                    break;
                    
                case 5:
                    fieldValue = recipient.CustomField5;
                    break;
                    
                case 6:
                    fieldValue = recipient.FirstName;
                    break;
                    
                case 7:
                    fieldValue = recipient.LastName;
                    break;
                    
                case 8:
                    fieldValue = recipient.NickName;
                    break;
                    
                case 9:
                    fieldValue = recipient.Msisdn.Text;
                    break;
                    
                case 10:
                    fieldValue = recipient.Email;
                    break;
                
                case 11:
                    fieldValue = recipient.Company;
                    break;
                    
                default:
                    fieldValue = "";
                    break;
            }
            return fieldValue;
        }
        
        // strips any merge fields from the text
        public string StripMergeFieldsFromText(string text)
        {
            string stripedText = text;
            foreach(MergeField field in fixedFields)
            {
                stripedText = StripMergeFieldFromText(field, stripedText);
            }
            foreach (MergeField field in customFields)
            {
                stripedText = StripMergeFieldFromText(field, stripedText);
            }
            return stripedText;
        }

        public string  StripMergeFieldFromText(MergeField field, string text)
        {
            return text.Replace(field.DisplayRepresentation, "");
        }

        /// <summary>
        /// Shared by insertion and display conversion, so changing it changes how every token is
        /// drawn.
        /// </summary>
        private FontStyle GetMergeFieldDisplayFontStyle()
        {
            return FontStyle.Bold;
        }

        /// <summary>
        /// Like the font style, used by both insertion and display conversion.
        /// </summary>
        private Color GetMergeFieldDisplayFontColor()
        {
            return Color.Blue;
        }       
        
        // writes a Merge element (Name, Value) for each merge field used in the content
        public void AddMergeFieldsElementsToXml(ContactRecipient recipient, XmlWriter xmlwriter,string content)
        {
            foreach (MergeField field in fixedFields)
            {
                AddMergeFieldToXml(field, recipient, xmlwriter,content);
            }
            foreach (MergeField field in customFields)
            {                
                AddMergeFieldToXml(field, recipient, xmlwriter,content);
            }            
        }
        
        private void AddMergeFieldToXml(MergeField field, 
                                        ContactRecipient recipient, 
                                        XmlWriter xmlwriter, string content)
        {
            
                        
            int mergeFieldIndicator = content.IndexOf(field.StorageRepresentation);
            
            if (mergeFieldIndicator >= 0)
            {
                xmlwriter.WriteStartElement("Merge");
                xmlwriter.WriteAttributeString("Name", field.StorageRepresentation);
                xmlwriter.WriteAttributeString("Value", GetFieldValue(field,recipient));
                xmlwriter.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Returns the MergeField objects, not name strings, whose storage form occurs in Content,
        /// each at most once, fixed fields before custom ones; the result can be passed to
        /// GetMergeFieldsValues.
        /// </summary>
        public ArrayList GetMergeFieldsNamesInContent(string Content, string Separator)
        {
            ArrayList arrayListMergeFields = new ArrayList();
           
            foreach (MergeField field in fixedFields)
            {
                if (Content.IndexOf(field.StorageRepresentation) > -1)
                {
                    arrayListMergeFields.Add(field);
                }
            }
            foreach (MergeField field in customFields)
            {
                if (Content.IndexOf(field.StorageRepresentation) > -1)
                {
                    arrayListMergeFields.Add(field);
                }
            }            

            return arrayListMergeFields;           
        }
        
        /// <summary>
        /// Returns values in the same order as Fields; an item whose cast or lookup throws is left
        /// out, so positions in the two lists only line up when every item succeeds.
        /// </summary>
        public ArrayList GetMergeFieldsValues(ArrayList Fields, ContactRecipient Recipient)
        {
            ArrayList fieldValue = new ArrayList();            
            string mergeFieldValue;
            for (int i=0;i < Fields.Count ; i++)
            {
                try
                {
                 MergeField field = (MergeField)Fields[i];
                 mergeFieldValue = GetFieldValue(field, Recipient);
                 fieldValue.Add(mergeFieldValue);
                }
                catch (Exception)
                {
                }
            }
            return fieldValue;

        }

        /// <summary>
        /// Estimates a message's length once each display token is replaced by a value of its full
        /// column size: every match subtracts the token length and adds FieldLength. Example: 40
        /// characters holding two 5-character tokens of a field with FieldLength 30 give 40 - 5 +
        /// 30 - 5 + 30 = 90.
        /// </summary>
        public int GetMergeFieldWidth(string content)
        {
            int width = content.Length;
            ArrayList arr = new ArrayList();
            foreach (MergeField field in fixedFields)
            {                
                Regex check = new Regex(field.DisplayRepresentation);                            
                
                MatchCollection collection = check.Matches(content);                                
    
                // One entry is added per match, so a field used twice is counted twice.
                for (int i=0; i < collection.Count;i++)
                    arr.Add(field); 
                collection = null;
                check = null;
            }
            foreach (MergeField field in customFields)
            {                
                Regex check = new Regex(field.DisplayRepresentation);
                
                MatchCollection collection = check.Matches(content);                
                for (int i=0; i < collection.Count;i++)
                        arr.Add(field);
                        
                  collection = null;
                  check = null;
            }
            for (int i=0; i < arr.Count;i++)
            {                
                MergeField field = (MergeField)arr[i];
                width = width - field.DisplayRepresentation.Length + field.FieldLength;
            
                
            }
                                
            return width;

        }
    }
}
