using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace Perfect.Utils.Tests
{
    using Perfect.Utils.ExcelDataReader;
    using Perfect.Utils.ExcelDataReader.Core;

    // Data/TwoSheets.xls was written by Gnumeric's ssconvert. Sheet "Data" holds row 0 and the
    // texts of rows 1 to 40 in column A; sheet "Other" holds three rows. The shared string table
    // runs into a CONTINUE record inside the text of row 39.
    public class ExcelDataReaderTests
    {
        static DataSet Load()
        {
            using (FileStream file = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "TwoSheets.xls")))
                return new ExcelDataReader(file).WorkbookData;
        }

        static string RowText(int row)
        {
            return string.Concat(Enumerable.Repeat($"Row {row:000} ", 26));
        }

        [Fact]
        public void ReadsEverySheetByNameWithCellTexts()
        {
            DataSet book = Load();
            Assert.Equal(2, book.Tables.Count);
            // Text, a whole number, a decimal, =B1*2, =A1&"!" and 3.14159.
            Assert.Equal(new object[] { "Name", "3", "1.25", "6", "Name!", "3.14" }, book.Tables["Data"].Rows[0].ItemArray);
            DataTable other = book.Tables["Other"];
            Assert.Equal(3, other.Rows.Count);
            Assert.Equal(new object[] { "Second", DBNull.Value }, other.Rows[0].ItemArray);
            // 42, =A2/8 and =UPPER(A1).
            Assert.Equal(new object[] { "42", "5.25" }, other.Rows[1].ItemArray);
            Assert.Equal(new object[] { DBNull.Value, "SECOND" }, other.Rows[2].ItemArray);
        }

        [Fact]
        public void ReadsSharedStringsAfterTheFirstContinue()
        {
            DataTable data = Load().Tables["Data"];
            Assert.Equal(RowText(38), data.Rows[38][0]);
            Assert.Equal(RowText(39), data.Rows[39][0]);
            Assert.Equal(RowText(40), data.Rows[40][0]);
        }

        [Fact]
        public void ReadReturnsNullForAFileThatIsNoWorkbook()
        {
            Assert.Null(ExcelDataReader.Read(typeof(ExcelDataReaderTests).Assembly.Location));
        }

        [Fact]
        public void WrongHeaderSignatureThrows()
        {
            Assert.Throws<InvalidHeaderException>(() => new ExcelDataReader(new MemoryStream(new byte[512])));
        }
    }
}
