using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HSEditControl {
	/// <summary>
	/// Cell that edits an HS value in an HsEdit control and restores the row height after
	/// editing.
	/// </summary>
	public class DataGridViewHSCell : DataGridViewTextBoxCell {
		private const string DEFAULT_STRING = "Шлейфы не заданы... Нажмите дважды";
		// Mono's DataGridViewTextBoxCell puts its own text box in place of the grid's editing
		// control in InitializeEditingControl and positions only that text box, so under Mono
		// those two base steps are done here instead.
		private static readonly bool IsMono = Type.GetType( "Mono.Runtime" ) != null;
		private int _heightOfRowBeforeEditMode;

		public DataGridViewHSCell()
			: base() {
		}

		public override void InitializeEditingControl( int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle ) {
			// Under Mono the grid itself applies the style and calls PrepareEditingControlForEdit
			// after this method, so skipping the base leaves nothing undone.
			if ( !IsMono ) base.InitializeEditingControl( rowIndex, initialFormattedValue, dataGridViewCellStyle );
			HsEdit hsEditingControl = DataGridView.EditingControl as HsEdit;
			// Save the row height before resizing so DetachEditingControl can put it back.
			_heightOfRowBeforeEditMode = OwningRow.Height;
			OwningRow.Height = hsEditingControl.Height;

			// prefill with existing values
			HS hs = Value as HS;
			// A new or empty cell holds no HS, so the editor gets one with every loop off.
			if ( hs == null ) hs = new HS();

			hsEditingControl.SetupControls( hs );
		}

		public override void DetachEditingControl() {
			// Zero means no edit session has saved a height yet, so the row is left alone.
			if ( _heightOfRowBeforeEditMode > 0 ) OwningRow.Height = _heightOfRowBeforeEditMode;
			base.DetachEditingControl();
		}

		public override void PositionEditingControl( bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow ) {
			if ( !IsMono ) {
				base.PositionEditingControl( setLocation, setSize, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow );
				return;
			}
			// Mono: the editor covers the cell.
			Control editor = ( DataGridView == null ) ? null : DataGridView.EditingControl;
			if ( editor == null ) return;
			if ( setLocation ) editor.Location = cellBounds.Location;
			if ( setSize ) editor.Size = cellBounds.Size;
		}

		public override Type EditType {
			get {
				// return the type of the editing control that this cell uses
				return typeof( HsEdit );
			}
		}

		public override Type ValueType {
			get {
				// return the type of the value that this cell contains
				return typeof( HS );
			}
		}

		public override Type FormattedValueType {
			get {
				// The cell shows the text GetFormattedValue gives.
				return typeof( string );
			}
		}

		/// <summary>
		/// The editor hands the grid the HS made from its boxes, which is stored as it is; the
		/// text the cell shows does not say which loops are set.
		/// </summary>
		public override object ParseFormattedValue( object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter ) {
			HS hs = formattedValue as HS;
			if ( hs != null ) return hs;
			return base.ParseFormattedValue( formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter );
		}

		public override object DefaultNewRowValue {
			get {
				// New rows start with the placeholder text, not an HS instance.
				return DEFAULT_STRING;
			}
		}

		// Return the value of the cell for formatting
		protected override object GetFormattedValue( object value,
					int rowIndex, ref DataGridViewCellStyle cellStyle,
					TypeConverter valueTypeConverter,
					TypeConverter formattedValueTypeConverter,
					DataGridViewDataErrorContexts context ) {
			// An empty cell shows the placeholder; any other value goes through its
			// TypeConverter, so an HS is shown as "Шлейфы заданы..." or the double-click prompt.
			if ( value == null ) return DEFAULT_STRING;
			else return TypeDescriptor.GetConverter( value ).ConvertToString( value );
		}

	}
}
