/*
 * Supplies the display text for an HS value. ConvertTo picks one of two fixed messages from
 * HS.IsChanged, ignoring the twenty-four slots, and passes every other target type to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace HSEditControl {
	/// <summary>
	/// Класс - конвертор
	/// </summary>
	public class HsEditConverter : TypeConverter {
		
		private const string DEFAULT_FORMAT_STRING = "{0}";
		private const string DEFAULT_STRING = "Шлейфы заданы...";
		private const string DEFAULT_NO_STRING = "Шлейфы не заданы... Нажмите дважды";

		public override object ConvertTo( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType ) {
			if ( destinationType == typeof(String) ) {
				HS hs = value as HS;
				if ( hs.IsChanged )
					return String.Format( DEFAULT_STRING );
				return String.Format(DEFAULT_NO_STRING);
			}
			return base.ConvertTo( context, culture, value, destinationType );
		}
	}
}
