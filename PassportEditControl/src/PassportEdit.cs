using System;
using System.Text;
using System.Windows.Forms;

namespace PassportEditControl {

    /// <summary>
    /// Single-line text box that edits a Touch Memory key inside a DataGridViewPassportCell.
    /// The program also creates it on its own (outside any grid) to bring a key to its stored
    /// form through SetupControls and GetUpdateText, so every grid call is guarded against a
    /// missing grid.
    /// </summary>
    public class PassportEdit : TextBox, IDataGridViewEditingControl {
        /// <summary>
        /// A key has six bytes, that is twelve hex digits.
        /// </summary>
        public const int KEY_BYTES = 6;
        public const int KEY_DIGITS = KEY_BYTES * 2;
        /// <summary>
        /// Room for the full form "XX-XX-XX-XX-XX-XX".
        /// </summary>
        public const int MAX_LENGTH = KEY_DIGITS + KEY_BYTES - 1;
        private const char SEPARATOR = '-';

        private DataGridView _dataGridView;
        private int _rowIndex;
        private bool _valueChanged;
        // Set while SetupControls fills the box, so the program's own changes do not mark the
        // cell dirty.
        private bool _settingUp;

        public PassportEdit()
            : base() {
            Multiline = false;
            MaxLength = MAX_LENGTH;
            CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// Shows the key of the given Passport as the pairs it has so far, e.g. "0a0504030201"
        /// shows "0A-05-04-03-02-01" and "06-05-  -  -  -  " shows "06-05", so more digits can be
        /// typed after them. A null Passport or number shows an empty box.
        /// </summary>
        public void SetupControls(Passport passport) {
            _settingUp = true;
            try {
                // DataGridViewTextBoxCell.InitializeEditingControl resets MaxLength to the cell's
                // MaxInputLength before this runs, so the limit is set again here.
                MaxLength = MAX_LENGTH;
                string number = (passport == null) ? null : passport.Number;
                Text = FormatKey(number, false);
            } finally {
                _settingUp = false;
            }
        }

        /// <summary>
        /// Returns the key the box holds in the form "XX-XX-XX-XX-XX-XX": the hex digits of the
        /// text (upper-cased, anything else ignored), at most twelve, in pairs joined by '-',
        /// with missing digits as spaces, e.g. "0605" gives "06-05-  -  -  -  ". A text without
        /// hex digits gives "" (no key).
        /// </summary>
        public string GetUpdateText() {
            return FormatKey(Text, true);
        }

        /// <summary>
        /// Builds the key text from the hex digits of text. With pad the result always has six
        /// pairs (spaces for missing digits), unless there are no digits at all; without pad it
        /// stops after the last digit.
        /// </summary>
        public static string FormatKey(string text, bool pad) {
            string digits = HexDigits(text);
            if (digits.Length == 0) return String.Empty;

            int count = pad ? KEY_DIGITS : digits.Length;
            StringBuilder sb = new StringBuilder(MAX_LENGTH);
            for (int i = 0; i < count; i++) {
                if (i > 0 && i % 2 == 0) sb.Append(SEPARATOR);
                sb.Append(i < digits.Length ? digits[i] : ' ');
            }
            return sb.ToString();
        }

        /// <summary>
        /// The first twelve characters of text that are hex digits (0-9, A-F, a-f), upper-cased.
        /// </summary>
        private static string HexDigits(string text) {
            if (text == null) return String.Empty;
            StringBuilder sb = new StringBuilder(KEY_DIGITS);
            foreach (char c in text) {
                if (sb.Length == KEY_DIGITS) break;
                if (IsHexDigit(c)) sb.Append(Char.ToUpperInvariant(c));
            }
            return sb.ToString();
        }

        private static bool IsHexDigit(char c) {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            // Only hex digits, separators and control keys (Backspace, Ctrl+V, ...) are typed in.
            char c = e.KeyChar;
            if (!(IsHexDigit(c) || c == SEPARATOR || c == ' ' || c == ':' || Char.IsControl(c))) {
                e.Handled = true;
            }
            base.OnKeyPress(e);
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
        /// of GetUpdateText(), which PassportConverter makes a Passport. A Passport or a string can be
        /// assigned.
        /// </summary>
        public object EditingControlFormattedValue {
            get {
                return GetUpdateText();
            }
            set {
                Passport passport = value as Passport;
                if (passport == null) passport = new Passport(value as string);
                SetupControls(passport);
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
