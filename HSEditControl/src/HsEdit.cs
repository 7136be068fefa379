using System;
using System.Drawing;
using System.Windows.Forms;

namespace HSEditControl {
	/// <summary>
	/// Editor of the 24 loop flags of an HS value: one CheckBox per loop, captions "1" to "24",
	/// laid out in 3 rows of 8. It edits DataGridViewHSCell values, and the program also creates
	/// it on its own (outside any grid) to pass an HS through SetupControls, so every grid call
	/// is guarded against a missing grid.
	/// </summary>
	public class HsEdit : UserControl, IDataGridViewEditingControl {
		public const int LOOP_COUNT = 24;
		private const int COLUMNS = 8;
		private const int ROWS = LOOP_COUNT / COLUMNS;
		private const int BOX_WIDTH = 40;
		private const int BOX_HEIGHT = 20;
		private const int MARGIN = 2;
		/// <summary>
		/// The size the editor keeps. The cell makes the row this high while editing; the height
		/// is not taken from the grid, so reopening the editor does not shrink the row.
		/// </summary>
		private const int EDITOR_WIDTH = COLUMNS * BOX_WIDTH + 2 * MARGIN;
		private const int EDITOR_HEIGHT = ROWS * BOX_HEIGHT + 2 * MARGIN + 1;

		private readonly CheckBox[] _boxes = new CheckBox[LOOP_COUNT];
		private DataGridView _dataGridView;
		private int _rowIndex;
		private bool _valueChanged;
		// Set while SetupControls fills the boxes, so the program's own changes do not mark the
		// cell dirty.
		private bool _settingUp;

		public HsEdit() {
			SuspendLayout();
			AutoScaleMode = AutoScaleMode.None;
			Margin = Padding.Empty;
			Padding = Padding.Empty;
			for ( int i = 0; i < LOOP_COUNT; i++ ) {
				CheckBox box = new CheckBox();
				box.Name = "checkBox" + ( i + 1 );
				box.Text = ( i + 1 ).ToString();
				box.AutoSize = false;
				box.Margin = Padding.Empty;
				box.Location = new Point( MARGIN + ( i % COLUMNS ) * BOX_WIDTH, MARGIN + ( i / COLUMNS ) * BOX_HEIGHT );
				box.Size = new Size( BOX_WIDTH, BOX_HEIGHT );
				box.TabIndex = i;
				box.CheckedChanged += OnBoxCheckedChanged;
				_boxes[i] = box;
				Controls.Add( box );
			}
			Size = new Size( EDITOR_WIDTH, EDITOR_HEIGHT );
			ResumeLayout( false );
		}

		/// <summary>
		/// Sets box N+1 from NumberN of the HS (Number for loop 1 ... Number23 for loop 24). A
		/// null string, a null HS or text that is not "true"/"false" leaves the box unchecked.
		/// </summary>
		public void SetupControls( HS hs ) {
			string[] values = ( hs == null ) ? new string[LOOP_COUNT] : new string[] {
				hs.Number, hs.Number1, hs.Number2, hs.Number3, hs.Number4, hs.Number5,
				hs.Number6, hs.Number7, hs.Number8, hs.Number9, hs.Number10, hs.Number11,
				hs.Number12, hs.Number13, hs.Number14, hs.Number15, hs.Number16, hs.Number17,
				hs.Number18, hs.Number19, hs.Number20, hs.Number21, hs.Number22, hs.Number23
			};
			_settingUp = true;
			try {
				for ( int i = 0; i < LOOP_COUNT; i++ ) {
					_boxes[i].Checked = ToFlag( values[i] );
				}
			} finally {
				_settingUp = false;
			}
		}

		/// <summary>
		/// Whether loop number (1 to 24) is checked.
		/// </summary>
		public bool GetLoop( int number ) {
			return _boxes[number - 1].Checked;
		}

		/// <summary>
		/// Checks or clears loop number (1 to 24), as a click on its box would.
		/// </summary>
		public void SetLoop( int number, bool value ) {
			_boxes[number - 1].Checked = value;
		}

		/// <summary>
		/// A new HS built from the boxes with the 24-value constructor, so IsChanged is true
		/// when at least one box is checked.
		/// </summary>
		public HS GetUpdateHS() {
			return new HS( Flag( 0 ), Flag( 1 ), Flag( 2 ), Flag( 3 ), Flag( 4 ), Flag( 5 ),
				Flag( 6 ), Flag( 7 ), Flag( 8 ), Flag( 9 ), Flag( 10 ), Flag( 11 ),
				Flag( 12 ), Flag( 13 ), Flag( 14 ), Flag( 15 ), Flag( 16 ), Flag( 17 ),
				Flag( 18 ), Flag( 19 ), Flag( 20 ), Flag( 21 ), Flag( 22 ), Flag( 23 ) );
		}

		private string Flag( int index ) {
			return _boxes[index].Checked ? "true" : "false";
		}

		private static bool ToFlag( string value ) {
			// Convert.ToBoolean gives false for null and accepts "true"/"false" in any case.
			// Other text (an edited settings file) is shown as unchecked instead of failing.
			try {
				return Convert.ToBoolean( value );
			} catch ( FormatException ) {
				return false;
			}
		}

		private void OnBoxCheckedChanged( object sender, EventArgs e ) {
			if ( _settingUp ) return;
			// Tell the grid that the cell has a pending change, so EndEdit stores it.
			_valueChanged = true;
			if ( _dataGridView != null ) _dataGridView.NotifyCurrentCellDirty( true );
		}

		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified ) {
			// The grid sizes the editor to the cell, which is a pixel lower than the row because of
			// the grid line. The height is kept, so the next edit sets the row to the same height.
			base.SetBoundsCore( x, y, width, EDITOR_HEIGHT, specified );
		}

		#region IDataGridViewEditingControl

		public DataGridView EditingControlDataGridView {
			get { return _dataGridView; }
			set { _dataGridView = value; }
		}

		/// <summary>
		/// The value handed to the grid is a new HS made from the boxes, which the cell's
		/// ParseFormattedValue stores. An HS can be assigned; anything else clears the boxes.
		/// </summary>
		public object EditingControlFormattedValue {
			get { return GetUpdateHS(); }
			set { SetupControls( value as HS ); }
		}

		public int EditingControlRowIndex {
			get { return _rowIndex; }
			set { _rowIndex = value; }
		}

		public bool EditingControlValueChanged {
			get { return _valueChanged; }
			set { _valueChanged = value; }
		}

		public Cursor EditingPanelCursor {
			get { return Cursors.Default; }
		}

		public bool RepositionEditingControlOnValueChange {
			get { return false; }
		}

		public void ApplyCellStyleToEditingControl( DataGridViewCellStyle dataGridViewCellStyle ) {
			Font = dataGridViewCellStyle.Font;
			ForeColor = dataGridViewCellStyle.ForeColor;
			// A control cannot take a transparent colour, so its opaque form is used.
			if ( dataGridViewCellStyle.BackColor.A < 255 ) {
				BackColor = Color.FromArgb( 255, dataGridViewCellStyle.BackColor );
			} else {
				BackColor = dataGridViewCellStyle.BackColor;
			}
		}

		/// <summary>
		/// Space toggles the focused box and the arrow keys move between boxes, so these stay in
		/// the editor; other keys go to the grid when it wants them.
		/// </summary>
		public bool EditingControlWantsInputKey( Keys keyData, bool dataGridViewWantsInputKey ) {
			switch ( keyData & Keys.KeyCode ) {
				case Keys.Space:
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		public object GetEditingControlFormattedValue( DataGridViewDataErrorContexts context ) {
			return EditingControlFormattedValue;
		}

		public void PrepareEditingControlForEdit( bool selectAll ) {
			// Nothing to select: the boxes already show the value.
		}

		#endregion
	}
}
