using System.Windows.Forms;

namespace PassportEditControl {

    /// <summary>
    /// Column whose cells hold a Passport (Touch Memory key) and edit it in a PassportEdit.
    /// Allows to define and store the cell template
    /// </summary>
    public class DataGridViewPassportColumn : DataGridViewColumn {
        /// <summary>
        /// The base column takes a DataGridViewPassportCell as the template for every cell it
        /// creates.
        /// </summary>
        public DataGridViewPassportColumn()
            : base(new DataGridViewPassportCell()) {
        }

        public override DataGridViewCell CellTemplate {
            get {
                return base.CellTemplate;
            }
            set {
                // Only DataGridViewPassportCell or a subclass is accepted, so every cell keeps the
                // Passport editor; null passes through to the base setter.
                if ((value != null) && !typeof(DataGridViewPassportCell).IsAssignableFrom(value.GetType())) {
                    throw new System.InvalidCastException("Cell must be a PassportCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
