/*
 * Hosts a DateTimePicker as the editing control of a DataGridView cell. The grid passes in the
 * cell style through ApplyCellStyleToEditingControl, which sets the font, the calendar colours and
 * the date format. It reads the chosen date back as text in that format. Each change of the date
 * sets valueChanged and, once a grid is attached, marks the current cell dirty.
 */
using System;
using System.Windows.Forms;

namespace Perfect.Utils.Lib
{
    /// <summary>
    /// The date picker that a DataGridViewCalendarCell opens for editing.
    /// </summary>
    public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        DataGridView dataGridView;
        bool valueChanged = false;
        int rowIndex;
        // The cell's format, so the chosen date goes back to the cell as the cell shows it.
        string format = "yyyy-MM-dd";

        public CalendarEditingControl()
        {
            // The Short format sets only what the picker shows; the text handed to the grid
            // follows the format field.
            this.Format = DateTimePickerFormat.Short;
        }

        public object EditingControlFormattedValue
        {
            // With the default "yyyy-MM-dd", the text is a four-digit year, then month, then day,
            // joined by hyphens.
            get { return this.Value.ToString(this.format); }
            set
            {
                // Values that are not strings are ignored, so Value stays as it was.
                // DateTime.Parse reads in the current culture rather than in format, and it throws
                // on text it cannot read.
                if (value is String)
                    this.Value = DateTime.Parse((String)value);
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
            // A null or empty cell format keeps the format already set, which is "yyyy-MM-dd"
            // until a style supplies another.
            if (!String.IsNullOrEmpty(dataGridViewCellStyle.Format))
                this.format = dataGridViewCellStyle.Format;
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // The picker keeps the keys that move between and change its date parts.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    // The grid gets every other key it asks for; the picker gets the rest.
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // Tells the grid that the cell has changed, so it takes the new date on commit.
            valueChanged = true;
            // Before a grid is attached, a change only sets valueChanged.
            if (this.EditingControlDataGridView != null)
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
