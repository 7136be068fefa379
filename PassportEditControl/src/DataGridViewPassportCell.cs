using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PassportEditControl {
    /// <summary>
    /// Cell that edits a Passport value in a PassportEdit control and restores the row height
    /// after editing. An empty cell shows an empty string.
    /// </summary>
    public class DataGridViewPassportCell : DataGridViewTextBoxCell {
        private const string DEFAULT_STRING = "";
        // Mono's DataGridViewTextBoxCell puts its own text box in place of the grid's editing
        // control in InitializeEditingControl and positions only that text box, so under Mono
        // those two base steps are done here instead.
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
        private int _heightOfRowBeforeEditMode;

        public DataGridViewPassportCell()
            : base() {
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
            // Under Mono the grid itself applies the style and calls PrepareEditingControlForEdit
            // after this method, so skipping the base leaves nothing undone.
            if (!IsMono) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            PassportEdit passportEditingControl = DataGridView.EditingControl as PassportEdit;
            // Save the row height before resizing so DetachEditingControl can put it back.
            _heightOfRowBeforeEditMode = OwningRow.Height;
            OwningRow.Height = passportEditingControl.Height;

            // prefill with existing values
            Passport passport = Value as Passport;
            // A new or empty cell holds no Passport, so the editor gets a blank one to fill.
            if (passport == null) passport = new Passport();

            passportEditingControl.SetupControls(passport);
        }

        public override void DetachEditingControl() {
            // Zero means no edit session has saved a height yet, so the row is left alone.
            if (_heightOfRowBeforeEditMode > 0) OwningRow.Height = _heightOfRowBeforeEditMode;
            base.DetachEditingControl();
        }

        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow) {
            if (!IsMono) {
                base.PositionEditingControl(setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
                return;
            }
            // Mono: the editor covers the cell.
            Control editor = (DataGridView == null) ? null : DataGridView.EditingControl;
            if (editor == null) return;
            if (setLocation) editor.Location = cellBounds.Location;
            if (setSize) editor.Size = cellBounds.Size;
        }

        public override Type EditType {
            get {
                // return the type of the editing control that this cell uses
                return typeof(PassportEdit);
            }
        }

        public override Type ValueType {
            get {
                // return the type of the value that this cell contains
                return typeof(Passport);
            }
        }

        public override Type FormattedValueType {
            get {
                // The cell shows the text GetFormattedValue gives; PassportConverter turns it back.
                return typeof(string);
            }
        }

        public override object DefaultNewRowValue {
            get {
                // New rows start with the empty text, not a Passport instance.
                return DEFAULT_STRING;
            }
        }

        // Return the value of the cell for formatting
        protected override object GetFormattedValue(object value,
                    int rowIndex, ref DataGridViewCellStyle cellStyle,
                    TypeConverter valueTypeConverter,
                    TypeConverter formattedValueTypeConverter,
                    DataGridViewDataErrorContexts context) {
            // An empty cell shows nothing; any other value goes through its TypeConverter, so a
            // Passport is shown as its key text.
            if (value == null) return DEFAULT_STRING;
            else return TypeDescriptor.GetConverter(value).ConvertToString(value);
        }

    }
}
