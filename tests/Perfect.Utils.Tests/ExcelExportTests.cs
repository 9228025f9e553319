/*
 * ExcelExport.exportToExcel writes a DataSet to a temporary XML file, which the tests load back
 * and query as SpreadsheetML through XPath. Each test gets its own file name, deleted in Dispose,
 * and the constructor fixes the invariant culture so numbers and dates are formatted predictably;
 * one test switches to a comma-decimal culture to see that the output still uses a point. The
 * tests cover which table is written, the type and text of each cell, escaping, style references
 * and the error for an unhandled column type.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Perfect.Utils.Excel;
using Xunit;

namespace Perfect.Utils.Tests
{
    public class ExcelExportTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per test instance keeps the files of separate tests apart.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "perfect-export-" + Guid.NewGuid() + ".xml");

        public ExcelExportTests()
        {
            // Set per test because xUnit builds a new instance for each one; the de-DE test
            // overrides it after this runs.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, so a test that fails before writing
            // still cleans up.
            File.Delete(file);
        }

        /// <summary>
        /// Builds one table named Items with columns C0, C1 and so on of the given types; those
        /// names become the header cells.
        /// </summary>
        static DataSet OneTable(params Type[] types)
        {
            DataSet set = new DataSet();
            DataTable table = set.Tables.Add("Items");
            for (int i = 0; i < types.Length; i++)
                table.Columns.Add("C" + i, types[i]);
            return set;
        }

        [Fact]
        public void FirstTableIsWrittenAsSpreadsheetML()
        {
            DataSet set = OneTable(typeof(string), typeof(DateTime), typeof(bool), typeof(int), typeof(double), typeof(string));
            set.Tables[0].Rows.Add(" Tom & <Jerry> ", new DateTime(2024, 3, 5, 14, 7, 9), true, 42, 2.5, null);
            // A second table that must not appear: the assertion below expects exactly one
            // Worksheet.
            set.Tables.Add("Ignored").Columns.Add("X");

            ExcelExport.exportToExcel(set, file);

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            Assert.Single(doc.SelectNodes("//ss:Worksheet", ns));
            XmlNodeList rows = doc.SelectNodes("//ss:Worksheet/ss:Table/ss:Row", ns);
            // One header row of column names plus one data row.
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "C0", "C1", "C2", "C3", "C4", "C5" },
                rows[0].SelectNodes("ss:Cell/ss:Data", ns).Cast<XmlElement>().Select(d => d.InnerText));
            // Expected: the text trimmed and unescaped once parsed, the date in ISO form with
            // milliseconds, the bool as a string, int and double as numbers, and null as an empty
            // string.
            Assert.Equal(new[]
            {
                "String:Tom & <Jerry>", "DateTime:2024-03-05T14:07:09.000", "String:True",
                "Number:42", "Number:2.5", "String:"
            }, rows[1].SelectNodes("ss:Cell/ss:Data", ns).Cast<XmlElement>()
                .Select(d => d.GetAttribute("Type", ns.LookupNamespace("ss")) + ":" + d.InnerText));
        }

        [Fact]
        public void NamesAreEscapedStylesDefinedAndDecimalsUseAPointInAnyCulture()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            DataSet set = OneTable(typeof(double), typeof(DateTime));
            set.Tables[0].Columns[0].ColumnName = "Price & <Tax>";
            set.Tables[0].Rows.Add(2.5, new DateTime(2024, 3, 5));

            ExcelExport.exportToExcel(set, file);

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            XmlNodeList rows = doc.SelectNodes("//ss:Row", ns);
            Assert.Equal("Price & <Tax>", rows[0].SelectSingleNode("ss:Cell/ss:Data", ns).InnerText);
            Assert.Equal("2.5", rows[1].SelectSingleNode("ss:Cell/ss:Data", ns).InnerText);
            // Every StyleID a cell uses must be defined exactly once under Styles.
            foreach (XmlAttribute id in doc.SelectNodes("//ss:Cell/@ss:StyleID", ns))
                Assert.Single(doc.SelectNodes("/ss:Workbook/ss:Styles/ss:Style[@ss:ID='" + id.Value + "']", ns));
            Assert.NotNull(doc.SelectSingleNode("//ss:Style[@ss:ID='3']/ss:NumberFormat/@ss:Format", ns));
        }

        [Fact]
        public void FloatCellIsNotHandled()
        {
            DataSet set = OneTable(typeof(float));
            set.Tables[0].Rows.Add(1.5f);

            Exception e = Assert.Throws<Exception>(() => ExcelExport.exportToExcel(set, file));
            // Float is not among the handled types, and the message names the CLR type
            // System.Single.
            Assert.Equal("System.Single not handled.", e.Message);
        }
    }
}
