using System;
using System.Data;
using System.Linq;
using Perfect.Utils.Excel;
using Perfect.Utils.ExcelDataReader;

namespace Example
{
    // Reads the .xls workbook named by the first argument, prints each sheet's rows, and writes
    // the first sheet as SpreadsheetML to the path in the second argument.
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example.exe workbook.xls output.xml");
                return 2;
            }
            ExcelDataReader reader = ExcelDataReader.Read(args[0]);
            if (reader == null)
            {
                Console.Error.WriteLine("not an .xls workbook: " + args[0]);
                return 1;
            }
            foreach (DataTable sheet in reader.WorkbookData.Tables)
            {
                Console.WriteLine("[" + sheet.TableName + "]");
                foreach (DataRow row in sheet.Rows)
                    Console.WriteLine(string.Join("\t", row.ItemArray.Select(cell => cell.ToString())));
            }
            ExcelExport.exportToExcel(reader.WorkbookData, args[1]);
            Console.WriteLine("wrote " + args[1]);
            return 0;
        }
    }
}
