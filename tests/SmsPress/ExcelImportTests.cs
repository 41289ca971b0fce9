/*
 * Builds a minimal one-sheet .xlsx in the temp folder, imports it through
 * DataTableHelper.ImportFromExcelFile with the first row as headers, and checks the resulting
 * columns and rows. MakeXlsx writes the three zip parts the workbook needs, and Text builds the
 * inline-string cells that go into them. The file is deleted once the import has returned.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Melbevik.SmsPress;
using Xunit;

namespace Tests.SmsPress
{
    public class ExcelImportTests
    {
        [Fact]
        public void ImportFromExcelFileGivesTheSheetsRows()
        {
            // Row 3 has no B cell, so the test also covers a missing trailing cell. The asserts
            // expect that cell read as an empty string and the numeric B2 read as text.
            string path = MakeXlsx(
                "<row r=\"1\">" + Text("A1", "Name") + Text("B1", "Mobile") + "</row>" +
                "<row r=\"2\">" + Text("A2", "Ann") + "<c r=\"B2\"><v>447700900123</v></c></row>" +
                "<row r=\"3\">" + Text("A3", "Bob") + "</row>");
            // a failed import shows a message box; waiting on a task keeps that from holding up the run
            Task<DataTable> import = Task.Run(() => DataTableHelper.ImportFromExcelFile(path, true));
            // Wait returns false after a minute, so a stalled import fails the test here instead
            // of hanging it. Result is read only after this check.
            Assert.True(import.Wait(TimeSpan.FromMinutes(1)));
            DataTable table = import.Result;
            File.Delete(path);
            Assert.Equal("Name", table.Columns[0].ColumnName);
            Assert.Equal("Mobile", table.Columns[1].ColumnName);
            // Two rows, not three, because the header row became the column names.
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new object[] { "Ann", "447700900123" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "Bob", "" }, table.Rows[1].ItemArray);
        }

        static string Text(string cell, string text)
        {
            return "<c r=\"" + cell + "\" t=\"inlineStr\"><is><t>" + text + "</t></is></c>";
        }

        // the smallest .xlsx: a workbook with one sheet of the given rows
        static string MakeXlsx(string rows)
        {
            // A GUID file name gives every call its own file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                Add(zip, "xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\"Contacts\" sheetId=\"1\" r:id=\"rId1\" /></sheets></workbook>");
                Add(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\" /></Relationships>");
                Add(zip, "xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + main + "\"><sheetData>" + rows + "</sheetData></worksheet>");
            }
            return path;
        }

        static void Add(ZipArchive zip, string name, string text)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                writer.Write(text);
            }
        }
    }
}
