using System.Runtime.Serialization;

namespace DRDModeler.Data
{
	/// <summary>
	/// One serviceability check as set up: the predefined combinations it runs for, the reference
	/// of the check (the code clause its limit comes from) and its display name.
	/// </summary>
	[DataContract]
	public class OneCheck
	{
		[DataMember]
		public PredefinedCheckCombination PredefinedCheckCombination { get; set; }

		[DataMember]
		public string CheckReference { get; set; }

		[DataMember]
		public string CheckName { get; set; }
	}
}
