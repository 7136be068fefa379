using System;
using System.Windows.Forms;

namespace TelefonEditControl {

    /// <summary>
    /// Single-line text box that edits the number of a Telefon inside a DataGridViewTelefonCell.
    /// The program also creates it on its own (outside any grid) to pass a number through
    /// SetupControls and GetUpdateText, so every grid call is guarded against a missing grid.
    /// </summary>
    public class TelefontEdit : TextBox, IDataGridViewEditingControl {
        /// <summary>
        /// A phone number holds at most 11 characters, e.g. "89001234567".
        /// </summary>
        public const int MAX_LENGTH = 11;

        private DataGridView _dataGridView;
        private int _rowIndex;
        private bool _valueChanged;
        // Set while SetupControls fills the box, so the program's own changes do not mark the
        // cell dirty.
        private bool _settingUp;

        public TelefontEdit()
            : base() {
            Multiline = false;
            MaxLength = MAX_LENGTH;
        }

        /// <summary>
        /// Shows the number of the given Telefon. A null Telefon or number shows an empty box; a
        /// longer number is cut to its first 11 characters.
        /// </summary>
        public void SetupControls(Telefon telefon) {
            _settingUp = true;
            try {
                // DataGridViewTextBoxCell.InitializeEditingControl resets MaxLength to the cell's
                // MaxInputLength before this runs, so the limit is set again here.
                MaxLength = MAX_LENGTH;
                string number = (telefon == null) ? null : telefon.Number;
                Text = Cut(number);
            } finally {
                _settingUp = false;
            }
        }

        /// <summary>
        /// Returns the characters the box holds, at most 11 of them (never null).
        /// </summary>
        public string GetUpdateText() {
            return Cut(Text);
        }

        private static string Cut(string text) {
            if (String.IsNullOrEmpty(text)) return String.Empty;
            return (text.Length > MAX_LENGTH) ? text.Substring(0, MAX_LENGTH) : text;
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            if (_settingUp) return;
            // Tell the grid that the cell has a pending change, so EndEdit stores it.
            _valueChanged = true;
            if (_dataGridView != null) _dataGridView.NotifyCurrentCellDirty(true);
        }

        #region IDataGridViewEditingControl

        public DataGridView EditingControlDataGridView {
            get {
                return _dataGridView;
            }
            set {
                _dataGridView = value;
            }
        }

        /// <summary>
        /// The cell's FormattedValueType is string, so the value handed to the grid is the text
        /// of GetUpdateText(), which TelefonConverter makes a Telefon. A Telefon or a string can be
        /// assigned.
        /// </summary>
        public object EditingControlFormattedValue {
            get {
                return GetUpdateText();
            }
            set {
                Telefon telefon = value as Telefon;
                if (telefon == null) telefon = new Telefon(value as string);
                SetupControls(telefon);
            }
        }

        public int EditingControlRowIndex {
            get {
                return _rowIndex;
            }
            set {
                _rowIndex = value;
            }
        }

        public bool EditingControlValueChanged {
            get {
                return _valueChanged;
            }
            set {
                _valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor {
            get {
                return Cursors.IBeam;
            }
        }

        public bool RepositionEditingControlOnValueChange {
            get {
                return false;
            }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            // A transparent cell colour cannot be used by a TextBox, so its opaque form is taken.
            if (dataGridViewCellStyle.BackColor.A < 255) {
                BackColor = System.Drawing.Color.FromArgb(255, dataGridViewCellStyle.BackColor);
            } else {
                BackColor = dataGridViewCellStyle.BackColor;
            }
        }

        /// <summary>
        /// Keys that move the caret inside the text stay in the box; the grid gets them only when
        /// the caret is already at that end of the text.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) {
            switch (keyData & Keys.KeyCode) {
                case Keys.Left:
                case Keys.Home:
                    return !(SelectionLength == 0 && SelectionStart == 0);
                case Keys.Right:
                case Keys.End:
                    return !(SelectionLength == 0 && SelectionStart == TextLength);
                case Keys.Delete:
                    return !(SelectionLength == 0 && SelectionStart == TextLength);
                case Keys.Back:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll) {
            MaxLength = MAX_LENGTH;
            if (selectAll) {
                SelectAll();
            } else {
                SelectionStart = TextLength;
                SelectionLength = 0;
            }
        }

        #endregion
    }
}
