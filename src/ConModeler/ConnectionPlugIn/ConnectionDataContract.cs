using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Data of one connection: its header, members, load effects, internal forces and operations,
	/// with the bolt assemblies, cross-sections and materials it uses and the clipping boxes of its pictures. Collections are keyed by the Id of their items.
	/// </summary>
	[DataContract]
	public class ConnectionDataContract
	{
		[DataMember]
		public ConnectionHeaderData HeaderData { get; set; } = ConnectionHeaderData.Default;

		[DataMember]
		public Dictionary<int, BeamData> Beams { get; set; } = new Dictionary<int, BeamData>();

		[DataMember]
		public Dictionary<int, LoadEffectData> Loads { get; set; } = new Dictionary<int, LoadEffectData>();

		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; } = new Dictionary<int, InternalForcesData>();

		/// <summary>
		/// Internal forces given as percentages of the member resistance.
		/// </summary>
		[DataMember]
		public Dictionary<int, InternalForcesData> ForcesPercentage { get; set; } = new Dictionary<int, InternalForcesData>();

		[DataMember]
		public Dictionary<int, OpCommandData> OpCommands { get; set; } = new Dictionary<int, OpCommandData>();

		[DataMember]
		public Dictionary<int, BoltAssemblyData> BoltAssembly { get; set; } = new Dictionary<int, BoltAssemblyData>();

		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSections { get; set; } = new Dictionary<int, CrossSectionData>();

		[DataMember]
		public Dictionary<int, MaterialData> Materials { get; set; } = new Dictionary<int, MaterialData>();

		/// <summary>
		/// Clipping boxes of the report's pictures.
		/// </summary>
		[DataMember]
		public Dictionary<int, ClippingBoxData> ClippingBox { get; set; } = new Dictionary<int, ClippingBoxData>();

		[DataMember]
		public Dictionary<int, DissipativeItemData> DissipativeZones { get; set; } = new Dictionary<int, DissipativeItemData>();

		[DataMember]
		public Dictionary<int, TemperatureData> TemperatureComponents { get; set; } = new Dictionary<int, TemperatureData>();

		[DataMember]
		public Dictionary<int, ParameterData> Parameters { get; set; } = new Dictionary<int, ParameterData>();

		[DataMember]
		public Dictionary<int, ParameterModelLink> ParamModelLinks { get; set; } = new Dictionary<int, ParameterModelLink>();

		/// <summary>
		/// Design-code setups of the connection, each the library data of its setup type.
		/// </summary>
		[DataMember]
		public Dictionary<int, WsLibData> CodeSetup { get; set; } = new Dictionary<int, WsLibData>();
	}
}
