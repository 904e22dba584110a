/*
 * Data contract carrying three double values, Zj, Ift and Ifc, each serialized as a member.
 */
using System.Runtime.Serialization;
using SyneLin.GcssModeler;

namespace SyneLin.WsLibCssService.Gcss.DataContract
{
	[DataContract]
	public class LTBDesignDataMessenger
	{
		[DataMember]
		public double Zj { get; set; }

		[DataMember]
		public double Ift { get; set; }

		[DataMember]
		public double Ifc { get; set; }
	}
}
