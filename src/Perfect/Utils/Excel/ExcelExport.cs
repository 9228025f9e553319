/*
 * Writes the first table of a DataSet to a file as an Excel 2003 XML spreadsheet, building the XML
 * by hand with a StreamWriter. A header row of column names opens the first worksheet. Each data
 * row is then written cell by cell, with the cell style and data type chosen from the runtime type
 * of each value. Long tables are split over further worksheets, and other tables in the DataSet
 * are ignored.
 */
using System;
using System.IO;
using System.Data;
using System.Globalization;

namespace Perfect.Utils.Excel
{
    public class ExcelExport
    {
        public ExcelExport()
        {
        }

        /// <summary>
        /// 根据DATASET的数据导出到EXCEL文件中
        /// </summary>
        public static void exportToExcel(DataSet source, string fileName)
        {
            // The StreamWriter creates or overwrites the file and writes UTF-8, which matches the
            // default encoding of the XML declaration below.
            StreamWriter o = new StreamWriter(fileName);
            Int32 rowCounter = 0;
            Int32 sheetCounter = 1;

            o.Write("<?xml version=\"1.0\"?>\n");
            o.Write("<?mso-application progid=\"Excel.Sheet\"?>\n");
            o.Write("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\n");
            o.Write(" xmlns:o=\"urn:schemas-microsoft-com:office:office\"\n");
            o.Write(" xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\n");
            o.Write(" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"\n");
            o.Write(" xmlns:html=\"http://www.w3.org/TR/REC-html40\">\n");

            // The styles the cells name: 1 the header row, 2 text, 3 dates, 4 whole numbers and 5
            // decimals. Only dates need a format of their own.
            o.Write(" <Styles>\n");
            o.Write("  <Style ss:ID=\"1\"/>\n");
            o.Write("  <Style ss:ID=\"2\"/>\n");
            o.Write("  <Style ss:ID=\"3\"><NumberFormat ss:Format=\"General Date\"/></Style>\n");
            o.Write("  <Style ss:ID=\"4\"/>\n");
            o.Write("  <Style ss:ID=\"5\"/>\n");
            o.Write(" </Styles>\n");

            o.Write(" <Worksheet ss:Name=\"Sheet" + sheetCounter + "\">\n");
            o.Write(" <Table>\n");
            o.Write(" <Row>\n");

            for (int x = 0; x < source.Tables[0].Columns.Count; x++)
            {
                o.Write("  <Cell ss:StyleID=\"1\"><Data ss:Type=\"String\">");
                // Only &, < and > are escaped, which is all element text needs, since quotes
                // matter only inside attributes.
                o.Write(source.Tables[0].Columns[x].ColumnName.Replace("&", "&amp;").Replace(">", "&gt;").Replace("<", "&lt;"));
                o.Write("</Data></Cell>\n");
            }

            o.Write(" </Row>\n");

            foreach (DataRow x in source.Tables[0].Rows)
            {
                rowCounter++;

                // The counter is raised before this test, so the 64000th data row starts Sheet2.
                // Sheet1 then holds the header plus 63999 rows, and each later sheet holds 64000
                // rows without a repeated header.
                if (rowCounter == 64 * 1000)
                {
                    rowCounter = 0;
                    sheetCounter++;

                    o.Write(" </Table>\n");
                    o.Write(" </Worksheet>\n");
                    o.Write(" <Worksheet ss:Name=\"Sheet" + sheetCounter + "\">\n");
                    o.Write(" <Table>\n");
                }

                o.Write(" <Row>\n");

                for (int y = 0; y < source.Tables[0].Columns.Count; y++)
                {
                    // Values are matched by the name of their runtime type, not by the column's
                    // DataType. A null cell arrives here as DBNull.
                    Type rowType = x[y].GetType();
                    string xstr;

                    switch (rowType.ToString())
                    {
                        case "System.String":
                            xstr = x[y].ToString();

                            //去除特殊字符,否则会出错
                            xstr = xstr.Trim();
                            xstr = xstr.Replace("&", "&amp;");
                            xstr = xstr.Replace(">", "&gt;");
                            xstr = xstr.Replace("<", "&lt;");
                            o.Write("  <Cell ss:StyleID=\"2\"><Data ss:Type=\"String\">");
                            o.Write(xstr);
                            o.Write("</Data></Cell>\n");
                            break;
                        case "System.DateTime":
                            //用导出时间做为DATETIME类型，不然打开文件时EXCEL会提示有问题。
                            System.DateTime XmlDate = (System.DateTime)x[y];
                            string XmlDatetype = "";

                            // Builds yyyy-MM-ddTHH:mm:ss.000 by hand, padding month, day, hour,
                            // minute and second to two digits. Milliseconds are always written as
                            // zero and the year is not padded, so a time of 9:05:07 reads
                            // T09:05:07.000.
                            XmlDatetype = XmlDate.Year.ToString() + "-" +
                                          (XmlDate.Month < 10 ? "0" + XmlDate.Month.ToString() : XmlDate.Month.ToString()) + "-" +
                                          (XmlDate.Day < 10 ? "0" + XmlDate.Day.ToString() : XmlDate.Day.ToString()) + "T" +
                                          (XmlDate.Hour < 10 ? "0" + XmlDate.Hour.ToString() : XmlDate.Hour.ToString()) + ":" +
                                          (XmlDate.Minute < 10 ? "0" + XmlDate.Minute.ToString() : XmlDate.Minute.ToString()) + ":" +
                                          (XmlDate.Second < 10 ? "0" + XmlDate.Second.ToString() : XmlDate.Second.ToString()) + ".000";
                            o.Write("  <Cell ss:StyleID=\"3\"><Data ss:Type=\"DateTime\">");
                            o.Write(XmlDatetype);
                            o.Write("</Data></Cell>\n");
                            break;
                        // Booleans are written as text, so the cell shows True or False rather
                        // than a spreadsheet boolean.
                        case "System.Boolean":
                            o.Write("  <Cell ss:StyleID=\"2\"><Data ss:Type=\"String\">");
                            o.Write(x[y].ToString());
                            o.Write("</Data></Cell>\n");
                            break;
                        // Byte, Int16, Int32 and Int64 share style 4. SByte and the unsigned types
                        // fall to the default case.
                        case "System.Int16":
                        case "System.Int32":
                        case "System.Int64":
                        case "System.Byte":
                            o.Write("  <Cell ss:StyleID=\"4\"><Data ss:Type=\"Number\">");
                            o.Write(x[y].ToString());
                            o.Write("</Data></Cell>\n");
                            break;
                        case "System.Decimal":
                        case "System.Double":
                            o.Write("  <Cell ss:StyleID=\"5\"><Data ss:Type=\"Number\">");
                            // The format wants a '.' decimal point whatever the culture.
                            o.Write(Convert.ToString(x[y], CultureInfo.InvariantCulture));
                            o.Write("</Data></Cell>\n");
                            break;
                        case "System.DBNull":
                            // A DBNull value still becomes an empty text cell, so the cells after
                            // it keep their column positions.
                            o.Write("  <Cell ss:StyleID=\"2\"><Data ss:Type=\"String\">");
                            o.Write("");
                            o.Write("</Data></Cell>\n");
                            break;
                        default:
                            // Any other value type, such as Single or Guid, stops the export with
                            // an exception, after the file is closed.
                            o.Close();
                            throw (new Exception(rowType.ToString() + " not handled."));
                    }
                }

                o.Write(" </Row>\n");
            }

            // Closes whichever worksheet is open last, which is Sheet1 when there were fewer than
            // 64000 rows.
            o.Write(" </Table>\n");
            o.Write(" </Worksheet>\n");

            o.Write("</Workbook>");
            o.Close();
        }
    }
}
