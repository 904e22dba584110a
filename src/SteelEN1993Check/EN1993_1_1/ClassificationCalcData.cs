using System;

namespace SteelEN1993Check.EN1993_1_1
{
	/// <summary>
	/// Data of the classification of one compressed part of a steel cross-section: the stresses at
	/// its ends, the width-to-thickness ratio, the limits of the classes and the class found.
	/// </summary>
	public class ClassificationCalcData
	{
		/// <summary>
		/// Identifies which part of the cross-section this is.
		/// </summary>
		public Guid PartName { get; set; }

		/// <summary>
		/// True for an internal part, false for an outstand.
		/// </summary>
		public bool InternalPart { get; set; }

		/// <summary>
		/// True when the whole part is in tension.
		/// </summary>
		public bool TensionOnly { get; set; }

		/// <summary>
		/// Width-to-thickness ratio of the part.
		/// </summary>
		public double Ratio { get; set; }

		/// <summary>
		/// Stress at the first end of the part.
		/// </summary>
		public double F1 { get; set; }

		/// <summary>
		/// Stress at the second end of the part.
		/// </summary>
		public double F2 { get; set; }

		/// <summary>
		/// Ratio of the end stresses.
		/// </summary>
		public double Psi { get; set; }

		/// <summary>
		/// Relative length of the compressed zone.
		/// </summary>
		public double Alpha { get; set; }

		/// <summary>
		/// Limit ratio of class 1.
		/// </summary>
		public double Class1Limit { get; set; }

		/// <summary>
		/// Limit ratio of class 2.
		/// </summary>
		public double Class2Limit { get; set; }

		/// <summary>
		/// Limit ratio of class 3.
		/// </summary>
		public double Class3Limit { get; set; }

		/// <summary>
		/// Class of the part.
		/// </summary>
		public int Classification { get; set; }
	}
}
