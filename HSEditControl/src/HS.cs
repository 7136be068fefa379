/*
 * Holds twenty-four flag values as strings, Number through Number23, plus an IsChanged marker.
 * Each value is text that Convert.ToBoolean must accept, such as "True" or "false". Every
 * constructor fills all twenty-four slots: from explicit arguments, from eight arguments padded
 * with "false", or with "false" throughout. The two argument-taking constructors then set
 * IsChanged from whether any slot parses as true. HsEditConverter reads only IsChanged to pick its
 * summary text, and the setters never touch that flag, so a caller that edits slots later must
 * update IsChanged itself.
 */
using System;
using System.ComponentModel;

namespace HSEditControl {
	/// <summary>
	/// Any component that asks the type descriptor for a string form of HS gets its text from
	/// HsEditConverter.ConvertTo.
	/// </summary>
	[TypeConverter(typeof (HsEditConverter))]
	public class HS {
		/// <summary>
		/// Records whether at least one slot held a true value when the object was built. It is a
		/// plain stored flag, so assigning Number..Number23 afterwards leaves it unchanged unless
		/// the caller also sets it.
		/// </summary>
		public bool IsChanged {
			get { return _valueChanged; }
			set { _valueChanged = value; }
		}
		/// <summary>
		/// Backing stores for the twenty-four slots, numbered 0 (no suffix) through 23. They are
		/// null until a constructor runs, and every constructor assigns all of them.
		/// </summary>
		private string _number;
		private string _number1;
		private string _number2;
		private string _number3;
		private string _number4;
		private string _number5;
		private string _number6;
		private string _number7;
		private string _number8;
		private string _number9;
		private string _number10;
		private string _number11;
		private string _number12;
		private string _number13;
		private string _number14;
		private string _number15;
		private string _number16;
		private string _number17;
		private string _number18;
		private string _number19;
		private string _number20;
		private string _number21;
		private string _number22;
		private string _number23;

		/// <summary>
		/// Each NumberN property reads and writes only its own backing field. The setter accepts
		/// null and any string; a value that Convert.ToBoolean cannot parse is caught only if a
		/// constructor later evaluates it.
		/// </summary>
		public string Number {
			get { return _number; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number = value;
			}
		}

		public string Number1 {
			get { return _number1; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number1 = value;
			}
		}

		public string Number2 {
			get { return _number2; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number2 = value;
			}
		}

		public string Number3 {
			get { return _number3; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number3 = value;
			}
		}

		public string Number4 {
			get { return _number4; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number4 = value;
			}
		}

		public string Number5 {
			get { return _number5; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number5 = value;
			}
		}

		public string Number6 {
			get { return _number6; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number6 = value;
			}
		}

		public string Number7 {
			get { return _number7; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number7 = value;
			}
		}

		public string Number8 {
			get { return _number8; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number8 = value;
			}
		}

		public string Number9 {
			get { return _number9; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number9 = value;
			}
		}

		public string Number10 {
			get { return _number10; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number10 = value;
			}
		}

		public string Number11 {
			get { return _number11; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number11 = value;
			}
		}

		public string Number12 {
			get { return _number12; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number12 = value;
			}
		}

		public string Number13 {
			get { return _number13; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number13 = value;
			}
		}

		public string Number14 {
			get { return _number14; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number14 = value;
			}
		}

		public string Number15 {
			get { return _number15; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number15 = value;
			}
		}

		public string Number16 {
			get { return _number16; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number16 = value;
			}
		}

		public string Number17 {
			get { return _number17; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number17 = value;
			}
		}

		public string Number18 {
			get { return _number18; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number18 = value;
			}
		}

		public string Number19 {
			get { return _number19; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number19 = value;
			}
		}

		public string Number20 {
			get { return _number20; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number20 = value;
			}
		}

		public string Number21 {
			get { return _number21; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number21 = value;
			}
		}

		public string Number22 {
			get { return _number22; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number22 = value;
			}
		}

		public string Number23 {
			get { return _number23; }
			set {
				if ( value != null && value.Length < 0 ) {
					throw new ArgumentOutOfRangeException( "value",
						"Series must contain exactly 6 digits" );
				}
				_number23 = value;
			}
		}			
		/// <summary>
		/// Backing field for IsChanged. It defaults to false, and the parameterless constructor
		/// also sets it to false explicitly after filling the slots.
		/// </summary>
		private bool _valueChanged;

		/// <summary>
		/// Параметризированный конструктор
		/// </summary>
		public HS( string number, string number1, string number2, string number3, string number4, string number5, string number6, string number7, string number8, string number9, string number10, string number11, string number12, string number13, string number14, string number15, string number16, string number17, string number18, string number19, string number20, string number21, string number22, string number23 ) {
			// IsChanged starts true and is cleared only when the check below finds no slot that
			// converts to true. Convert.ToBoolean(string) treats null as false and parses
			// "True"/"false" ignoring case and surrounding white space. It throws FormatException
			// for any other text, such as "1" or "yes".
			IsChanged = true;
			Number = number;
			Number1 = number1;
			Number2 = number2;
			Number3 = number3;
			Number4 = number4;
			Number5 = number5;
			Number6 = number6;
			Number7 = number7;
			Number8 = number8;
			Number9 = number9;
			Number10 = number10;
			Number11 = number11;
			Number12 = number12;
			Number13 = number13;
			Number14 = number14;
			Number15 = number15;
			Number16 = number16;
			Number17 = number17;
			Number18 = number18;
			Number19 = number19;
			Number20 = number20;
			Number21 = number21;
			Number22 = number22;
			Number23 = number23;

			// The || chain stops at the first slot that converts to true, so later slots are not
			// parsed and cannot throw. Example: with number "false" and number1 "True", evaluation
			// stops at Number1 and IsChanged stays true. If all twenty-four are "false" or null,
			// every term is false and IsChanged becomes false.
			if ( !( Convert.ToBoolean( Number ) || Convert.ToBoolean( Number1 ) ||
			        Convert.ToBoolean( Number2 ) || Convert.ToBoolean( Number3 ) || Convert.ToBoolean( Number4 ) ||
			        Convert.ToBoolean( Number5 ) || Convert.ToBoolean( Number6 ) || Convert.ToBoolean( Number7 ) ||
			        Convert.ToBoolean( Number8 ) || Convert.ToBoolean( Number9 ) || Convert.ToBoolean( Number10 ) ||
			        Convert.ToBoolean( Number11 ) || Convert.ToBoolean( Number12 ) || Convert.ToBoolean( Number13 ) ||
			        Convert.ToBoolean( Number14 ) || Convert.ToBoolean( Number15 ) || Convert.ToBoolean( Number16 ) ||
			        Convert.ToBoolean( Number17 ) || Convert.ToBoolean( Number18 ) || Convert.ToBoolean( Number19 ) ||
			        Convert.ToBoolean( Number20 ) || Convert.ToBoolean( Number21 ) || Convert.ToBoolean( Number22 ) ||
			        Convert.ToBoolean( Number23 ) ) ) IsChanged = false;
		}

		/// <summary>
		/// Параметризированный конструктор - читает первые 8 значений из шлейфов. Считается, что раньше мы работали
		/// с С2000М и хотим сохранить настройки. 
		/// </summary>
		public HS( string number, string number1, string number2, string number3, string number4, string number5,
			string number6, string number7 ) {
			// Same rule as the full constructor: the flag starts true and the final check decides
			// whether it stays true.
			IsChanged = true;
			Number = number;
			Number1 = number1;
			Number2 = number2;
			Number3 = number3;
			Number4 = number4;
			Number5 = number5;
			Number6 = number6;
			Number7 = number7;

			// Slots 8 to 23 are padded with "false", so only the eight supplied values can make
			// IsChanged true. For example, eight "false" arguments give IsChanged false, while
			// number7 "true" keeps it true.
			Number8 = "false";
			Number9 = "false";
			Number10 = "false";
			Number11 = "false";
			Number12 = "false";
			Number13 = "false";
			Number14 = "false";
			Number15 = "false";
			Number16 = "false";
			Number17 = "false";
			Number18 = "false";
			Number19 = "false";
			Number20 = "false";
			Number21 = "false";
			Number22 = "false";
			Number23 = "false";

			// The padded slots are all "false", so only a true value among Number..Number7 ends
			// the chain early. Otherwise all sixteen padded slots are parsed as well.
			if ( !( Convert.ToBoolean( Number ) || Convert.ToBoolean( Number1 ) ||
			        Convert.ToBoolean( Number2 ) || Convert.ToBoolean( Number3 ) || Convert.ToBoolean( Number4 ) ||
			        Convert.ToBoolean( Number5 ) || Convert.ToBoolean( Number6 ) || Convert.ToBoolean( Number7 ) ||
			        Convert.ToBoolean( Number8 ) || Convert.ToBoolean( Number9 ) || Convert.ToBoolean( Number10 ) ||
			        Convert.ToBoolean( Number11 ) || Convert.ToBoolean( Number12 ) || Convert.ToBoolean( Number13 ) ||
			        Convert.ToBoolean( Number14 ) || Convert.ToBoolean( Number15 ) || Convert.ToBoolean( Number16 ) ||
			        Convert.ToBoolean( Number17 ) || Convert.ToBoolean( Number18 ) || Convert.ToBoolean( Number19 ) ||
			        Convert.ToBoolean( Number20 ) || Convert.ToBoolean( Number21 ) || Convert.ToBoolean( Number22 ) ||
			        Convert.ToBoolean( Number23 ) ) ) IsChanged = false;
		}

		/// <summary>
		/// Builds the all-false state without parsing anything, so a fresh instance never throws
		/// here.
		/// </summary>
		public HS() {
			Number = "false";
			Number1 = "false";
			Number2 = "false";
			Number3 = "false";
			Number4 = "false";
			Number5 = "false";
			Number6 = "false";
			Number7 = "false";

            Number8 = "false";
            Number9 = "false";
            Number10 = "false";
            Number11 = "false";
            Number12 = "false";
            Number13 = "false";
            Number14 = "false";
            Number15 = "false";
            Number16 = "false";
            Number17 = "false";
            Number18 = "false";
            Number19 = "false";
            Number20 = "false";
            Number21 = "false";
            Number22 = "false";
            Number23 = "false";

			// Set last and explicitly, so the converter shows the not-set text for a new instance.
			IsChanged = false;
		}
	}
}
