/*
 * Static helpers for WinForms screens and for turning numbers into text. One group of overloads
 * builds DataGridView columns of calendar, text, tick-box and combo-box types. Other routines
 * copy, delete or remove grid rows ticked in column 0 and sum grid columns, and the formatting
 * code groups numbers de-DE style and spells amounts as Vietnamese or English words. The word
 * routines run from ToText through the private mBoCachDocSo overloads or PrivateToTextUSD, and
 * they read the shared static currency, currencySymbol and unitSecond fields on every call, so
 * those must be set through their properties first. The rest are date, email and number checks,
 * string edits, initials for a product name and a ping check.
 */
using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Management;
using System.Runtime.InteropServices;
using Perfect.Utils.App;
namespace Perfect.Utils.Lib
{
	public static class MyLib
	{
		/// <summary>
		/// Selects the branch of ToText: only the exact value "VND" takes the first branch, and any
		/// other value takes the second, which also appends unitSecond after a fraction. It is read
		/// on every call, so a change made through Currency affects all later calls.
		/// </summary>
		static string currency = "VND";
		/// <summary>
		/// Word that both ToText branches write after the integer part; with the default, amounts
		/// end with the code itself unless CurrencySymbol is set.
		/// </summary>
		static string currencySymbol = "VND";
		/// <summary>
		/// Starts empty and is appended by ToText only in the non-VND branch, and only when a
		/// non-zero fraction has been read.
		/// </summary>
		static string unitSecond = string.Empty;
		/// <summary>
		/// Each AddCalender overload builds a new DataGridViewCalendarColumn, uses ColumnName as
		/// its Name and appends it after the grid's existing columns; each longer overload sets one
		/// more property on top of what the shorter one sets.
		/// </summary>
		public static void AddCalender(DataGridView dt, string ColumnName)
		{
			DataGridViewCalendarColumn _Column = new DataGridViewCalendarColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			dt.Columns.Add(_Column);
		}
		public static void AddCalender(DataGridView dt, string ColumnName, string Caption)
		{
			DataGridViewCalendarColumn _Column = new DataGridViewCalendarColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			// Caption overwrites the HeaderText set two lines up, so the header shows Caption
			// while the column is still found by ColumnName.
			_Column.HeaderText = Caption;
			dt.Columns.Add(_Column);
		}
		public static void AddCalender(DataGridView dt, string ColumnName, string Caption, bool ReadOnly)
		{
			DataGridViewCalendarColumn _Column = new DataGridViewCalendarColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.ReadOnly = ReadOnly;
			// Typing the column as DateTime lets its cells hold date values rather than text; the
			// two shortest overloads leave ValueType unset.
			_Column.ValueType = typeof(DateTime);
			dt.Columns.Add(_Column);
		}
		public static void AddCalender(DataGridView dt, string ColumnName, string Caption, bool ReadOnly, string Format)
		{
			DataGridViewCalendarColumn _Column = new DataGridViewCalendarColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.ReadOnly = ReadOnly;
			// Format is a .NET format string applied when the cell value is displayed, such as a
			// date pattern.
			_Column.DefaultCellStyle.Format = Format;
			_Column.ValueType = typeof(DateTime);
			dt.Columns.Add(_Column);
		}
		public static void AddCalender(DataGridView dt, string ColumnName, string Caption, bool ReadOnly, string Format, DataGridViewContentAlignment Aligment)
		{
			DataGridViewCalendarColumn _Column = new DataGridViewCalendarColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.ReadOnly = ReadOnly;
			_Column.DefaultCellStyle.Format = Format;
			_Column.DefaultCellStyle.Alignment = Aligment;
			_Column.ValueType = typeof(DateTime);
			dt.Columns.Add(_Column);
		}
		public static void AddCalender(DataGridView dt, string ColumnName, string Caption, bool ReadOnly, string Format, DataGridViewContentAlignment Aligment, bool Visible)
		{
			DataGridViewCalendarColumn _Column = new DataGridViewCalendarColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.ReadOnly = ReadOnly;
			_Column.DefaultCellStyle.Format = Format;
			_Column.ValueType = typeof(DateTime);
			_Column.DefaultCellStyle.Alignment = Aligment;
			// Visible false keeps the column and its values in the grid while hiding it, so code
			// that reads cells by name still finds them.
			_Column.Visible = Visible;
			dt.Columns.Add(_Column);
		}
		/// <summary>
		/// Adds a column the caller has built; the named overloads below follow the same
		/// Name-then-Caption pattern as AddCalender, with HeaderText overwritten by Caption where
		/// one is given.
		/// </summary>
		public static void AddTextBox(DataGridView dt, DataGridViewTextBoxColumn col)
		{
			dt.Columns.Add(col);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			dt.Columns.Add(_Column);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			dt.Columns.Add(_Column);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption, int Width)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = Width;
			dt.Columns.Add(_Column);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption, int Width, bool ReadOnly)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = Width;
			_Column.ReadOnly = ReadOnly;
			dt.Columns.Add(_Column);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption, int Width, bool ReadOnly, string Format)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = Width;
			_Column.ReadOnly = ReadOnly;
			_Column.DefaultCellStyle.Format = Format;
			dt.Columns.Add(_Column);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption, int Width, bool ReadOnly, string Format, DataGridViewContentAlignment Alignment)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = Width;
			_Column.ReadOnly = ReadOnly;
			_Column.DefaultCellStyle.Format = Format;
			_Column.DefaultCellStyle.Alignment = Alignment;
			dt.Columns.Add(_Column);
		}
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption, int Width, bool ReadOnly, string Format, DataGridViewContentAlignment Alignment, int _Type)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = Width;
			_Column.ReadOnly = ReadOnly;
			// _Type picks the cell value type: 0 gives int, 1 gives double, and any other value,
			// such as 2 or -1, gives DateTime.
			if (_Type == 0)
			{
				_Column.ValueType = typeof(int);
			}
			else if (_Type == 1)
			{
				_Column.ValueType = typeof(double);
			}
			else
			{
				_Column.ValueType = typeof(DateTime);
			}
			_Column.DefaultCellStyle.Format = Format;
			_Column.DefaultCellStyle.Alignment = Alignment;
			dt.Columns.Add(_Column);
		}
		/// <summary>
		/// Unlike the overload above, this one sets Visible and leaves the alignment and value type
		/// at their defaults.
		/// </summary>
		public static void AddTextBox(DataGridView dt, string ColumnName, string Caption, int Width, bool ReadOnly, string Format, bool Visible)
		{
			DataGridViewTextBoxColumn _Column = new DataGridViewTextBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = Width;
			_Column.ReadOnly = ReadOnly;
			_Column.DefaultCellStyle.Format = Format;
			_Column.Visible = Visible;
			dt.Columns.Add(_Column);
		}
		public static void AddCheckBox(DataGridView dt, DataGridViewCheckBoxColumn col)
		{
			dt.Columns.Add(col);
		}
		public static void AddCheckBox(DataGridView dt, string ColumnName)
		{
			DataGridViewCheckBoxColumn _Column = new DataGridViewCheckBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			// A ticked cell stores 1 and a cleared one stores 0 when the grid writes back to its
			// data.
			_Column.TrueValue = 1;
			_Column.FalseValue = 0;
			AddCheckBox(dt, _Column);
		}
		public static void AddCheckBox(DataGridView dt, string ColumnName, string Caption)
		{
			DataGridViewCheckBoxColumn _Column = new DataGridViewCheckBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.TrueValue = 1;
			_Column.FalseValue = 0;
			AddCheckBox(dt, _Column);
		}
		public static void AddCheckBox(DataGridView dt, string ColumnName, string Caption, int wdith)
		{
			DataGridViewCheckBoxColumn _Column = new DataGridViewCheckBoxColumn();
			_Column.HeaderText = ColumnName;
			_Column.Name = ColumnName;
			_Column.HeaderText = Caption;
			_Column.Width = wdith;
			_Column.TrueValue = 1;
			_Column.FalseValue = 0;
			AddCheckBox(dt, _Column);
		}
		/// <summary>
		/// Items are added in array order before the column joins the grid, and they become the
		/// cell's choices.
		/// </summary>
		public static void AddComboBox(DataGridView dt, string ColumnName, string[] Items)
		{
			DataGridViewComboBoxColumn _Column = new DataGridViewComboBoxColumn();
			for (int i = 0; i < Items.Length; i++)
			{
				_Column.Items.Add(Items[i]);
			}
			_Column.Name = ColumnName;
			_Column.HeaderText = ColumnName;
			AddComboBox(dt, _Column);
		}
		public static void AddComboBox(DataGridView dt, DataGridViewComboBoxColumn col)
		{
			dt.Columns.Add(col);
		}
		/// <summary>
		/// Binds the drop-down to ds and uses ColumnName as the display text, the stored value and
		/// the grid's data property, so ds must have a column with that name, and bound grid rows
		/// are matched on that name too.
		/// </summary>
		public static void AddComboBox(DataGridView dt, string ColumnName, DataTable ds)
		{
			DataGridViewComboBoxColumn _Column = new DataGridViewComboBoxColumn();
			_Column.Name = ColumnName;
			_Column.HeaderText = ColumnName;
			_Column.DataSource = ds;
			_Column.DisplayMember = ColumnName;
			_Column.ValueMember = ColumnName;
			_Column.DataPropertyName = ColumnName;
			_Column.MaxDropDownItems = 20;
			_Column.AutoComplete = true;
			_Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			// DisplayStyle Nothing, together with DisplayStyleForCurrentCellOnly false, draws
			// every cell without a drop-down button, so the cell looks like text until it is
			// edited.
			_Column.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
			_Column.DisplayStyleForCurrentCellOnly = false;
			_Column.ReadOnly = false;
			dt.Columns.Add(_Column);
		}
		/// <summary>
		/// DisplayMember names the ds column shown in the list, and ValueMember names the ds column
		/// whose value the cell stores.
		/// </summary>
		public static void AddComboBox(DataGridView dt, string ColumnName, DataTable ds, string DisplayMember, string ValueMember)
		{
			DataGridViewComboBoxColumn _Column = new DataGridViewComboBoxColumn();
			_Column.Name = ColumnName;
			_Column.HeaderText = ColumnName;
			_Column.DataSource = ds;
			_Column.DisplayMember = DisplayMember;
			_Column.ValueMember = ValueMember;
			AddComboBox(dt, _Column);
		}
		public static void AddComboBox(DataGridView dt, string ColumnName, string HeaderText, DataTable ds, string DisplayMember, string ValueMember)
		{
			DataGridViewComboBoxColumn _Column = new DataGridViewComboBoxColumn();
			_Column.Name = ColumnName;
			_Column.HeaderText = HeaderText;
			_Column.DataSource = ds;
			_Column.DisplayMember = DisplayMember;
			_Column.ValueMember = ValueMember;
			AddComboBox(dt, _Column);
		}
		/// <summary>
		/// Returns an empty string on success or the exception's message on failure. DataSource is
		/// set first, so when a member name is wrong the combo keeps the new source and the caller
		/// gets the message instead of an exception.
		/// </summary>
		public static string TableToComboBox(ComboBox combo, DataTable table, string Value, string Key)
		{
			string _Error = string.Empty;
			try
			{
				combo.DataSource = table;
				combo.DisplayMember = Value;
				combo.ValueMember = Key;
			}
			catch (Exception err)
			{
				_Error = err.Message;
			}
			return _Error;
		}
		/// <summary>
		/// Columns.Add with only a name creates string-typed columns, and a name already in dt
		/// makes it throw. The same dt instance is filled in place and returned.
		/// </summary>
		public static DataTable CreateTable(DataTable dt, string[] ColumnName)
		{
			for (int i = 0; i < ColumnName.Length; i++)
			{
				dt.Columns.Add(ColumnName[i]);
			}
			return dt;
		}
		/// <summary>
		/// A row is added only when value has one entry per column. A count mismatch, or an
		/// exception from Rows.Add such as a constraint or conversion failure, leaves dt unchanged
		/// without telling the caller.
		/// </summary>
		public static DataTable DataToTable(DataTable dt, object[] value)
		{
			if (dt.Columns.Count != value.Length)
			{
				return dt;
			}
			try
			{
				dt.Rows.Add(value);
			}
			catch (Exception ex)
			{
				string text = ex.Message;
			}
			return dt;
		}
		/// <summary>
		/// Copies the ticked grid rows into table_temp after checking them, and returns that same
		/// table. On first use table_temp gets one string column per grid column, named after it,
		/// so later calls keep appending rows of the same shape. Column 1 is the key compared
		/// against rows already copied, so after an earlier copy each repeat is reported and
		/// skipped. Every cell read here must be non-null, because ToString is called on it
		/// directly.
		/// </summary>
		public static DataTable GetValueChecked(DataGridView dt, DataTable table_temp)
		{
			if (table_temp.Columns.Count == 0)
			{
				string[] columnsName = new string[dt.Columns.Count];
				for (int i1 = 0; i1 < dt.Columns.Count; i1++)
				{
					columnsName[i1] = dt.Columns[i1].Name;
				}
				MyLib.CreateTable(table_temp, columnsName);
			}
			for (int i = 0; i < dt.RowCount; i++)
			{
				if (dt[0, i].Value.ToString() == "True")
				{
					byte Check = 1;
					// The scan covers every copied row and compares text, so a key already present
					// anywhere in the table blocks the row.
					for (int j = 0; j < table_temp.Rows.Count; j++)
					{
						DataRow dr = table_temp.Rows[j];
						if (dr[1].ToString() == dt[1, i].Value.ToString())
						{
							Check = 0;
						}
					}
					if (Check == 1)
					{
						// Column 6 holds the entered quantity and column 3 the ordered quantity. A
						// row is added only when 0 < entered <= ordered, and a non-integer entry
						// makes int.Parse throw.
						if (MyLib.IsString(dt[6, i].Value.ToString()) == true)
						{
							if (int.Parse(dt[6, i].Value.ToString()) > 0)
							{
								if (int.Parse(dt[6, i].Value.ToString()) <= int.Parse(dt[3, i].Value.ToString()))
								{
									// Values go in grid column order, which matches table_temp
									// because its columns were built from the same grid.
									object[] value = new object[dt.Columns.Count];
									for (int z = 0; z < dt.Columns.Count; z++)
									{
										value[z] = dt[z, i].Value;
									}
									MyLib.DataToTable(table_temp, value);
								}
								else
								{
									// Each rejected row shows its own error box and the loop moves
									// on to the next row, so one call can show several boxes.
									MessageBox.Show("Số lượng đã nhập không được lớn hơn số lượng đơn hàng!", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
							}
							else
							{
								MessageBox.Show("Số lượng đã nhập phải là số dương!", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						}
						else
						{
							MessageBox.Show("Số lượng đã nhập không được là chữ!", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
					else
					{
						// Reached when column 1 matches a row already in table_temp.
						MessageBox.Show("Phiếu chuyển đã tồn tại!", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
			return table_temp;
		}
		/// <summary>
		/// Same copy as GetValueChecked but with no quantity checks and no duplicate test, so
		/// ticked rows are appended again on each call; table_temp is filled in place and not
		/// returned.
		/// </summary>
		public static void GetDataChecked(DataGridView dt, DataTable table_temp)
		{
			if (table_temp.Columns.Count == 0)
			{
				string[] columnsName = new string[dt.Columns.Count];
				for (int i1 = 0; i1 < dt.Columns.Count; i1++)
				{
					columnsName[i1] = dt.Columns[i1].Name;
				}
				MyLib.CreateTable(table_temp, columnsName);
			}
			for (int i = 0; i < dt.RowCount; i++)
			{
				if (dt[0, i].Value.ToString() == "True")
				{
					object[] value = new object[dt.Columns.Count];
					for (int z = 0; z < dt.Columns.Count; z++)
					{
						value[z] = dt[z, i].Value;
					}
					MyLib.DataToTable(table_temp, value);
				}
			}
		}
		public static double Total(DataGridView dt, string ColumnName)
		{
			double sumreturn = 0;
			for (int j = 0; j < dt.Rows.Count; j++)
			{
				sumreturn += Convert.ToDouble(dt[ColumnName, j].Value);
			}
			return sumreturn;
		}
		/// <summary>
		/// When Visible is true, only cells whose Visible is true are counted. In both cases
		/// ToString is called on each value, so every cell must hold a value rather than null.
		/// </summary>
		public static double Total(DataGridView dt, string ColumnName, bool Visible)
		{
			double sumreturn = 0;
			for (int j = 0; j < dt.Rows.Count; j++)
			{
				if (Visible == true)
				{
					if (dt[ColumnName, j].Visible == true)
					{
						sumreturn += Convert.ToDouble(dt[ColumnName, j].Value.ToString());
					}
				}
				else
				{
					sumreturn += Convert.ToDouble(dt[ColumnName, j].Value.ToString());
				}
			}
			return sumreturn;
		}
		/// <summary>
		/// Sums only the cells equal to Value, so the result is Value times the number of matching
		/// cells: with Value 5 and cells 5, 3 and 5 it returns 10.
		/// </summary>
		public static double Total(DataGridView dt, string ColumnName, int Value)
		{
			double sumreturn = 0;
			for (int j = 0; j < dt.Rows.Count; j++)
			{
				if (Convert.ToInt32(dt[ColumnName, j].Value) == Value)
				{
					sumreturn += Convert.ToDouble(dt[ColumnName, j].Value.ToString());
				}
			}
			return sumreturn;
		}
		/// <summary>
		/// Sums the cells whose integer value differs from Value: with Value 0 and cells 4, 0 and 6
		/// it returns 10.
		/// </summary>
		public static double TotalOrder(DataGridView dt, string ColumnName, int Value)
		{
			double sumreturn = 0;
			for (int j = 0; j < dt.Rows.Count; j++)
			{
				if (Convert.ToInt32(((dt[ColumnName, j].Value == (object)string.Empty) ? 0 : dt[ColumnName, j].Value)) != Value)
				{
					sumreturn += Convert.ToDouble(dt[ColumnName, j].Value.ToString());
				}
			}
			return sumreturn;
		}
		/// <summary>
		/// Subtracts every cell of the column from NumLeave and returns what is left: 100 with
		/// cells 30 and 20 gives 50. There is no floor, so the result can be negative.
		/// </summary>
		public static double Substract(DataGridView dt, int ColumnIndex, double NumLeave)
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				NumLeave -= double.Parse(dt[ColumnIndex, i].Value.ToString());
			}
			return NumLeave;
		}
		public static DataTable DeleteDataChecked(DataGridView dt, DataTable table_soure)
		{
			// The loop index is reused as the grid row index, so the grid must show the table's
			// DefaultView row for row. A deleted row leaves the view, whether Delete removes it
			// (an Added row) or only marks it, which is why i steps back.
			for (int i = 0; i < table_soure.DefaultView.Count; i++)
			{
				if (dt[0, i].Value.ToString() == "True")
				{
					table_soure.DefaultView[i].Delete();
					i--;
				}
			}
			return table_soure;
		}
		/// <summary>
		/// RowCount is read again on each pass, and i steps back after RemoveAt because the removal
		/// shifts the following rows up one place. Without the step back, the row after each
		/// removed one would be skipped.
		/// </summary>
		public static void RemoveRowsChecked(DataGridView dgv)
		{
			for (int i = 0; i < dgv.RowCount; i++)
			{
				string temp = string.Empty;
				try
				{
					temp = dgv[0, i].Value.ToString();
				}
				catch
				{
					// A cell that cannot be read, such as a tick box never touched, counts as not
					// ticked.
					continue;
				}
				if (temp == "True")
				{
					dgv.Rows.RemoveAt(i);
					i--;
				}
			}
		}
		/// <summary>
		/// Removes rows whose IsChecked cell reads "True" and whose IsSave cell equals IsSave. If
		/// IsChecked cannot be read, temp stays empty and the row is kept. The &amp; operator does
		/// not short-circuit, so IsSave is parsed for every row and each row must hold an integer
		/// there.
		/// </summary>
		public static void RemoveRowsChecked(DataGridView dgv, int IsSave)
		{
			for (int i = 0; i < dgv.RowCount; i++)
			{
				string temp = string.Empty;
				try
				{
					temp = dgv["IsChecked", i].Value.ToString();
				}
				catch (Exception ex)
				{
					string text = ex.Message;
				}
				if (temp == "True" & int.Parse(dgv["IsSave", i].Value.ToString()) == IsSave)
				{
					dgv.Rows.RemoveAt(i);
					i--;
				}
			}
		}
		/// <summary>
		/// Writes 1-based row numbers into the column, so three rows get 1, 2 and 3 and lose
		/// whatever those cells held before.
		/// </summary>
		public static void AddIndex(DataGridView dt, string Column)
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				dt[Column, i].Value = i + 1;
			}
		}
		/// <summary>
		/// Strips every '.', which is the group separator AddCurrency writes: "1.234.567" becomes
		/// "1234567".
		/// </summary>
		public static string RemoveCurrency(object Expression)
		{
			return Expression.ToString().Replace(".", "");
		}
		/// <summary>
		/// Parses the text with the current culture and writes it with de-DE grouping and no
		/// decimals: 1234567 becomes "1.234.567" and 1234.6 rounds to "1.235". Text that cannot be
		/// parsed, or that does not fit a double, returns an empty string.
		/// </summary>
		public static string AddCurrency(object Expression)
		{
			string vReturn = Expression.ToString();
			string ret;
			try
			{
				// A CultureInfo built with new is writable, which is what allows
				// NumberDecimalDigits to be changed on its format.
				CultureInfo german = new CultureInfo("de-DE", false);
				NumberFormatInfo germanFormat = german.NumberFormat;
				germanFormat.NumberDecimalDigits = 0;
				ret = Convert.ToDouble(vReturn).ToString("N", germanFormat);
			}
			catch (ArgumentException)
			{
				ret = string.Empty;
			}
			catch (OverflowException)
			{
				ret = string.Empty;
			}
			catch (FormatException)
			{
				ret = string.Empty;
			}
			return ret;
		}
		/// <summary>
		/// Runs the text through RemoveCurrency and then AddCurrency, so grouped text is regrouped:
		/// "1.234567" becomes "1234567" and then "1.234.567". Every '.' counts as a group separator
		/// here, so "12.5" is formatted as 125.
		/// </summary>
		public static string FormatCurrency(object Expression)
		{
			string vReturn = Expression.ToString();
			vReturn = MyLib.RemoveCurrency(vReturn);
			vReturn = MyLib.AddCurrency(vReturn);
			return vReturn;
		}
		/// <summary>
		/// Splits the number's text at its decimal separator and reads each side with Num2VnStr,
		/// taking the fraction as two digits.
		/// </summary>
		public static string ChangeNum2VnStr(double num)
		{
			string s = num.ToString();
			// A double's text holds at most one of ',' and '.', so the other IndexOf gives -1 and
			// i is the separator's index; with neither present, i is -1. For "12.5", i is 2, s1 is
			// "12", and s2 is the two characters after the point in "12.500", which is "50".
			int i = s.IndexOf(",") + s.IndexOf(".") + 1;
			if (i > 0)
			{
				string s1 = s.Substring(0, i);
				string s2 = (s + "00").Substring(i + 1, 2);
				return MyLib.Num2VnStr(s1) + " và " + MyLib.Num2VnStr(s2) + " xu";
			}
			return MyLib.Num2VnStr(s) + " xu";
		}
		/// <summary>
		/// Example: "00120" gives "120".
		/// </summary>
		public static string RemoveNumberZero(string pnum)
		{
			int i = 0;
			// The last character is always kept, so a string made only of '0's gives "0".
			while (i < pnum.Length - 1 && pnum[i].Equals('0'))
			{
				i++;
			}
			return pnum.Substring(i, pnum.Length - i);
		}
		/// <summary>
		/// Reads a digit string as Vietnamese words, one digit at a time from the left. For each
		/// digit, t is its place in its three-digit group counted from the right (0 units, 1 tens,
		/// 2 hundreds); the digit word comes from mang1, a place word goes into sTemp, and both are
		/// appended. Tracing "21": i 0 gives "Hai" with the tens word "Chục", then i 1 gives "Mốt"
		/// because the previous digit is neither 0 nor 1, so the result is "Hai Chục Mốt".
		/// </summary>
		public static string Num2VnStr(string num)
		{
			string sReturn = string.Empty;
			if (num.Equals(string.Empty))
			{
				sReturn = "Không";
			}
			else
			{
				num = MyLib.RemoveNumberZero(num);
				string[] mang1;
				string[] mang2;
				// mang1 is local to the call. Entries 1, 5 and 0 are rewritten in the switch just
				// before each use, so the form chosen for one digit does not carry over to the
				// next.
				mang1 = new string[]
				{
					"Không",
					"Một",
					"Hai",
					"Ba",
					"Bốn",
					"Năm",
					"Sáu",
					"Bảy",
					"Tám",
					"Chín"
				};
				// Scale words indexed by the group number g computed below; index 0, the last
				// group, has no word.
				mang2 = new string[]
				{
					string.Empty,
					"Nghìn",
					"Triệu",
					"Tỷ"
				};
				// num[0] is read after the zeros are stripped; "0" and "000" are left as "0".
				char pChar = num[0];
				if (pChar.ToString().Equals("-"))
				{
					sReturn = "Âm";
					num = num.Substring(1, num.Length - 1);
				}
				pChar = num[0];
				// A leading '.' left after the sign is dropped, and every character that remains
				// must be a digit, because int.Parse reads each one.
				if (pChar.ToString().Equals("."))
				{
					num = num.Substring(1, num.Length - 1);
				}
				for (int i = 0; i < num.Length; i++)
				{
					string sTemp = string.Empty;
					// For "1234", t runs 0, 2, 1, 0, so the leading 1 is the units place of the
					// thousands group.
					int t = ((num.Length - i - 1) % 3);
					int d = int.Parse(num.Substring(i, 1));
					switch (d)
					{
					case 1:
						// A units 1 after a tens digit other than 0 or 1 takes the "Mốt" form, so
						// "21" ends in "Mốt" while "11" and "01" keep "Một".
						if (t == 0 && 0 < i)
						{
							if (!num.Substring(i - 1, 1).Equals("0") && !num.Substring(i - 1, 1).Equals("1"))
							{
								mang1[1] = "Mốt";
							}
							else
							{
								mang1[1] = "Một";
							}
						}
						else
						{
							// A 1 in the tens place is read as the tens word itself, and the place
							// switch below then adds no "Chục", so "15" gives "Mười Lăm".
							if (t == 1)
							{
								mang1[1] = "Mười";
							}
							else
							{
								mang1[1] = "Một";
							}
						}
						break;
					case 5:
						// A units 5 after any non-zero digit takes the "Lăm" form, as in "15" and
						// "25"; after a 0, as in "105", it stays "Năm".
						if (t == 0 && i > 0)
						{
							if (!num.Substring(i - 1, 1).Equals("0"))
							{
								mang1[5] = "Lăm";
							}
							else
							{
								mang1[5] = "Năm";
							}
						}
						else
						{
							mang1[5] = "Năm";
						}
						break;
					case 0:
						// A zero is normally silent. It is read as "Không" on its own only for the
						// number 0, as "Lẻ" in the tens place when the units digit is not 0 (the
						// middle of "105"), and as "Không" in the hundreds place when either of
						// the next two digits is not 0. The look-ahead at i+1 and i+2 stays in
						// range because t counts the digits left in the group.
						mang1[0] = string.Empty;
						if (t == 0 && num.Length.Equals(1))
						{
							mang1[0] = "Không";
						}
						else
						{
							if (t == 1)
							{
								if (num.Substring(i + 1, 1) != "0")
								{
									mang1[0] = "Lẻ";
								}
							}
							else
							{
								if (t == 2)
								{
									if (!num.Substring(i + 1, 1).Equals("0") || !num.Substring(i + 2, 1).Equals("0"))
									{
										mang1[0] = "Không";
									}
								}
							}
						}
						break;
					}
					int g;
					switch (t)
					{
					case 2:
						// The first digit always gets the hundreds word; a later hundreds digit
						// gets it only when its group is not all zeros.
						if (i == 0)
						{
							sTemp = "Trăm";
						}
						else
						{
							if (num.Substring(i, 1) != "0" || num.Substring(i + 1, 1) != "0" || num.Substring(i + 2, 1) != "0")
							{
								sTemp = "Trăm";
							}
						}
						break;
					case 1:
						// The tens word is added for digits 2 to 9, because a 1 is already said as
						// the tens word and a 0 is silent or "Lẻ".
						if (!num.Substring(i, 1).Equals("0") && !num.Substring(i, 1).Equals("1"))
						{
							sTemp = "Chục";
						}
						break;
					default:
						// At a units place num.Length - i equals 3g + 1, so g is the number of
						// groups to the right: "1234" at i 0 gives g 1 and "Nghìn". Above 3, g
						// wraps with %3, so the first group of a 13-digit number gets index 1
						// again.
						g = ((num.Length - i) / 3);
						if (g > 3)
						{
							g %= 3;
						}
						// After the first three digits, the scale word is left out when the
						// group's three digits are all 0, as with the thousands group of
						// "1000000".
						if (i > 2)
						{
							if (!num.Substring(i - 2, 1).Equals("0") || !num.Substring(i - 1, 1).Equals("0") || !num.Substring(i, 1).Equals("0") || i.Equals(num.Length))
							{
								sTemp = mang2[g];
							}
						}
						else
						{
							sTemp = mang2[g];
						}
						break;
					}
					// sReturn is trimmed before each append and again at the end, so silent digits
					// and empty place words leave no extra spaces.
					if (mang1[d] == string.Empty)
					{
						sReturn = sReturn.Trim() + " " + sTemp;
					}
					else
					{
						sReturn = sReturn.Trim() + " " + mang1[d] + " " + sTemp;
					}
				}
			}
			return sReturn.Trim();
		}
		/// <summary>
		/// Read by ToText after the integer part of the number.
		/// </summary>
		public static string CurrencySymbol
		{
			get
			{
				return MyLib.currencySymbol;
			}
			set
			{
				MyLib.currencySymbol = value;
			}
		}
		/// <summary>
		/// Sets the field that chooses the ToText branch.
		/// </summary>
		public static string Currency
		{
			get
			{
				return MyLib.currency;
			}
			set
			{
				MyLib.currency = value;
			}
		}
		public static string UnitSecond
		{
			get
			{
				return MyLib.unitSecond;
			}
			set
			{
				MyLib.unitSecond = value;
			}
		}
		#region Doc so
		/// <summary>
		/// The numeric overloads turn their value into text with the current culture and pass it to
		/// the string overload, which uses EnumCurrency.VND.
		/// </summary>
		public static string ToText(int Expression)
		{
			return MyLib.ToText(Expression.ToString());
		}
		public static string ToText(double Expression)
		{
			return MyLib.ToText(Expression.ToString());
		}
		public static string ToText(decimal Expression)
		{
			return MyLib.ToText(Expression.ToString());
		}
		public static string ToText(object Expression)
		{
			return MyLib.ToText(Expression.ToString());
		}
		public static string ToText(string Expression)
		{
			return MyLib.ToText(Expression, EnumCurrency.VND);
		}
		/// <summary>
		/// cur only chooses between USD, handled by PrivateToTextUSD, and everything else; for
		/// everything else, the branch and the words come from the static currency, currencySymbol
		/// and unitSecond fields. The current culture's group separators are removed, IsNumeric
		/// checks the text with invariant rules, and the text is split at the current culture's
		/// decimal separator. With '.' as that separator and the default symbol, "12.05" gives
		/// "Mười Hai VND lẻ Năm".
		/// </summary>
		public static string ToText(string Expression, EnumCurrency cur)
		{
			if (cur == EnumCurrency.USD)
			{
				return PrivateToTextUSD(Expression);
			}
			NumberFormatInfo vn = CultureInfo.CurrentCulture.NumberFormat;
			Expression = Expression.Replace(vn.NumberGroupSeparator, "");
			if (!IsNumeric(Expression))
			{
				return "Không phải là số !";
			}
			// Temp[0] is the integer part, and Temp[1], when present, holds the fraction digits.
			string[] Temp = Expression.Split(Convert.ToChar(vn.NumberDecimalSeparator));
			if (currency == "VND")
			{
				Expression = mBoCachDocSo(Temp[0]);
				// A fraction of zeros only, such as the .00 of a decimal amount, is not read.
				if (Temp.Length > 1 && Temp[1].Trim('0').Length > 0)
				{
					string TempDec = Temp[1];
					// Only the first three fraction digits are read. A leading 0 puts "lẻ" after
					// the symbol and then reads the rest, with "không" standing for a second 0.
					// Otherwise "và" joins the symbol to the digits read as one number, so a
					// fraction of 125 is read as the number 125.
					if (TempDec.Length >= 3)
					{
						if (TempDec[0] == '0')
						{
							Expression = Expression + " " + currencySymbol + " lẻ";
							if (TempDec[1] == '0')
							{
								Expression = Expression + " không " + mBoCachDocSo(TempDec[2].ToString());
							}
							else
							{
								Expression = Expression + " " + mBoCachDocSo(TempDec.Substring(1, 2));
							}
						}
						else
						{
							Expression = Expression + " " + currencySymbol + " và " + mBoCachDocSo(TempDec.Substring(0, 3));
						}
					}
					else if (TempDec.Length == 2)
					{
						if (TempDec[0] == '0')
						{
							Expression = Expression + " " + currencySymbol + " lẻ";
							if (TempDec[1] == '0')
							{
								Expression = Expression + mBoCachDocSo(TempDec[1].ToString());
							}
							else
							{
								Expression = Expression + " " + mBoCachDocSo(TempDec.Substring(1, 1));
							}
						}
						else
						{
							Expression = Expression + " " + currencySymbol + " và " + mBoCachDocSo(TempDec.Substring(0, 2));
						}
					}
					else
					{
						// A single fraction digit is read as a number on its own, after "và".
						Expression = Expression + " " + currencySymbol + " và " + mBoCachDocSo(TempDec[0].ToString());
					}
				}
				else
				{
					Expression = Expression + " " + currencySymbol;
				}
				// Upper-cases only the first character; the rest keep the case the word helpers
				// gave them.
				if (Expression.Length > 1)
				{
					Expression = Expression[0].ToString().ToUpper() + Expression.Substring(1);
				}
				return Expression;
			}
			else
			{
				// Reads the number the same way as the VND branch; the only difference is that
				// unitSecond is appended after a non-zero fraction.
				Expression = mBoCachDocSo(Temp[0]);
				if (Temp.Length > 1 && Temp[1].Trim('0').Length > 0)
				{
					string TempDec = Temp[1];
					if (TempDec.Length >= 3)
					{
						if (TempDec[0] == '0')
						{
							Expression = Expression + " " + currencySymbol + " lẻ";
							if (TempDec[1] == '0')
							{
								Expression = Expression + " không " + mBoCachDocSo(TempDec[2].ToString());
							}
							else
							{
								Expression = Expression + " " + mBoCachDocSo(TempDec.Substring(1, 2));
							}
						}
						else
						{
							Expression = Expression + " " + currencySymbol + " và " + mBoCachDocSo(TempDec.Substring(0, 3));
						}
					}
					else if (TempDec.Length == 2)
					{
						if (TempDec[0] == '0')
						{
							Expression = Expression + " " + currencySymbol + " lẻ";
							if (TempDec[1] == '0')
							{
								Expression = Expression + mBoCachDocSo(TempDec[1].ToString());
							}
							else
							{
								Expression = Expression + " " + mBoCachDocSo(TempDec.Substring(1, 1));
							}
						}
						else
						{
							Expression = Expression + " " + currencySymbol + " và " + mBoCachDocSo(TempDec.Substring(0, 2));
						}
					}
					else
					{
						Expression = Expression + " " + currencySymbol + " và " + mBoCachDocSo(TempDec.Substring(0, 1));
					}
					Expression = Expression + " " + unitSecond;
				}
				else
				{
					Expression = Expression + " " + currencySymbol;
				}
				if (Expression.Length > 1)
				{
					Expression = Expression[0].ToString().ToUpper() + Expression.Substring(1); ;
				}
				return Expression;
			}
		}
		/// <summary>
		/// Reads an integer string group by group. The string is parsed as Int64 and rewritten with
		/// "#,##0", so the current culture's group separator splits it into groups of up to three
		/// digits: "1234567" becomes 1, 234 and 567. Within a group, each digit gets a digit word
		/// from the four-argument overload and a place word from the three-argument overload, so
		/// "234" gives "Hai trăm Ba mươi Bốn". Text that is not an integer, or that does not fit
		/// Int64, returns the exception's message instead of words.
		/// </summary>
		private static string mBoCachDocSo(string str)
		{
			string Retu = string.Empty;
			string pload1 = string.Empty;
			string pload2 = string.Empty;
			NumberFormatInfo vn;
			try
			{
				vn = CultureInfo.CurrentCulture.NumberFormat;
				str = Convert.ToInt64(str).ToString("#,##0");
			}
			catch (ArgumentException ae)
			{
				return ae.Message;
			}
			catch (OverflowException oe)
			{
				return oe.Message;
			}
			catch (FormatException fe)
			{
				return fe.Message;
			}
			// When the number has more than three groups, the leading groups go into pload1 and
			// the last three go into pload2. The two parts are then joined with " tỷ ". A group of
			// three zeros is skipped with its scale word.
			string[] smang = str.Split(Convert.ToChar(vn.NumberGroupSeparator));
			int i = 0;
			for (; i < smang.Length - 3; i++)
			{
				string items = smang[i];
				if (!items.Equals("000"))
				{
					for (int j = 0; j < items.Length; j++)
					{
						char ChItem = items[j];
						if (j < items.Length - 1)
						{
							// A tens digit of 1 is said by the place word alone, "mười", with no
							// digit word before it.
							if (int.Parse(Convert.ToString(ChItem)) == 1 && items.Length - j - 1 == 1)
							{
								pload1 = pload1 + " " + mBoCachDocSo(items.Length - j - 1, ChItem, items[j + 1]);
							}
							else
							{
								pload1 = pload1 + " " + mBoCachDocSo(ChItem, '0', j, items.Length) + " " + mBoCachDocSo(items.Length - j - 1, ChItem, items[j + 1]);
							}
						}
						else
						{
							// The last digit passes the digit before it, which decides the "Mốt"
							// and "Lăm" forms; a one-digit group passes '0' instead.
							if (items.Length == 1)
							{
								pload1 = pload1 + " " + mBoCachDocSo(ChItem, '0', j, items.Length) + " " + mBoCachDocSo(items.Length - j - 1, ChItem, '0');
							}
							else
							{
								pload1 = pload1 + " " + mBoCachDocSo(ChItem, items[j - 1], j, items.Length) + " " + mBoCachDocSo(items.Length - j - 1, ChItem, '0');
							}
						}
					}
					pload1 = pload1.Trim();
					// mBoCachDocSo(int) maps the remaining group count to a scale word: 1 gives
					// "nghìn" and 2 gives "triệu". Counts of 3 and above repeat that cycle, and
					// the "tỷ" of count 3 comes from the join below.
					pload1 = pload1 + " " + mBoCachDocSo(smang.Length - i - 1);
				}
			}
			// The last three groups, or all groups of a shorter number, go into pload2, each
			// followed by its scale word; an exception here returns null.
			for (; i < smang.Length; i++)
			{
				string _items;
				try
				{
					_items = smang[i];
					if (!_items.Equals("000"))
					{
						for (int j = 0; j < _items.Length; j++)
						{
							char _ChItem = _items[j];
							if (j < _items.Length - 1)
							{
								if (int.Parse(Convert.ToString(_ChItem)) == 1 && _items.Length - j - 1 == 1)
								{
									pload2 = pload2 + " " + mBoCachDocSo(_items.Length - j - 1, _ChItem, _items[j + 1]);
								}
								else
								{
									pload2 = pload2 + " " + mBoCachDocSo(_ChItem, '0', j, _items.Length) + " " + mBoCachDocSo(_items.Length - j - 1, _ChItem, _items[j + 1]);
								}
							}
							else
							{
								if (_items.Length == 1)
								{
									pload2 = pload2 + " " + mBoCachDocSo(_ChItem, '0', j, _items.Length) + " " + mBoCachDocSo(_items.Length - j - 1, _ChItem, '0');
								}
								else
								{
									pload2 = pload2 + " " + mBoCachDocSo(_ChItem, _items[j - 1], j, _items.Length) + " " + mBoCachDocSo(_items.Length - j - 1, _ChItem, '0');
								}
							}
						}
						pload2 = pload2.Trim();
						pload2 = pload2 + " " + mBoCachDocSo(smang.Length - i - 1);
					}
				}
				catch (Exception)
				{
					return null;
				}
			}
			// For "1234567890" the groups are 1, 234, 567 and 890. The first loop reads "Một" with
			// an empty scale word, and the join puts " tỷ " between it and the words for the last
			// three groups.
			Retu = pload1.Trim() + ((pload1.Equals(string.Empty)) ? " " : " tỷ ") + pload2;
			Retu = Retu.Trim();
			return Retu;
		}
		/// <summary>
		/// Returns the word for the digit ChSo, where ChTen is the digit before it and SoLuong is
		/// its index in a group of TongSo digits. The "Mốt" form applies only at the last index
		/// after a digit above 1, and "Lăm" only at the last index after a non-zero digit. A 0
		/// gives "không" only at index 0, as in the inner group "034".
		/// </summary>
		private static string mBoCachDocSo(char ChSo, char ChTen, int SoLuong, int TongSo)
		{
			switch (int.Parse(Convert.ToString(ChSo)))
			{
			case 0:
				if (SoLuong >= 1)
				{
					return string.Empty;
				}
				return "không";
			case 1:
				if (SoLuong == TongSo - 1 && int.Parse(Convert.ToString(ChTen)) > 1)
				{
					return "Mốt";
				}
				return "Một";
			case 2:
				return "Hai";
			case 3:
				return "Ba";
			case 4:
				return "Bốn";
			case 5:
				if (SoLuong == TongSo - 1 && !ChTen.Equals('0'))
				{
					return "Lăm";
				}
				return "Năm";
			case 6:
				return "Sáu";
			case 7:
				return "Bảy";
			case 8:
				return "Tám";
			case 9:
				return "Chín";
			default:
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns the place word for a digit with SoLuong digits after it in its group; ChTen is
		/// that digit and ChOTruoc is the digit after it. In the tens place, 1 gives "mười", 0
		/// before 0 gives nothing, 0 before a non-zero digit gives "lẻ", and 2 to 9 give "mươi".
		/// </summary>
		private static string mBoCachDocSo(int SoLuong, char ChTen, char ChOTruoc)
		{
			switch (SoLuong)
			{
			case 0:
				return string.Empty;
			case 1:
				if (int.Parse(Convert.ToString(ChTen)) == 1)
				{
					return "mười";
				}
				else
				{
					if (int.Parse(Convert.ToString(ChTen)) == 0 && int.Parse(Convert.ToString(ChOTruoc)) == 0)
					{
						return string.Empty;
					}
					else
					{
						if (int.Parse(Convert.ToString(ChTen)) == 0 && int.Parse(Convert.ToString(ChOTruoc)) != 0)
						{
							return "lẻ";
						}
					}
				}
				return "mươi";
			case 2:
				return "trăm";
			default:
				return string.Empty;
			}
		}
		/// <summary>
		/// A count of 0, meaning the last group, adds no word.
		/// </summary>
		private static string mBoCachDocSo(int SoLuong)
		{
			switch (SoLuong)
			{
			case 0:
				return string.Empty;
			case 1:
				return "nghìn";
			case 2:
				return "triệu";
			case 3:
				return string.Empty;
			case 4:
				return "nghìn";
			case 5:
				return "triệu";
			default:
				return string.Empty;
			}
		}
		/// <summary>
		/// Applies the same separator strip and IsNumeric check as ToText, then Convert.ToDecimal
		/// with the current culture.
		/// </summary>
		private static string PrivateToTextUSD(string Expression)
		{
			NumberFormatInfo vn = CultureInfo.CurrentCulture.NumberFormat;
			Expression = Expression.Replace(vn.NumberGroupSeparator, "");
			if (!IsNumeric(Expression))
			{
				return "Không phải là số !";
			}
			return PrivateToTextUSD(Convert.ToDecimal(Expression));
		}
		/// <summary>
		/// Reads an amount in English. The absolute value is written with two decimals and
		/// left-padded to 15 characters, which splits into five 3-character slices: billions,
		/// millions, thousands, units, and the decimal separator with the cents. Each slice is read
		/// as hundreds plus its last two digits, then its scale word from bnums. For 1234.56 the
		/// slices are "  1", "234" and ".56", read as one thousand, two Hundred thirty four, and
		/// "and" fifty six cent.
		/// </summary>
		private static string PrivateToTextUSD(decimal Expression)
		{
			NumberFormatInfo vn = CultureInfo.CurrentCulture.NumberFormat;
			string Ret = null, Temp = null, slice = null, Target = null;
			int sliceNumber = default(int);
			long imod = 0;
			long mmod = 0;
			long cmod = 0;
			long nModCom = 0;
			if (Expression == 0m)
			{
				Temp = "Zero";
			}
			else
			{
				string[] nums = new string[20] {
					"zero",
					"one",
					"two",
					"three",
					"four",
					"five",
					"six",
					"seven",
					"eight",
					"nine",
					"ten",
					"eleven",
					"twelve",
					"thirteen",
					"fourteen",
					"fifteen",
					"sixteen",
					"seventeen",
					"eighteen",
					"nineteen"
				};
				string[] fnums = new string[10] {
					"zero",
					"zero",
					"twenty",
					"thirty",
					"forty",
					"fifty",
					"sixty",
					"seventy",
					"eighty",
					"ninety"
				};
				string[] bnums = new string[6] {
					"",
					"billion",
					"million",
					"thousand",
					"",
					"cent"
				};
				if (Expression < 0)
				{
					Temp = "negative" + new string(' ', 1);
				}
				else
				{
					Temp = new string(' ', 0);
				}
				// The 15-character window holds 12 integer digits plus the separator and two cents
				// digits.
				Ret = Math.Abs(Expression).ToString("0.00");
				string padded = new string(' ', 12) + Ret;
				Ret = padded.Substring(padded.Length - 15);
				string vn_dec_separator = vn.NumberDecimalSeparator + "00";
				for (sliceNumber = 1; sliceNumber <= 5; sliceNumber++)
				{
					slice = Ret.Substring(sliceNumber * 3 - 2 - 1, 3);
					// An all-space slice lies left of the number and adds nothing.
					if (slice != new string(' ', 3))
					{
						if (slice == "000")
						{
							if (sliceNumber == 4 && Math.Abs(Expression) > 1)
							{
								Target = bnums[4] + new string(' ', 1);
							}
							else
							{
								Target = new string(' ', 0);
							}
						}
						else if (slice == vn_dec_separator)
						{
							// Cents of 00 are read as "zero" with no cent word.
							Target = "zero";
						}
						else
						{
							// Conversion.Val reads a space or the separator as 0, so a padded
							// slice such as "  1" gives hundreds 0, tens 0 and units 1, and the
							// cents slice always gives hundreds 0.
							cmod = Convert.ToInt64(Microsoft.VisualBasic.Conversion.Val(slice.Substring(0, 1)));
							//lay hang tram
							mmod = Convert.ToInt64(Microsoft.VisualBasic.Conversion.Val(slice.Substring(1, 1)));
							//lay hang chuc
							imod = Convert.ToInt64(Microsoft.VisualBasic.Conversion.Val(slice.Substring(slice.Length - 1)));
							//lay hang dan vi
							nModCom = Convert.ToInt64(Microsoft.VisualBasic.Conversion.Val(slice.Substring(slice.Length - 2)));
							if (cmod == 0)
							{
								Target = new string(' ', 0);
							}
							else
							{
								Target = nums[cmod] + new string(' ', 1) + "Hundred" + new string(' ', 1);
								// After a hundreds word, "and" comes before a remainder from 1 to
								// 20, as in one Hundred and five.
								if (nModCom > 0 & nModCom < 21)
								{
									Target = Target + "and" + new string(' ', 1);
								}
							}

							// The cents slice is preceded by "and" when the whole amount is above
							// 1.
							if (sliceNumber == 5 && Math.Abs(Expression) > 1)
							{
								Target = "and" + new string(' ', 1) + Target;
							}

							// Remainders 1 to 19 come straight from nums; 20 and above take the
							// tens word from fnums and, when the units digit is not 0, its word.
							if (nModCom < 20 & nModCom > 0)
							{
								Target = Target + nums[nModCom] + new string(' ', 1);
							}

							else if (nModCom >= 20)
							{
								Target = Target + fnums[mmod] + new string(' ', 1);
								//xac lap dinh dang "Twenty,Fifty,Seventy....."
								if (imod > 0)
								{
									Target = Target + nums[imod] + new string(' ', 1);
								}
							}
							Target = Target + bnums[sliceNumber] + new string(' ', 1);
						}
						Temp = Temp + Target;
					}
				}
			}
			// Only the first letter is upper-cased.
			return Temp.Substring(0, 1).ToUpper() + Temp.Substring(1);
		}
		#endregion
		/// <summary>
		/// True only for non-empty text that double.TryParse accepts with NumberStyles.Any and the
		/// current culture: "12" gives true, while "abc" and "" give false. GetValueChecked calls
		/// it before int.Parse.
		/// </summary>
		public static bool IsString(string str)
		{
			if (str.Length != 0)
			{
				try
				{
					double dCheck = 0;
					if (double.TryParse(str, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out dCheck))
						return true;
					else
						return false;
				}
				catch
				{
					return false;
				}
			}
			else
				return false;
		}
		/// <summary>
		/// Uses invariant rules, so '.' is the decimal point and ',' a group separator whatever the
		/// current culture is. Convert.ToString turns null into an empty string, which gives false.
		/// </summary>
		public static bool IsNumeric(object Expression)
		{

			double retNum;

			return Double.TryParse(Convert.ToString(Expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
		}
		/// <summary>
		/// Counts exact matches: '/' in "1/2/2000" gives 2.
		/// </summary>
		public static int CountCharInString(char vChar, string vString)
		{
			int i = 0;
			for (int j = 0; j < vString.Length; j++)
			{
				if (vChar == vString[j])
					i += 1;
			}
			return i;
		}
		/// <summary>
		/// Accepts any text IsNumeric accepts, such as a year on its own. With one '/' it reads
		/// month/year with the month from 0 to 12; with two it reads day/month/year, where 0 is
		/// allowed in each part. Months 2, 4, 6, 9 and 11 stop at day 30, and February stops at 29
		/// when the year divides by 4, otherwise at 28. A leading '/' or any other number of
		/// slashes gives false.
		/// </summary>
		public static bool IsBirthDay(string vDate)
		{

			if (MyLib.IsNumeric(vDate) == true)
				return true;
			string[] vTemp = new string[] { string.Empty, string.Empty, string.Empty };
			if (vDate.IndexOf('/') == 0)
				return false;
			int i = MyLib.CountCharInString('/', vDate);
			if (i == 1)
			{
				vTemp = vDate.Split('/');
				// The | operator evaluates every test, and each part must pass IsNumeric before
				// Convert.ToInt32 reads it.
				if (!IsNumeric(vTemp[0]) | !IsNumeric(vTemp[1]))
					return false;
				i = Convert.ToInt32(vTemp[0]);
				if (i < 0 | i > 12)
					return false;
				i = Convert.ToInt32(vTemp[1]);
				if (i < 0)
					return false;
			}
			else if (i == 2)
			{
				vTemp = vDate.Split('/');
				if (!IsNumeric(vTemp[0]) | !IsNumeric(vTemp[1]) | !IsNumeric(vTemp[2]))
					return false;
				i = Convert.ToInt32(vTemp[2]);
				if (i < 0)
					return false;
				i = Convert.ToInt32(vTemp[1]);
				int j = i;
				if (i < 0 | i > 12)
					return false;
				i = Convert.ToInt32(vTemp[0]);
				if (i < 0 | i > 31)
					return false;
				if (j <= 7 & j % 2 == 0 & i > 30)
					return false;
				if (j > 8 & j % 2 != 0 & i > 30)
					return false;
				if (j == 2)
				{
					if (Convert.ToInt32(vTemp[2]) % 4 == 0)
					{
						if (i > 29)
							return false;
					}
					else if (i > 28)
						return false;
				}
			}
			else
				return false;
			return true;

		}
		/// <summary>
		/// Checks d/M/y text with the same month rules as IsBirthDay, but every part must be at
		/// least 1: "29/2/2024" passes, while "30/2/2024" and "31/4/2000" fail. ToDate depends on
		/// this day-month-year order.
		/// </summary>
		public static bool IsDate(string vDate)
		{
			string[] vTemp = new string[] { string.Empty, string.Empty, string.Empty };
			if (vDate.IndexOf('/') == 0)
				return false;
			int i = MyLib.CountCharInString('/', vDate);
			if (i == 2)
			{
				vTemp = vDate.Split('/');
				if (!IsNumeric(vTemp[0]) | !IsNumeric(vTemp[1]) | !IsNumeric(vTemp[2]))
					return false;
				i = Convert.ToInt32(vTemp[2]);
				if (i < 1)
					return false;
				i = Convert.ToInt32(vTemp[1]);
				int j = i;
				if (i < 1 | i > 12)
					return false;
				i = Convert.ToInt32(vTemp[0]);
				if (i < 1 | i > 31)
					return false;
				if (j <= 7 & j % 2 == 0 & i > 30)
					return false;
				if (j > 8 & j % 2 != 0 & i > 30)
					return false;
				if (j == 2)
				{
					if (Convert.ToInt32(vTemp[2]) % 4 == 0)
					{
						if (i > 29)
							return false;
					}
					else if (i > 28)
						return false;
				}
			}
			else
				return false;
			return true;

		}
		/// <summary>
		/// Requires exactly one '@' that is neither first nor last, then the pattern: a local part
		/// of word characters, dots and hyphens, a domain label, and one or more suffixes made of a
		/// dot and two or three word characters. After that, a trailing '.', any "..", or any
		/// character other than an ASCII letter, digit, '@', '.' or '_' makes the result false.
		/// </summary>
		public static bool IsValidEmailAddress(string sEmail)
		{
			if (sEmail == null) return false;
			int nFirstAT = sEmail.IndexOf('@');
			int nLastAT = sEmail.LastIndexOf('@');
			if ((nFirstAT > 0) && (nLastAT == nFirstAT) && (nFirstAT < (sEmail.Length - 1)))
			{
				bool isValid = Regex.IsMatch(sEmail, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
				if (isValid)
				{
					if (sEmail[sEmail.Length - 1] == '.')
					{
						isValid = false;
					}

					if (sEmail.IndexOf("..") != -1)
					{
						isValid = false;
					}

					for (int i = 0; i < sEmail.Length; i++)
					{
						if
							((sEmail[i] < 'A' ||
							sEmail[i] > 'Z') &&
							(sEmail[i] < 'a' ||
							sEmail[i] > 'z') &&
							(sEmail[i] < '0' ||
							sEmail[i] > '9') &&
							(sEmail[i] != '@') &&
							(sEmail[i] != '.') &&
							(sEmail[i] != '_'))
						{
							isValid = false;
							break;
						}
					}
				}

				return isValid;
			}

			return false;
		}
		/// <summary>
		/// Returns the d/M/y date at midnight when IsDate accepts the text; null, or text that
		/// IsDate rejects, gives DateTime.Now. For "5/3/2020" the parts map to year 2020, month 3
		/// and day 5.
		/// </summary>
		public static DateTime ToDate(object Expression)
		{
			DateTime vReturn;
			vReturn = new DateTime();
			vReturn = DateTime.Now;
			if (Expression != null)
			{
				string s = Expression.ToString();
				if (MyLib.IsDate(s))
				{
					string[] vTemp = new string[] { "", "", "" };
					vTemp = s.Split('/');
					vReturn = new DateTime(int.Parse(vTemp[2]), int.Parse(vTemp[1]), int.Parse(vTemp[0]));
				}
			}
			else
				return vReturn;
			return vReturn;
		}
		/// <summary>
		/// Removes every '.' first, then parses with the current culture: "1.234.567" gives
		/// 1234567.
		/// </summary>
		public static double ToDouble(object expression)
		{
			return Convert.ToDouble(RemoveCurrency(expression.ToString()));
		}
		public static int ToInt(object expression)
		{
			return Convert.ToInt32(RemoveCurrency(expression.ToString()));
		}
		/// <summary>
		/// Only 1 maps to true; 0, 2 and every other value give false.
		/// </summary>
		public static bool Byte_2_Bool(byte a)
		{
			if (a == 1)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Works like TableToComboBox but for a ListBox: it returns an empty string on success and
		/// the exception's message otherwise.
		/// </summary>
		public static string TableToListBox(ListBox listbox, DataTable table, string Value, string Key)
		{
			string _Error = string.Empty;
			try
			{
				listbox.DataSource = table;
				listbox.DisplayMember = Value;
				listbox.ValueMember = Key;
			}
			catch (Exception err)
			{
				_Error = err.Message;
			}
			return _Error;
		}
		public static int BoolToInt(bool Expression)
		{
			if (Expression == true)
			{
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// Returns everything before the last space: "ab cd ef" gives "ab cd", and text with no
		/// space gives an empty string.
		/// </summary>
		public static string Get_FirstName(string sFullName)
		{
			string sTemp = string.Empty;
			int nTemp = sFullName.LastIndexOf(' ');
			if (nTemp != -1)
			{
				sTemp = sFullName.Substring(0, nTemp);
			}
			return sTemp;
		}
		/// <summary>
		/// Returns everything from the last space to the end, the space included: "ab cd ef" gives
		/// " ef", and text with no space gives an empty string.
		/// </summary>
		public static string Get_LastName(string sFullName)
		{
			string sTemp = string.Empty;
			int nTemp = sFullName.LastIndexOf(' ');
			if (nTemp != -1)
			{
				sTemp = sFullName.Substring(nTemp, sFullName.Length - nTemp);
			}
			return sTemp;
		}
		/// <summary>
		/// Lower-cases the text, then upper-cases the first character and each non-space character
		/// that follows a whitespace character which itself follows a non-space one: "ab CD" gives
		/// "Ab Cd". The third character of each non-overlapping match is the one changed.
		/// </summary>
		public static string ToTitleCase(string str)
		{
			if (str.Length == 0)
				return str;
			str = str.ToLower();
			char[] strarr = str.ToCharArray();
			strarr[0] = char.ToUpper(strarr[0]);
			foreach (Match myMatch in Regex.Matches(str, @"(\S\s\S)"))
			{
				strarr[myMatch.Index + 2] = myMatch.Value.ToUpper()[2];
			}
			return new string(strarr);
		}
		/// <summary>
		/// A character equal to its own lower case, including digits and punctuation, is passed to
		/// ToUpper, which leaves caseless characters unchanged: "aB1" gives "Ab1".
		/// </summary>
		public static string ToToggleCase(string str)
		{
			string result = string.Empty;
			foreach (char Ch in str)
			{
				string temp = Ch.ToString();
				if (temp == temp.ToLower())
				{
					result += temp.ToUpper();
				}
				else
				{
					result += temp.ToLower();
				}

			}
			return result;
		}
		/// <summary>
		/// With rightToLeft, startIndex counts from the end, so inserting "X" into "abcdef" at 2
		/// gives "abcdXef". A negative startIndex reaches string.Insert unchanged, and
		/// string.Insert throws.
		/// </summary>
		public static String Insert(String input, String value, Int32 startIndex, Boolean rightToLeft)
		{
			// If we're working from right-to-left
			if (rightToLeft)
			{
				if (startIndex > input.Length)
				{
					// Force startIndex to beginning of string if larger than the String length.
					// Since we're working backwards, beginning of input = 0.
					startIndex = 0;
				}
				else
				{
					// Begin working from right-to-left by substracting
					// the startIndex from the length of the input String.
					startIndex = input.Length - startIndex;
				}
			}
			else if (startIndex > input.Length)
			{
				// Force startIndex to end of string if larger than the String length.
				// Since we're working forwards, end of input = input.Length.
				startIndex = input.Length;
			}

			return input.Insert(startIndex, value);
		}
		/// <summary>
		/// Removes a specified number of characters from a specified position in a String.
		/// </summary>
		public static String Remove(String input, Int32 startIndex, Int32 count, Boolean rightToLeft)
		{
			try
			{
				// If we're working from right-to-left
				if (rightToLeft)
				{
					if (startIndex > input.Length)
					{
						// Force startIndex to beginning of string if larger than the String length.
						// Since we're working backwards, beginning of input = 0.
						startIndex = 0;
					}
					else
					{
						// Begin working from right-to-left by substracting
						// the startIndex from the length of the input String.
						startIndex = input.Length - startIndex - count;
					}
				}
				else if (startIndex > input.Length)
				{
					// Force startIndex to end of string if larger than the String length.
					// Since we're working forwards, end of input = input.Length.
					startIndex = input.Length;
				}

				// Example with rightToLeft: "abcdef" with startIndex 1 and count 2 gives start 3
				// and the result "abcf". After clamping, a start plus count that runs past the end
				// still makes string.Remove throw.
				startIndex = (startIndex < 0 ? 0 : startIndex);
				if (count > input.Length)
				{
					// Force count to input.Length
					count = input.Length;
				}
				else
				{
					count = (count < 0 ? 0 : count);
				}

				return input.Remove(startIndex, count);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Modifies and returns a specified string by replacing all occurrences of a specified new string.
		/// </summary>
		public static String Replace(String input, String oldValue, String newValue, Boolean matchCase)
		{
			// oldValue is used as a regular expression and newValue as a substitution pattern, so
			// metacharacters act as such: replacing "." with "-" in "a.b" gives "---".
			RegexOptions options = RegexOptions.None;
			if (!matchCase)
				options = RegexOptions.IgnoreCase;

			Regex regEx = new Regex(oldValue, options);

			input = regEx.Replace(input, newValue);

			return input;
		}
		public static string RejectMarks(string text)
		{
			if (text.Length == 0)
				return text;

			// Only lower-case marked letters are listed, so upper-case ones pass through
			// unchanged: "đồng" gives "dong".
			string[] rejectMarks = { @"([áàảạãâấầậẩẫăắằặẵẳ])", @"([éèẻẹẽêếềểễệ])", @"([óòỏọõôốồổỗộơớờởợỡ])", @"([íìỉịĩ])", @"([úùủụũưứừửữự])", @"([ỳýỷỵỹ])", @"([đ])" };
			for (int i = 0; i < rejectMarks.Length; i++)
			{
				// Each match is replaced with the plain letter of its pattern.
				char c = "aeoiuyd"[i];
				MatchCollection matches = Regex.Matches(text, rejectMarks[i]);
				foreach (Match match in matches)
				{
					// Replace changes every copy of the matched character at once, so later
					// matches of the same character find nothing left to change.
					text = text.Replace(match.Value[0], c);
				}
			}
			return text;
		}
		/// <summary>
		/// Joins the first character of each space-separated word. Runs of spaces give empty items,
		/// which are skipped, so "ab  cd" gives "ac", and blank input returns an empty string.
		/// </summary>
		public static string GetFirstWord(string studentName)
		{
			string shortName = string.Empty;
			if (studentName.Trim().Length == 0)
				return string.Empty;

			string[] Arr = studentName.Split(' ');
			foreach (string ArrItem in Arr)
			{
				if (ArrItem.Length > 0)
				{
					shortName += ArrItem.Substring(0, 1);
				}
			}
			return shortName;
		}
		public static string SignSoft()
		{
			return SignSoft(MyAssembly.AssemblyTitle);
		}
		/// <summary>
		/// Marks are removed before the initials are taken and upper-cased: "phần mềm" gives "PM".
		/// </summary>
		public static string SignSoft(string softname)
		{
			return GetFirstWord(RejectMarks(softname)).ToUpper();
		}
		#region CheckAddress
		/// <summary>
		/// Sends one ICMP echo with a 100 ms timeout and blocks until it returns. Any exception,
		/// such as an unknown host name, gives false, and so does any status other than Success.
		/// </summary>
		public static bool IsAddressAvailable(string address)
		{
			Ping p = new Ping();

			try
			{
				PingReply reply = p.Send(address, 100);

				return (reply.Status == IPStatus.Success);
			}
			catch
			{
				return false;
			}
		}
		#endregion

	}
}
