/*
 * The rest of the automation surface that the declarations beside this file and the program name:
 * the application, workbook, sheet and range interfaces with the members that are called on them,
 * and the enumerations used as parameter types and defaults.
 */
#pragma warning disable CS1591

namespace Excel
{
	public interface Application
	{
		bool Visible { get; set; }
		Workbooks Workbooks { get; }
		void Quit();
	}

	public interface Workbook
	{
		Sheets Worksheets { get; }
		void Close(object SaveChanges, object Filename, object RouteWorkbook);
	}

	public interface Sheets
	{
		object this[object Index] { get; }
	}

	public interface _Worksheet
	{
		void Activate();
		Range UsedRange { get; }
	}

	public interface DocEvents_Event
	{
	}

	public interface Worksheet : _Worksheet, DocEvents_Event
	{
	}

	public interface Range
	{
		Range Cells { get; }
		object Value { get; }
	}

	public interface Window
	{
	}

	public interface Hyperlink
	{
	}

	public interface PivotTable
	{
	}

	public enum XlCreator
	{
	}

	public enum XlPlatform
	{
		xlWindows = 2
	}

	public enum XlTextQualifier
	{
		xlTextQualifierDoubleQuote = 1
	}
}
