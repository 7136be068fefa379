using System.Windows.Forms;

namespace HSEditControl {
	/// <summary>
	/// Column whose cells hold an HS (24 loop flags) and edit it in an HsEdit.
	/// Allows to define and store the cell template
	/// </summary>
	public class DataGridViewHSColumn : DataGridViewColumn {
		/// <summary>
		/// The base column takes a DataGridViewHSCell as the template for every cell it creates.
		/// </summary>
		public DataGridViewHSColumn()
			: base( new DataGridViewHSCell() ) {
		}

		public override DataGridViewCell CellTemplate {
			get { return base.CellTemplate; }
			set {
				// Only DataGridViewHSCell or a subclass is accepted, so every cell keeps the HS
				// editor; null passes through to the base setter.
				if ( ( value != null ) && !typeof( DataGridViewHSCell ).IsAssignableFrom( value.GetType() ) ) {
					throw new System.InvalidCastException( "Cell must be a HSCell" );
				}
				base.CellTemplate = value;
			}
		}
	}
}
