/*
 * A DataGridView on a shown Form, under the invariant culture, exercises MyLib's grid helpers: the
 * column builders and what their cells carry, filling combo and list boxes from a DataTable, the
 * calendar column's editor, copying, adding, deleting and removing ticked rows, row numbering and
 * column totals, and adding object arrays to a table. Several tests share the order layout built
 * by AddOrderRows, where column 0 is the tick box and the later columns hold strings.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Perfect.Utils.Lib;
using Xunit;

namespace Perfect.Utils.Tests
{
    // MyLib's grid helpers on a DataGridView shown on a Form, as the business forms use them.
    public class MyLibGridTests : IDisposable
    {
        readonly Form form = new Form();
        /// <summary>
        /// With no new-row placeholder, row counts and indexes match the rows added.
        /// </summary>
        readonly DataGridView grid = new DataGridView { AllowUserToAddRows = false };

        public MyLibGridTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            form.Controls.Add(grid);
            // A form gives the grid a binding context, which DataSource binding needs; showing it
            // makes the controls live before any cell is read.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        // Mono's grid cells ignore the column's ValueType, the check box's TrueValue and the combo
        // box's editor, so what each builder sets is read back from a row's cells.
        [Fact]
        public void BuiltColumnsCarryTheirTypesValuesAndItemsIntoRows()
        {
            // The last argument selects the value type: 0, 1 and 2 give int, double and DateTime,
            // as the assertion below reads back.
            MyLib.AddTextBox(grid, "Qty", "Qty", 50, false, "", DataGridViewContentAlignment.MiddleRight, 0);
            MyLib.AddTextBox(grid, "Price", "Price", 50, false, "", DataGridViewContentAlignment.MiddleRight, 1);
            MyLib.AddTextBox(grid, "When", "When", 80, false, "", DataGridViewContentAlignment.MiddleLeft, 2);
            MyLib.AddCheckBox(grid, "Pick");
            MyLib.AddComboBox(grid, "Size", new[] { "S", "M", "L" });
            grid.Rows.Add(12, 2.5, DateTime.Today, 1, "M");

            Assert.Equal(new[] { typeof(int), typeof(double), typeof(DateTime) },
                new[] { grid.Columns[0].ValueType, grid.Columns[1].ValueType, grid.Columns[2].ValueType });
            DataGridViewCheckBoxCell pick = (DataGridViewCheckBoxCell)grid[3, 0];
            // The check box column is expected to use 1 and 0 as its true and false values, not
            // booleans.
            Assert.Equal(new object[] { 1, 0 }, new[] { pick.TrueValue, pick.FalseValue });
            Assert.Equal(new object[] { "S", "M", "L" }, ((DataGridViewComboBoxCell)grid[4, 0]).Items.Cast<object>());
            Assert.Equal("M", grid[4, 0].FormattedValue);
        }

        [Fact]
        public void ComboColumnFromTableShowsTheBoundField()
        {
            // CreateTable adds the named columns to the given table and returns that same table.
            DataTable units = MyLib.CreateTable(new DataTable(), new[] { "Unit" });
            units.Rows.Add("kg");
            units.Rows.Add("box");
            DataTable rows = MyLib.CreateTable(new DataTable(), new[] { "Unit" });
            rows.Rows.Add("box");
            grid.AutoGenerateColumns = false;
            MyLib.AddComboBox(grid, "Unit", units);
            grid.DataSource = rows;

            // The bound row value stays the stored text, while the combo's item list comes from
            // units.
            Assert.Equal("box", grid[0, 0].Value);
            Assert.Equal("box", grid[0, 0].FormattedValue);
        }

        [Fact]
        public void ListsAreFilledFromATableAndReportErrors()
        {
            DataTable table = MyLib.CreateTable(new DataTable(), new[] { "Id", "Name" });
            table.Rows.Add("7", "Tea");
            table.Rows.Add("9", "Rice");
            ComboBox combo = new ComboBox();
            ListBox list = new ListBox();
            form.Controls.Add(combo);
            form.Controls.Add(list);

            // An empty string means success; on failure the exception's message is returned, as
            // the failing handlers below show.
            Assert.Equal("", MyLib.TableToComboBox(combo, table, "Name", "Id"));
            Assert.Equal("", MyLib.TableToListBox(list, table, "Name", "Id"));
            combo.SelectedIndex = 1;
            list.SelectedIndex = 1;
            Assert.Equal("Rice", combo.Text);
            Assert.Equal("9", combo.SelectedValue);
            Assert.Equal("9", list.SelectedValue);

            EventHandler fail = (sender, e) => { throw new InvalidOperationException("no list"); };
            combo.DataSourceChanged += fail;
            list.DataSourceChanged += fail;
            // A copy is a new object, so setting it as DataSource raises DataSourceChanged and the
            // handler's exception reaches MyLib.
            Assert.Equal("no list", MyLib.TableToComboBox(combo, table.Copy(), "Name", "Id"));
            Assert.Equal("no list", MyLib.TableToListBox(list, table.Copy(), "Name", "Id"));
        }

        // Mono's text box cell puts its own TextBox in place of the editor that BeginEdit made,
        // so the picker is driven here the way .NET's grid drives it: created from EditType, styled
        // from the cell, and its formatted value parsed back into the cell on commit.
        [Fact]
        public void CalendarCellHoldsTheDatePickedInItsEditor()
        {
            MyLib.AddCalender(grid, "Day", "Day", false);
            grid.Rows.Add();
            DataGridViewCell cell = grid[0, 0];
            grid.CurrentCell = cell;
            CalendarEditingControl picker = (CalendarEditingControl)Activator.CreateInstance(cell.EditType);
            grid.Controls.Add(picker);
            picker.EditingControlDataGridView = grid;
            picker.ApplyCellStyleToEditingControl(cell.InheritedStyle);

            // A time of day is set, but the cell is expected to end up holding the date only.
            picker.Value = new DateTime(2024, 3, 5, 9, 30, 0);
            Assert.True(picker.EditingControlValueChanged);
            object text = picker.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Commit);
            cell.Value = cell.ParseFormattedValue(text, cell.InheritedStyle, null, null);

            Assert.Equal(new DateTime(2024, 3, 5), cell.Value);
            Assert.Equal("2024-03-05", cell.FormattedValue);
        }

        // Columns 0 tick, 1 code, 3 ordered and 6 entered quantity, as GetValueChecked reads them.
        void AddOrderRows()
        {
            MyLib.AddCheckBox(grid, new DataGridViewCheckBoxColumn { Name = "IsChecked" });
            foreach (string name in new[] { "Code", "Item", "Ordered", "Price", "IsSave", "Qty" })
                MyLib.AddTextBox(grid, name);
            grid.Rows.Add(true, "A", "Tea", "10", "2.5", "1", "3");
            grid.Rows.Add(false, "B", "Rice", "5", "1", "0", "x");
            grid.Rows.Add(true, "C", "Salt", "5", "4", "0", "2");
        }

        [Fact]
        public void TickedRowsAreCopied()
        {
            AddOrderRows();
            DataTable copy = new DataTable();
            // The columns of the empty table are built from the grid and only ticked rows are
            // copied, the tick arriving as the text True.
            MyLib.GetDataChecked(grid, copy);

            Assert.Equal("Code", copy.Columns[1].ColumnName);
            Assert.Equal(2, copy.Rows.Count);
            Assert.Equal(new object[] { "True", "A", "Tea", "10", "2.5", "1", "3" }, copy.Rows[0].ItemArray);
            Assert.Equal("C", copy.Rows[1][1]);
        }

        [Fact]
        public void TickedRowsWithAQuantityBelowTheOrderAreAdded()
        {
            AddOrderRows();
            DataTable picked = MyLib.CreateTable(new DataTable(), new[] { "IsChecked", "Code", "Item", "Ordered", "Price", "IsSave", "Qty" });
            // Rows already in picked stay first; A (3 of 10) and C (2 of 5) are appended as ticked
            // rows whose quantity is below the order, while B is unticked.
            picked.Rows.Add("True", "Z", "Tea", "9", "1", "0", "1");

            MyLib.GetValueChecked(grid, picked);

            Assert.Equal(new[] { "Z", "A", "C" }, new[] { picked.Rows[0][1], picked.Rows[1][1], picked.Rows[2][1] });
            // C's entered quantity in column 6 is copied as it stands.
            Assert.Equal("2", picked.Rows[2][6]);
        }

        [Fact]
        public void TickedRowsAreDeletedFromTheBoundTable()
        {
            DataTable table = MyLib.CreateTable(new DataTable(), new[] { "Code" });
            table.Columns.Add("IsChecked", typeof(bool)).SetOrdinal(0);
            table.Rows.Add(true, "A");
            table.Rows.Add(false, "B");
            // AcceptChanges commits A and B, while C, D and E added afterwards stay new rows,
            // which deletion treats differently.
            table.AcceptChanges();
            table.Rows.Add(true, "C");
            table.Rows.Add(false, "D");
            table.Rows.Add(true, "E");
            grid.DataSource = table;

            MyLib.DeleteDataChecked(grid, table);

            // A was loaded, so it stays in the table marked for deletion; C and E go at once.
            Assert.Equal(new[] { "B", "D" }, table.Select().Select(row => row["Code"]));
            Assert.Equal(DataRowState.Deleted, table.Rows[0].RowState);
            // Three rows remain in the collection: deleted A, B and D; Select skips deleted rows
            // by default.
            Assert.Equal(3, table.Rows.Count);
        }

        [Fact]
        public void TickedRowsAreRemovedFromTheGrid()
        {
            AddOrderRows();
            grid.Rows.Add(true, "D", "Milk", "3", "1", "1", "1");
            // With 1, rows A and D go while C, also ticked, stays; A and D are the ticked rows
            // whose IsSave column holds 1.
            MyLib.RemoveRowsChecked(grid, 1);
            Assert.Equal(new[] { "B", "C" }, new[] { grid[1, 0].Value, grid[1, 1].Value });

            // A tick box never touched holds null and counts as not ticked.
            grid.Rows.Insert(0, null, "N", "Salt", "1", "1", "0", "1");
            // Without the second argument every ticked row goes: C is removed, and N (null tick)
            // and B stay.
            MyLib.RemoveRowsChecked(grid);
            Assert.Equal(new[] { "N", "B" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value));
        }

        [Fact]
        public void TotalsSumTheColumn()
        {
            MyLib.AddTextBox(grid, "Amount");
            MyLib.AddTextBox(grid, "No");
            foreach (object amount in new object[] { 10, 20, 30, 20, "" })
                grid.Rows.Add(amount);
            MyLib.AddIndex(grid, "No");
            // AddIndex numbers the rows from 1 in the named column.
            Assert.Equal(new object[] { 1, 2, 3, 4, 5 }, new[] { grid[1, 0].Value, grid[1, 1].Value, grid[1, 2].Value, grid[1, 3].Value, grid[1, 4].Value });

            // 10 + 20 + 30 + 20 = 80; the empty cell adds nothing.
            Assert.Equal(80, MyLib.TotalOrder(grid, "Amount", 0));
            grid.Rows.RemoveAt(4);
            // With 20 given, both rows holding 20 are left out of the sum.
            Assert.Equal(10 + 30, MyLib.TotalOrder(grid, "Amount", 20));
            grid.Rows[1].Visible = false;
            Assert.Equal(80, MyLib.Total(grid, "Amount"));
            // True counts only visible rows: the hidden 20 drops out, giving 10 + 30 + 20 = 60.
            Assert.Equal(60, MyLib.Total(grid, "Amount", true));
            Assert.Equal(80, MyLib.Total(grid, "Amount", false));
            // Gives 40, the same 10 + 30 as the TotalOrder call above.
            Assert.Equal(40, MyLib.Total(grid, "Amount", 20));
            // 100 less the column 0 total of 80 gives 20.
            Assert.Equal(20, MyLib.Substract(grid, 0, 100));
        }

        [Fact]
        public void RowsOfTheWrongWidthAreSkipped()
        {
            DataTable table = MyLib.CreateTable(new DataTable(), new[] { "Code", "Name" });
            MyLib.DataToTable(table, new object[] { "A", "Tea" });
            // Arrays whose length differs from the column count, 1 and 3 here, are dropped without
            // an exception.
            MyLib.DataToTable(table, new object[] { "B" });
            MyLib.DataToTable(table, new object[] { "C", "Salt", "x" });

            Assert.Single(table.Rows);
            Assert.Equal("Tea", table.Rows[0]["Name"]);
        }
    }
}
