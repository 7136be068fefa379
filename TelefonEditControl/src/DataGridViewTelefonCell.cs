using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelefonEditControl {
    /// <summary>
    /// Cell that edits a Telefon value in a TelefontEdit control and restores the row height after
    /// editing.
    /// </summary>
    public class DataGridViewTelefonCell : DataGridViewTextBoxCell {
        private const string DEFAULT_STRING = "Телефон не задан...";
        private int _heightOfRowBeforeEditMode;
        // Mono's DataGridViewTextBoxCell puts its own text box in place of the grid's editing
        // control in InitializeEditingControl and positions only that text box, so under Mono
        // those two base steps are done here instead.
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        public DataGridViewTelefonCell()
            : base() {
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
            if (!IsMono) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            TelefontEdit telefonEditingControl = DataGridView.EditingControl as TelefontEdit;
            // Save the row height before resizing so DetachEditingControl can put it back.
            _heightOfRowBeforeEditMode = OwningRow.Height;
            OwningRow.Height = telefonEditingControl.Height;

            // prefill with existing values
            Telefon telefon = Value as Telefon;
            // A new or empty cell holds no Telefon, so the editor gets a blank one to fill.
            if (telefon == null) telefon = new Telefon();

            telefonEditingControl.SetupControls(telefon);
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
            Control editor = (DataGridView == null) ? null : DataGridView.EditingControl;
            if (editor == null) return;
            if (setLocation) editor.Location = cellBounds.Location;
            if (setSize) editor.Size = cellBounds.Size;
        }

        public override Type EditType {
            get {
                // return the type of the editing control that this cell uses
                return typeof(TelefontEdit);
            }
        }

        public override Type ValueType {
            get {
                // return the type of the value that this cell contains
                return typeof(Telefon);
            }
        }

        public override Type FormattedValueType {
            get {
                // The cell shows the text GetFormattedValue gives; TelefonConverter turns it back.
                return typeof(string);
            }
        }

        public override object DefaultNewRowValue {
            get {
                // New rows start with the placeholder text, not a Telefon instance.
                return DEFAULT_STRING;
            }
        }

        // Return the value of the cell for formatting
        protected override object GetFormattedValue(object value,
                    int rowIndex, ref DataGridViewCellStyle cellStyle,
                    TypeConverter valueTypeConverter,
                    TypeConverter formattedValueTypeConverter,
                    DataGridViewDataErrorContexts context) {
            // An empty cell shows the placeholder; any other value goes through its TypeConverter,
            // so a Telefon is shown as its number.
            if (value == null) return DEFAULT_STRING;
            else return TypeDescriptor.GetConverter(value).ConvertToString(value);
        }

    }
}
