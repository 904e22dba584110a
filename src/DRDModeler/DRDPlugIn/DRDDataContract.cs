using System.Runtime.Serialization;
using DRDModeler.DRDPlugIn.DRDPlugIn.Report;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The stored data of one detail design item, read and committed as a whole.
	/// </summary>
	[DataContract]
	public class DRDDataContract
	{
		/// <summary>A new empty item with an empty header, built on each read.</summary>
		public static DRDDataContract Default => new DRDDataContract { HeaderData = new DRDHeaderData() };

		[DataMember]
		public DRDHeaderData HeaderData { get; set; }
	}
}
