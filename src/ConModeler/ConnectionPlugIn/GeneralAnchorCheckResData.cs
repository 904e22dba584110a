using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Custom properties of a general anchor: whether they are given, and whether they are valid for
	/// the tension and for the shear check.
	/// </summary>
	[DataContract]
	public class GeneralAnchorCheckResData
	{
		[DataMember]
		public bool AreCustomPropertiesSpecified { get; set; }

		[DataMember]
		public bool IsValidTension { get; set; }

		[DataMember]
		public bool IsValidShear { get; set; }
	}
}
