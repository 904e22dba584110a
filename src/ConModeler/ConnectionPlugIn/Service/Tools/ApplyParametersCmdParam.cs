/*
 * Gathers the state for one apply-parameters operation in a single object: the pre-design service,
 * the persistence item and its connection data, a library command factory, and collections of
 * changed and new beams, cross-sections, materials and bolt assemblies. The int-keyed dictionaries
 * and lists start empty and are filled by whoever holds the object.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.WsLibCssService;
using GALVENO.Services.NonConformity;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public class ApplyParametersCmdParam
	{
		public readonly IPreDesignService PreDesignService;

		/// <summary>
		/// Every collection starts empty. Data is copied from connItemPersitence.DataWs only here,
		/// so later assigning ConnItemPersitence does not change Data. A null connItemPersitence
		/// throws at that read.
		/// </summary>
		public ApplyParametersCmdParam(IConnItemPersitence connItemPersitence, IPreDesignService preDesignService, LibCommandFactory libCommandFactory)
		{
			this.PreDesignService = preDesignService;
			ModifiedBeams = new Dictionary<int, BeamData>();
			ModifiedCss = new Dictionary<int, CrossSectionData>();
			ModifiedMaterials = new Dictionary<int, MaterialData>();
			NewMaterials = new Dictionary<int, MaterialData>();
			NewBoltAssemblies = new Dictionary<int, BoltAssemblyData>();
			ModifiedBoltAssemblies = new Dictionary<int, BoltAssemblyData>();
			this.ConnItemPersitence = connItemPersitence;
			this.DataRecords = new List<SyneLin.Common.WsDataRecord>();
			ParamsApplylNonconformity = new List<INonConformityIssue>();
			Data = connItemPersitence.DataWs;
			LibCommandFactory = libCommandFactory;
		}

		public List<INonConformityIssue> ParamsApplylNonconformity { get; private set; }

		public List<SyneLin.Common.WsDataRecord> DataRecords { get; private set; }

		public ConnectionDataContract Data { get; private set; }

		/// <summary>
		/// The constructor does not set this, so it stays null until assigned.
		/// </summary>
		public IMprlSimpleService Mprl { get; set; }

		public Dictionary<int, BeamData> ModifiedBeams { get; set; }

		public Dictionary<int, CrossSectionData> ModifiedCss { get; set; }

		public Dictionary<int, MaterialData> ModifiedMaterials { get; set; }

		public Dictionary<int, BoltAssemblyData> ModifiedBoltAssemblies { get; set; }

		public Dictionary<int, MaterialData> NewMaterials { get; set; }

		public Dictionary<int, BoltAssemblyData> NewBoltAssemblies { get; set; }

		public IConnItemPersitence ConnItemPersitence { get; set; }
		public LibCommandFactory LibCommandFactory { get; set; }
	}
}
