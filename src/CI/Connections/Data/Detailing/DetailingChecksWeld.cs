using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Detailing checks of one weld that are not satisfied; all are satisfied when none is listed.
	/// </summary>
	[DataContract]
	public class DetailingChecksWeld : IDetailingChecksWeld
	{
		[DataMember]
		public IList<IDetailingCheck> Results { get; set; } = new List<IDetailingCheck>();

		[DataMember]
		public bool IsPJPWeld { get; set; }

		[DataMember]
		public bool UseFilletWeldLegSize { get; set; }

		public bool AreAllDetailingChecksSatisfying() => Results == null || Results.Count == 0;
	}
}
