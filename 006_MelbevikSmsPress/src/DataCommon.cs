/*
 * Checks that a SQL Server database holds an expected set of tables and lookup rows, and loads CSV
 * or Excel files into DataTables whose columns are all strings. DatabaseVerification fills a table
 * of query and expected-value pairs in its constructor. PerformVerification runs each query on the
 * supplied connection, collects failures in a hashtable keyed by query text, can write them to a
 * report file, and then returns whether none failed. DataTableHelper's importers build columns
 * from the first row, either as headers or as generated names, and then add every data row as
 * strings, using the column-name helpers and a quote-aware comma splitter.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;


namespace Melbevik.SmsPress
{
    public class DatabaseVerification
    {
        /// <summary>
        /// Each row pairs a query that returns one scalar with the text that scalar must equal;
        /// filled once by InitializeVerificationData and read by performVerification.
        /// </summary>
        private DataTable verification;
        /// <summary>
        /// Failures of the latest run, each holding the exception thrown and keyed by its query
        /// text, so a query text that fails more than once is stored only once. Cleared at the
        /// start of each run.
        /// </summary>
        private Hashtable errors = new Hashtable();

        /// <summary>
        /// Both columns are strings, so expected values are compared as text, e.g. the count 27 is
        /// stored as "27".
        /// </summary>
        public DatabaseVerification()
        {
            verification = new DataTable("verificationScripts");
            verification.Columns.Add(new DataColumn("SQL", Type.GetType("System.String")));
            verification.Columns.Add(new DataColumn("CompareValue", Type.GetType("System.String")));
            InitializeVerificationData();
        }

        /// <summary>
        /// Runs every check and writes a report when ReportPath is given, even an empty report when
        /// nothing failed, provided the directory exists. Returns true only if no check failed. The
        /// connection is opened if it is closed and is left open afterwards.
        /// </summary>
        public bool PerformVerification(SqlConnection conn,string ReportPath)
        {
            performVerification(conn, verification);

            if (ReportPath!=null)
            {
                prepareErrorReport(ReportPath, "Verification");
            }
            return !hasErrors();
        }
        private void performVerification(SqlConnection conn, DataTable dtbl)
        {

            SqlCommand cmd;

            // A closed connection is opened here; any other state that is not Open, such as
            // Broken, makes the next check throw.
            if (conn.State == ConnectionState.Closed) 
            {
                conn.Open();
            }
            if (conn.State != System.Data.ConnectionState.Open)
            {
                throw new ApplicationException("Operation needs a open connection. Supplied connection is not open or cannot be opened");
            }

            String sql = "";
            String tmp = "";
            // One command object is reused for every row; only its text changes.
            cmd = new SqlCommand("", conn);
            cmd.CommandType = CommandType.Text;
            // Clearing here keeps failures from an earlier run from being reported again.
            errors.Clear();
            foreach (DataRow row in dtbl.Rows)
            {
                sql = row["SQL"].ToString();
                cmd.CommandText = sql;
                try
                {
                    // ExecuteScalar returns null when the query yields no rows, so ToString then
                    // throws and the row is recorded as failed, just like a mismatch.
                    tmp = cmd.ExecuteScalar().ToString();
                    // Both sides are trimmed and compared exactly, e.g. a returned count of 3
                    // becomes "3" and must equal CompareValue "3".
                    if (!tmp.Trim().Equals(row["CompareValue"].ToString().Trim()))
                    {
                        throw new ApplicationException("Verification Failed");
                    }
                }
                catch (Exception e)
                {
                    // Any exception, whether from SQL or from the mismatch above, is stored rather
                    // than rethrown so the remaining checks still run; a later failure with the
                    // same SQL text overwrites the earlier one.
                    errors[sql] = e;
                }
            }

        }

        private bool hasErrors()
        {
            if (errors.Count>0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats each stored failure as a block holding its message and SQL, in Hashtable
        /// enumeration order, which is unspecified. The text is returned in every case. It is
        /// written to reportFilePath\verificationlog-&lt;scriptName&gt;.txt only when
        /// reportFilePath names an existing directory, e.g. C:\logs gives
        /// C:\logs\verificationlog-Verification.txt.
        /// </summary>
        private string prepareErrorReport(string reportFilePath,string scriptName)
        {

            StringBuilder str = new StringBuilder();
            string sql = "";
            Exception e;

            IDictionaryEnumerator enumerator = errors.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                sql = enumerator.Key.ToString();
                e = (Exception)enumerator.Value;
                str.Append("\n\n-------------------------------------------\n");
                str.Append("Error Message : " + e.Message + "\n");
                str.Append("SQL : - \n");
                str.Append(sql + "\n");
                str.Append("------------------------------------------------\n");
            }

            // A missing directory is not created; in that case the report is only returned.
            if (Directory.Exists(reportFilePath))
            {
                string filePath = reportFilePath + @"\verificationlog-" + scriptName + ".txt";
                // Any earlier report is removed first, so the file holds only the latest run.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                StreamWriter sw = File.CreateText(filePath);
                sw.Write(str.ToString());
                sw.Close();
            }
            return str.ToString();
        }


        /// <summary>
        /// Each expected value is a count of matching rows, so a check passes only when every
        /// listed name is present and none is counted twice.
        /// </summary>
        private void InitializeVerificationData()
        {
            DataRow row;

            row = verification.NewRow();
            // 27 is the number of names in the IN list. INFORMATION_SCHEMA.TABLES covers all
            // schemas, so a table present under two schemas raises the count and fails the check.
            row["SQL"] = String.Format("select count(*) from INFORMATION_SCHEMA.TABLES where TABLE_NAME in ({0})", "'t_abbreviation','t_action','t_contact','t_contact_merge_field','t_country','t_criteria','t_distributiongroup','t_folder','t_folder_type','t_from','t_group','t_groupcontacts','t_message_mt','t_message_mt_recipient','t_message_mt_status','t_message_mt_template','t_modetails','t_morequestpending','t_mutex','t_preference','t_recipient_type','t_rule','t_rule_action','t_rule_criteria','t_signature','t_sms_direction','t_transit'");
            row["CompareValue"] = "27";
            verification.Rows.Add(row);

            // Lookup rows that must exist; each CompareValue equals the number of names in its IN
            // list.
            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_folder_type where name in ('Root','Inbox','Outbox')";
            row["CompareValue"] = "3";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_action where  action in ('FORWARD_AS_SMS','STATIC_TEXT')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_contact_merge_field where name in ('First Name','Company')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_folder  where name in ('Drafts','Outbox')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_message_mt_status  where name in ('New','Read')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_recipient_type  where name in ('Contact','Distribution')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_sms_direction where direction in ('MT','MO')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);

            row = verification.NewRow();
            row["SQL"] = "select count(*) from [dbo].t_sms_direction where direction in ('MT','MO')";
            row["CompareValue"] = "2";
            verification.Rows.Add(row);
        }

    }

    /// <summary>
    /// To provide helper methods over datatable objects
    /// </summary>
    public class DataTableHelper
    {
        public DataTableHelper()
        {
        }

        /// <summary>
        /// verifies if columnname exists in the datatable
        /// </summary>
        /// <param name="Dtbl">datatable object</param>
        /// <param name="ColumnName">columnname to be verified</param>
        /// <returns>true if columnname exists in the datatable else false</returns>
        public static bool IfColumnNameExists(DataTable Dtbl, string ColumnName)
        {
            // ColumnName must not be null. Names are trimmed and compared case-insensitively, so
            // "Phone " matches an existing "PHONE".
            ColumnName = ColumnName.Trim();
            foreach (DataColumn Dcol in Dtbl.Columns)
            {
                if (string.Compare(ColumnName, Dcol.ColumnName.Trim(), true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a unique column name if same columnname exists
        /// </summary>
        /// <param name="Dtbl">datatable object</param>
        /// <param name="ColumnName">columnname of the datatable</param>
        /// <returns>unique columnname by appending a running number to the columnname while it exists in the datatable</returns>
        public static string GetUniqueColumnName(DataTable Dtbl, string ColumnName)
        {
            // Suffixes start at 1 and grow until a free name is found, e.g. with Name and Name_1
            // present, Name gives Name_2. A name not present is returned trimmed but otherwise
            // unchanged.
            int NameIndex=1;
            ColumnName = ColumnName.Trim();

            string CurrentColumnName = ColumnName;

            while (IfColumnNameExists(Dtbl, CurrentColumnName))
            {
                CurrentColumnName = ColumnName + "_" + NameIndex.ToString();
                NameIndex +=1;
            }
            return CurrentColumnName;
        }

        /// <summary>
        /// Splits on commas outside double quotes. Quote characters toggle the quoted state but
        /// stay in the field, so a,"b,c",d yields a, "b,c" with its quotes, and d. A doubled quote
        /// toggles twice and has no net effect.
        /// </summary>
        private static string[] SplitCsvLine(string line)
        {
            ArrayList fields = new ArrayList();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                }
                if (c == ',' && !inQuotes)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                {
                    field.Append(c);
                }
            }
            // The text after the last split is always added, so n commas outside quotes give n+1
            // fields and an empty line gives one empty field.
            fields.Add(field.ToString());
            return (string[])fields.ToArray(typeof(string));
        }
        #region importfrom CSV
        /// <summary>
        /// Reads FilePath line by line, and the first line fixes the column count. With
        /// IsFirstRowHeader that line supplies the column names; otherwise it is only counted and
        /// the columns are named Col-0, Col-1 and so on. Any failure shows a message box and is
        /// rethrown wrapped in an ApplicationException.
        /// </summary>
        public static DataTable ImportFromCSV(string FilePath, bool IsFirstRowHeader)
        {

            string FileName = "";
            string DirectoryName = "";
            bool sQuote = false;
            DataTable Dtbl = new DataTable();
            if (!File.Exists(FilePath))
            {
                throw new ApplicationException("Error in Import - Value passed in FilePath parameter does not exist : " + FilePath);
            }
            try
            {

                FileName = Path.GetFileName(FilePath);
                DirectoryName = Path.GetDirectoryName(FilePath) + @"\";

                string[] Fields;
                string[] ColNames = new string[4];
                // rowCount counts the lines read so far; data rows are added only while it is
                // above zero, which is how a header line is skipped.
                int rowCount = 0, TotalColumns = 0;
                int DupCols = 0; int j = 0;
                using (StreamReader sr = new StreamReader(DirectoryName + FileName))
                {
                    string currLine, colName;
                    while ((currLine = sr.ReadLine()) != null)
                    {
                        if ((IsFirstRowHeader) && (rowCount == 0))
                        {
                            ColNames = SplitCsvLine(currLine);
                            for (int i = 0; i < ColNames.Length; i++)
                            {
                                // Empty header cells are named by position, e.g. an empty third
                                // header becomes Col-2.
                                if (ColNames[i].Length == 0)
                                {
                                    ColNames[i] = "Col-" + i.ToString();
                                }

                            }
                            TotalColumns = ColNames.Length;



                            for (int i = 0; i < ColNames.Length; i++)
                            {
                                // Only the first header decides quote stripping: if
                                // RemoveStartOrEndQuotes changes it, sQuote is set and applies to
                                // every data field in the file.
                                if ((i == 0) && (StringHelper.RemoveStartOrEndQuotes(ColNames[i]) != ColNames[i]))
                                {
                                    sQuote = true;
                                }
                                colName = ColNames[i];
                                DupCols = 0;

                                // Counts how often this header text occurs, including itself.
                                for (j = 0; j < ColNames.Length; j++)
                                {
                                    if (ColNames[j] == colName)
                                    {
                                        DupCols += 1;
                                    }
                                }
                                // A header that occurs once keeps its text, and every copy of a
                                // repeated header is renamed by position, e.g. Name,Name,Phone
                                // gives Col-0, Col-1, Phone. ColNames is updated so data values
                                // are later stored under the renamed column.
                                if (DupCols == 1)
                                {
                                    if (colName.Length > 0)
                                    {
                                        Dtbl.Columns.Add(ColNames[i], Type.GetType("System.String"));
                                    }
                                    else
                                    {
                                        Dtbl.Columns.Add("Col-" + i.ToString(), Type.GetType("System.String"));
                                        ColNames[i] = "Col-" + i.ToString();
                                    }
                                }
                                else
                                {
                                    ColNames[i] = "Col-" + i.ToString();
                                    Dtbl.Columns.Add("Col-" + i.ToString(), Type.GetType("System.String"));
                                }

                            }
                        }
                        // Without a header, the first line only supplies the column count.
                        // rowCount is raised here so that the same line is also added as the first
                        // data row below.
                        if ((!IsFirstRowHeader) && (rowCount == 0))
                        {
                            ColNames = SplitCsvLine(currLine);
                            int ColNamesCount = ColNames.Length;
                            for (int i = 0; i < ColNamesCount; i++)
                            {
                                ColNames[i] = "Col-"+i.ToString();
                            }

                            TotalColumns = ColNames.Length;

                            for (int i = 0; i < ColNames.Length; i++)
                            {
                                Dtbl.Columns.Add(ColNames[i], Type.GetType("System.String"));
                            }
                            rowCount += 1;
                        }
                        // After a header line this is false on the first pass, so the header is
                        // not stored as data.
                        if (rowCount > 0)
                        {
                            Fields = SplitCsvLine(currLine);
                            DataRow Dr = Dtbl.NewRow();
                            // Missing trailing fields become empty strings and fields beyond
                            // TotalColumns are dropped, e.g. a line with two fields in a
                            // three-column file gets "" in the third column.
                            for (int i = 0; i < TotalColumns; i++)
                            {
                                if (i < Fields.Length)
                                {
                                    if (sQuote==true)
                                    {
                                        if (Fields[i].Length > 0)
                                            Dr[ColNames[i]] = StringHelper.RemoveStartOrEndQuotes(Fields[i]);
                                        else
                                            Dr[ColNames[i]] = "";
                                    }
                                    else
                                    {
                                        Dr[ColNames[i]] = Fields[i];
                                    }
                                }
                                else
                                {
                                    Dr[ColNames[i]] = "";
                                }
                            }
                            Dtbl.Rows.Add(Dr);
                        }
                        rowCount += 1;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string message= string.Format("Error while importing data from file -{0}", FileName);

                // The message is shown to the user here and is also carried by the rethrown
                // exception, which keeps the original error as its inner exception.
                System.Windows.Forms.MessageBox.Show(message);
                throw new ApplicationException(message, ex);
            }
            return Dtbl;
        }
        #endregion
        /// <summary>
        /// Opens the workbook read-only through Excel automation and copies the used range of the
        /// first worksheet into string columns. Errors are reported through App.Instance.UserError
        /// and not rethrown, so the caller gets whatever rows were added before the failure,
        /// possibly an empty table.
        /// </summary>
        public static DataTable ImportFromExcelFile(string FilePath, bool IsFirstRowHeader)
        {
            System.Data.DataTable FullData = new DataTable("FileData");
            Excel.Application app = null;
            Excel.Workbook w = null;
            System.Globalization.CultureInfo oldCulture = null;
            try
            {
                // The thread culture is switched to en-US for the automation calls and is restored
                // in finally, including after a failure.
                oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture; 
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                app = new Excel.ApplicationClass();
                if (app == null)
                {
                    App.Instance.UserError(null,"ERROR: EXCEL couldn't be started!");
                    return FullData;
                }
                app.Visible = false;
                w = app.Workbooks.Open(FilePath, 0, true, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true);
                Excel.Sheets sheets = w.Worksheets;
                Excel.Worksheet sheet = (Excel.Worksheet)sheets[1];
                sheet.Activate();
                Excel.Range r = sheet.UsedRange;
                // The Value of a multi-cell range is a two-dimensional array indexed from 1, so
                // GetUpperBound(0) is the row count and GetUpperBound(1) is the column count.
                Array myvalues = (Array)r.Cells.Value;
                if (IsFirstRowHeader)
                {
                        for (int i = 1; i <= myvalues.GetUpperBound(1); i++)
                        {
                            // Blank header cells become "Col - <n>", with n counted from 1, and
                            // GetUniqueColumnName adds a suffix to repeated names, e.g.
                            // Phone,Phone gives Phone and Phone_1.
                            string str1 = myvalues.GetValue(1, i) == null ? "" : myvalues.GetValue(1, i).ToString();
                            if (str1=="")
                            {
                                str1 = "Col - " + i.ToString();
                            }
                            FullData.Columns.Add(GetUniqueColumnName(FullData, str1), typeof(string));
                        }
 
                }
                else
                {
                    //only add columns
                    for (int i = 1; i <= myvalues.GetUpperBound(1); i++)
                        FullData.Columns.Add("Col - " + i.ToString(), typeof(string));
                }
              
                // Row 1 is not read as data when it supplied the headers.
                int startRow = 1;
                if (IsFirstRowHeader)
                {
                        startRow = 2;
                }
                for (int j = startRow; j <= myvalues.GetUpperBound(0); j++)
                {
                    DataRow row1 = FullData.NewRow();
                    for (int k = 1; k <= myvalues.GetUpperBound(1); k++)
                    {
                        // Empty cells come back as null and are stored as the text of DBNull,
                        // which is an empty string; other values are stored with their ToString
                        // under the en-US culture set above.
                        string str = myvalues.GetValue(j, k) == null ? System.Convert.DBNull.ToString() : myvalues.GetValue(j, k).ToString();
                        // Cell column k maps to DataTable column k-1, because the array starts at
                        // 1 and DataRow indexes start at 0.
                        row1[k - 1] = str;
                    }
                    FullData.Rows.Add(row1);
                }
            }
            catch (System.Exception ex)
            {
                App.Instance.UserError(null, "Import cannot proceed as specified Excel file cannot be opened.");
            }
            finally
            {
                // The workbook is closed without saving and Excel is quit here, whether or not the
                // import succeeded.
                if (w != null)
                {
                    w.Close(false, Type.Missing, Type.Missing);
                }
                if (app != null)
                {
                    app.Quit();
                }
                if (oldCulture!=null)
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
                }
            }
            return FullData;
        }

    }
}
