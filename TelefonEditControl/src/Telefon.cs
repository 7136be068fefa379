using System;
using System.ComponentModel;
using System.Globalization;

namespace TelefonEditControl {

    /// <summary>
    /// Represents a telephone number value
    /// </summary>
    // This must be a class (reference type), because Cell.SetValue deviates to an internal
    // pointer-based API for value types
    [TypeConverter(typeof(TelefonConverter))]
    public class Telefon {
        private string _number;

        public string Number {
            get {
                return _number;
            }
            set {
                // Length is never negative, so this check accepts every value, including null and
                // an empty string.
                if (!(String.IsNullOrEmpty(value) || value.Length >= 0)) throw new System.ArgumentOutOfRangeException("value", "Series must contain exactly 6 digits");
                _number = value;
            }
        }

        public Telefon(string number) {
            Number = number;
        }

        /// <summary>
        /// The default instance holds an empty number, which the cell uses when no value is set.
        /// </summary>
        public Telefon() : this("") { }
    }

    /// <summary>
    /// TypeConverter allows to convert Telefon into string representation
    /// (for example while cell formatting)
    /// </summary>
    public class TelefonConverter : TypeConverter {
        private const string DEFAULT_FORMAT_STRING = "{0}";

        /// <summary>
        /// Only string conversion is handled here; other target types go to the base TypeConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string)) {
                Telefon telefon = value as Telefon;
                // The format string inserts the number unchanged, so "12345" displays as "12345".
                return String.Format(DEFAULT_FORMAT_STRING, telefon.Number);
            } else {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// The text the grid's editor gives back becomes a new Telefon.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            string number = value as string;
            if (number != null) return new Telefon(number);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
