/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.Printer
 *  @description (BaseClasses) Printer and printerinformation.
 */


namespace Ralvorix.Service.Utilities.BaseClasses
{
	/// <summary>
	/// Counters, status and serial number are kept as text. Only printerName and toners get initial
	/// values; the rest stay null until assigned.
	/// </summary>
	public class Printer
	{
		/// <summary>
		/// All four ints start at zero, and nothing ties RemainingTonerLevel to MaximumTonerLevel.
		/// A percentage must guard the maximum: 30 of 120 gives 25, but a maximum of 0 makes
		/// integer division throw.
		/// </summary>
		public class Toner
		{
			private string color;

			/// <summary>
			/// ColorNr and Color are set independently, so nothing here keeps them consistent.
			/// </summary>
			private int colornr;

			private int maximumTonerLevel;

			private string name;

			private int number;

			private int remainingTonerLevel;

			public Toner()
			{
			}

			public string Color
			{
				get
				{
					return color;
				}
				set
				{
					color = value;
				}
			}

			public int ColorNr
			{
				get
				{
					return colornr;
				}
				set
				{
					colornr = value;
				}
			}

			public int MaximumTonerLevel
			{
				get
				{
					return maximumTonerLevel;
				}
				set
				{
					maximumTonerLevel = value;
				}
			}

			public string Name
			{
				get
				{
					return name;
				}
				set
				{
					name = value;
				}
			}

			public int Number
			{
				get
				{
					return number;
				}
				set
				{
					number = value;
				}
			}

			public int RemainingTonerLevel
			{
				get
				{
					return remainingTonerLevel;
				}
				set
				{
					remainingTonerLevel = value;
				}
			}
		}

		/// <summary>
		/// Starts empty rather than null, unlike the other string fields.
		/// </summary>
		private string printerName = string.Empty;

		/// <summary>
		/// Page counts are stored as text, so summing colour and mono pages needs parsing first.
		/// </summary>
		private string printedPages;

		private string printedColorPages;

		private string printedMonoPages;

		private string printerStatus;

		private string serialnumber;

		/// <summary>
		/// Starts as an empty list so callers can Add to it straight away. The setter replaces it
		/// with the caller's reference, which may be null.
		/// </summary>
		private System.Collections.Generic.List<Toner> toners = new System.Collections.Generic.List<Toner>();

		public Printer()
		{
		}

		public string PrinterName
		{
			get
			{
				return printerName;
			}
			set
			{
				printerName = value;
			}
		}

		public string PrintedPages
		{
			get
			{
				return printedPages;
			}
			set
			{
				printedPages = value;
			}
		}

		public string PrintedColorPages
		{
			get
			{
				return printedColorPages;
			}
			set
			{
				printedColorPages = value;
			}
		}

		public string PrintedMonoPages
		{
			get
			{
				return printedMonoPages;
			}
			set
			{
				printedMonoPages = value;
			}
		}

		public string PrinterStatus
		{
			get
			{
				return printerStatus;
			}
			set
			{
				printerStatus = value;
			}
		}

		public string Serialnumber
		{
			get
			{
				return serialnumber;
			}
			set
			{
				serialnumber = value;
			}
		}

		public System.Collections.Generic.List<Toner> Toners
		{
			get
			{
				return toners;
			}
			set
			{
				toners = value;
			}
		}
	}
}
