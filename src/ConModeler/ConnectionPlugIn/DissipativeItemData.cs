using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A dissipative zone of the connection (seismic design), by its id.
	/// </summary>
	[DataContract]
	public class DissipativeItemData
	{
		[DataMember]
		public int Id { get; set; }

		public static DissipativeItemData Default => new DissipativeItemData();

		public static void Copy(DissipativeItemData from, DissipativeItemData to)
		{
			to.Id = from.Id;
		}
	}
}
