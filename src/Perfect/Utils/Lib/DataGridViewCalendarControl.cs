/*
 * Adds a date column type to DataGridView. The column uses a calendar cell as its template, and
 * that cell shows dates as yyyy-MM-dd, holds DateTime values and edits them in a
 * CalendarEditingControl.
 */
using System;
using System.Windows.Forms;
using Perfect.Utils.App;

namespace Perfect.Utils.Lib
{
    public class DataGridViewCalendarCell : DataGridViewTextBoxCell
    {
        public DataGridViewCalendarCell()
            : base()
        {
            // The format governs display only; the time part of the value is kept.
            this.Style.Format = "yyyy-MM-dd";
        }

        public override void InitializeEditingControl(int rowIndex,
                                                      object initialFormattedValue,
                                                      DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex,
                                          initialFormattedValue,
                                          dataGridViewCellStyle);

            // The grid creates the control named by EditType, so the cast matches; it starts from
            // this cell's current value, a DateTime or d/m/yyyy text.
            CalendarEditingControl ctl = DataGridView.EditingControl as CalendarEditingControl;
            ctl.Value = this.Value is DateTime ? (DateTime)this.Value : MyLib.ToDate(this.Value);
        }

        public override Type EditType
        {
            get { return typeof(CalendarEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                // Read each time a new row is made, so each new row starts with the current date
                // and time.
                return DateTime.Now;
            }
        }
    }

    public class DataGridViewCalendarColumn : DataGridViewColumn
    {
        /// <summary>
        /// The calendar cell passed to the base becomes the column's template for every new cell.
        /// </summary>
        public DataGridViewCalendarColumn()
            : base(new DataGridViewCalendarCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is accepted. Any other template must be a DataGridViewCalendarCell or a
                // subclass of it, or the setter throws.
                if (value != null && !typeof(DataGridViewCalendarCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }

}
