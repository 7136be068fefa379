using System;
using System.ComponentModel;
using System.Globalization;

namespace PassportEditControl {

    /// <summary>
    /// Represents a Touch Memory key: six bytes written as "XX-XX-XX-XX-XX-XX" (upper-case hex
    /// pairs separated by '-'). Number holds the text as given; PassportEdit.GetUpdateText brings
    /// it to that form.
    /// </summary>
    // This must be a class (reference type), because the grid stores the object itself as the
    // cell value and the program changes Number in place.
    [TypeConverter(typeof(PassportConverter))]
    public class Passport {
        private string _number;

        public string Number {
            get {
                return _number;
            }
            set {
                _number = value;
            }
        }

        public Passport(string number) {
            Number = number;
        }

        /// <summary>
        /// The default instance holds an empty number, that is no key.
        /// </summary>
        public Passport() : this("") { }
    }

    /// <summary>
    /// TypeConverter allows to convert Passport into string representation
    /// (for example while cell formatting)
    /// </summary>
    public class PassportConverter : TypeConverter {
        private const string DEFAULT_FORMAT_STRING = "{0}";

        /// <summary>
        /// Only string conversion is handled here; other target types go to the base TypeConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string)) {
                Passport passport = value as Passport;
                // A missing Passport or number shows as an empty string.
                if (passport == null) return String.Empty;
                return String.Format(DEFAULT_FORMAT_STRING, passport.Number);
            } else {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// The text the grid's editor gives back becomes a new Passport.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            string number = value as string;
            if (number != null) return new Passport(number);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
