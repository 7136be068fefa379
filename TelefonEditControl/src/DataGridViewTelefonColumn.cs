using System.Windows.Forms;

namespace TelefonEditControl {

    /// <summary>
    /// Normal column class from which controls derive
    /// Allows to define and store the cell template
    /// </summary>
    public class DataGridViewTelefonColumn : DataGridViewColumn {
        /// <summary>
        /// The base column takes a DataGridViewTelefonCell as the template for every cell it
        /// creates.
        /// </summary>
        public DataGridViewTelefonColumn()
            : base(new DataGridViewTelefonCell()) {
        }

        public override DataGridViewCell CellTemplate {
            get {
                return base.CellTemplate;
            }
            set {
                // Only DataGridViewTelefonCell or a subclass is accepted, so every cell keeps the
                // Telefon editor; null passes through to the base setter.
                if ((value != null) && !typeof(DataGridViewTelefonCell).IsAssignableFrom(value.GetType())) {
                    throw new System.InvalidCastException("Cell must be a PassportCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
