using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.Data
{
	/// <summary>
	/// Data of a connection project: the connections and the bolt assemblies they share, and its design code.
	/// </summary>
	[DataContract]
	public class ConDataContract
	{
		/// <summary>
		/// Description of the project (name, author, design code).
		/// </summary>
		[DataMember]
		public ProjectData ProjectData { get; set; } = ProjectData.Default;

		/// <summary>
		/// Connections of the project by their Id.
		/// </summary>
		[DataMember]
		public Dictionary<int, ConnData> Connections { get; set; } = new Dictionary<int, ConnData>();

		/// <summary>
		/// Bolt assemblies of the project by their Id.
		/// </summary>
		[DataMember]
		public Dictionary<int, BoltAssemblyData> BoltAssembly { get; set; } = new Dictionary<int, BoltAssemblyData>();

		/// <summary>
		/// Design code of the project.
		/// </summary>
		[DataMember]
		public Dictionary<int, MaterialData> Material { get; set; } = new Dictionary<int, MaterialData>();

		/// <summary>
		/// Cross-sections of the project by their Id.
		/// </summary>
		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSection { get; set; } = new Dictionary<int, CrossSectionData>();

		[DataMember]
		public CodeType DesignCode { get; set; }

		/// <summary>
		/// Design-code setup of the project: the library data of its setup type.
		/// </summary>
		[DataMember]
		public WsLibData CodeSetup { get; set; }

		/// <summary>
		/// A new, empty project for the given design code.
		/// </summary>
		public static ConDataContract CreateDefault(CodeType designCode)
		{
			var contract = new ConDataContract { DesignCode = designCode };
			contract.ProjectData.CountryCode = designCode;
			return contract;
		}
	}
}
