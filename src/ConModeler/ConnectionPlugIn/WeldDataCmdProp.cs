using System.Runtime.Serialization;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Weld of an operation command: its type, size and material.
	/// </summary>
	[DataContract]
	public class WeldDataCmdProp
	{
		[DataMember]
		public WeldTypeCode WeldType { get; set; }

		[DataMember]
		public double Size { get; set; }

		[DataMember]
		public MaterialMprlData Material { get; set; }
	}
}
