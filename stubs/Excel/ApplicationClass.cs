/*
 * Stand-in for Excel itself, the host program that the interop in 005_Excel drives over COM and that cannot
 * run here. ApplicationClass reads the workbook named in Workbooks.Open with ExcelDataReader (.xls and .xlsx)
 * and answers Worksheets, UsedRange, Cells and Value from the file's content; Value is a 1-based 2-D array
 * of the used cells, as Excel gives it. The other Workbooks members are not used by the program.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Excel
{
	public class ApplicationClass : Application
	{
		private OpenWorkbooks workbooks;

		public ApplicationClass()
		{
			workbooks = new OpenWorkbooks(this);
		}

		public bool Visible { get; set; }

		public Workbooks Workbooks
		{
			get { return workbooks; }
		}

		// the workbooks are read whole at Open, so there is nothing left to close
		public void Quit()
		{
		}
	}

	class OpenWorkbooks : Workbooks
	{
		private Application application;

		public OpenWorkbooks(Application application)
		{
			this.application = application;
		}

		public Application Application
		{
			get { return application; }
		}

		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru)
		{
			WorkbookFile workbook = new WorkbookFile();
			using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
					workbook.SheetList.Add(new SheetFile(rows));
				} while (reader.NextResult());
			}
			return workbook;
		}

		public XlCreator Creator { get { throw new NotSupportedException(); } }
		public object Parent { get { throw new NotSupportedException(); } }
		public Workbook Add(object Template) { throw new NotSupportedException(); }
		public void Close() { throw new NotSupportedException(); }
		public int Count { get { throw new NotSupportedException(); } }
		public Workbook this[object Index] { get { throw new NotSupportedException(); } }
		public IEnumerator GetEnumerator() { throw new NotSupportedException(); }
		public void _OpenText(string Filename, object Origin, object StartRow, object DataType, XlTextQualifier TextQualifier, object ConsecutiveDelimiter, object Tab, object Semicolon, object Comma, object Space, object Other, object OtherChar, object FieldInfo, object TextVisualLayout) { throw new NotSupportedException(); }
		public Workbook get__Default(object Index) { throw new NotSupportedException(); }
		public void OpenText(string Filename, object Origin, object StartRow, object DataType, XlTextQualifier TextQualifier, object ConsecutiveDelimiter, object Tab, object Semicolon, object Comma, object Space, object Other, object OtherChar, object FieldInfo, object TextVisualLayout, object DecimalSeparator, object ThousandsSeparator) { throw new NotSupportedException(); }
	}

	class WorkbookFile : Workbook, Sheets
	{
		public List<Worksheet> SheetList = new List<Worksheet>();

		public Sheets Worksheets
		{
			get { return this; }
		}

		// the file was read whole when opened: nothing stays open
		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
		}

		// sheets are numbered from 1
		public object this[object Index]
		{
			get { return SheetList[Convert.ToInt32(Index) - 1]; }
		}
	}

	class SheetFile : Worksheet
	{
		private object[,] used;

		// the used range: from the first to the last row and column that hold a value
		public SheetFile(List<object[]> rows)
		{
			int top = int.MaxValue, left = int.MaxValue, bottom = -1, right = -1;
			for (int r = 0; r < rows.Count; r++)
			{
				for (int c = 0; c < rows[r].Length; c++)
				{
					if (rows[r][c] != null)
					{
						top = Math.Min(top, r);
						left = Math.Min(left, c);
						bottom = Math.Max(bottom, r);
						right = Math.Max(right, c);
					}
				}
			}
			used = (object[,])Array.CreateInstance(typeof(object), new int[] { Math.Max(0, bottom - top + 1), Math.Max(0, right - left + 1) }, new int[] { 1, 1 });
			for (int r = top; r <= bottom; r++)
			{
				for (int c = left; c <= right; c++)
				{
					used[r - top + 1, c - left + 1] = rows[r][c];
				}
			}
		}

		public void Activate()
		{
		}

		public Range UsedRange
		{
			get { return new CellRange(used); }
		}
	}

	class CellRange : Range
	{
		private object[,] values;

		public CellRange(object[,] values)
		{
			this.values = values;
		}

		public Range Cells
		{
			get { return this; }
		}

		public object Value
		{
			get { return values; }
		}
	}
}
