/*
 * Converts a connection descriptor into a connection project. Create first prepares the shared
 * container services and a default project. It then indexes shared cross sections by name plus
 * first component material and adds a single connection. When a main connection point exists, it
 * runs four passes; each opens a new data provider service on the project as it stands at that
 * moment, takes the connection model and editor context, and adds one group of entities: members,
 * plates, solids and cuts, then bolts and anchors, then welds, then contacts. Afterwards it
 * imports the optional code setup, switches beam segments to automatic length and fills in the
 * project metadata. The helpers below reuse existing cross sections where possible and turn cut
 * references into operation path strings.
 */
namespace PrideZa.OpenModelLink;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using SyneLin.MprlModel.StorageManager;
using SyneLin.Services;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Lib;
using SyneLin.WsLibCssService.LibraryEntities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.Common.CheckMember;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using OpenModelUtilities;
using Unity;

/// <summary>
/// The procedure for converting the IDEA OpenModel solid connection to a connection project, which is basic
/// IDEA protected data.
/// </summary>
internal partial class IdeaConProjFactory : IDisposable

	{

	#region public methods

	/// <summary>
	/// Create project from connection descriptor
	/// </summary>
	/// <param name="conDescriptor"> connection descriptor </param>
	/// <param name="libEntityRepository">Shared connection entities</param>
	/// <returns>project, adds protected data into OpenModel</returns>
	internal ConDataContract Create(ConnectionDescriptor conDescriptor, out IConnectionModel connectionModel, ILibEntityRepository libEntityRepository = null)
		{
		this.ideaLogger.LogDebug("Create");
		this.CssFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, null);

		// The container is created only when none exists, and only then is a units provider
		// registered; a container that already exists is used as found.
		if (SharedAppData.Container is null)
			{
			SharedAppData.Container = new UnityContainer();
			UnitsProvider unitsProvider = new UnitsProvider();
			SharedAppData.Container.RegisterInstance<IUnitsProvider>(unitsProvider);
			}

		// Resolve builds the concrete factory, and registering that object as an instance makes
		// every later Resolve in the process return the same factory.
		if (!SharedAppData.Container.IsRegistered<FastenerLibFactory>())
			{
			var fastenerLibFactory = SharedAppData.Container.Resolve<FastenerLibFactory>();
			SharedAppData.Container.RegisterInstance<FastenerLibFactory>(fastenerLibFactory);
			}

		// MPRL setup runs once per container. The default storage type is set before the manager
		// is constructed, so the manager and the data storage both use XML plain text.
		if (!SharedAppData.Container.IsRegistered<IMprlManager>())
			{
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = StorageType.XMLPlainText;
			IMprlManager mprlMng = new MprlManager(StorageType.XMLPlainText);
			SharedAppData.Container.RegisterInstance(mprlMng);
			MprlSimpleService.InitializeDataStorage(StorageType.XMLPlainText);
			}

		this.ideaLogger.LogDebug("Create - CreateDefault project");
		// A repository of the WsLibEntityRepository type replaces the project's default materials,
		// cross sections and bolt assemblies with its own collections; any other repository leaves
		// the defaults as they are.
		ConDataContract project = ConDataContract.CreateDefault(this.DesignCode);
		if (libEntityRepository is WsLibEntityRepository wsLibEntityRepository)
			{
				this.ideaLogger.LogDebug("Create - shared materials crosssections and boltassemly");

			//// add css to connection
			project.Material = wsLibEntityRepository.WsMaterials;
			project.CrossSection = wsLibEntityRepository.WsCrossSections;
			project.BoltAssembly = wsLibEntityRepository.WsBoltAssemblies;
			}

		project.ProjectData.CountryCode = this.DesignCode;

		// fill the cross sections, without restoring
		this.CrossSections = new Dictionary<string, CssDescriptor > ();
		// Each key joins the cross-section name (or LongName when Name is null) with the material
		// name of its first component, so "HEA200" in "S235" becomes "HEA200S235". When a key
		// appears twice, the first entry is kept. Every section needs at least one component, and
		// a section with a null Name must be the concrete CrossSection class for the cast to
		// succeed.
		if (libEntityRepository != null)
			{
			var shared_crosssections = libEntityRepository.GetContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>();
			if (shared_crosssections != null)
				foreach (var css in shared_crosssections)
					{
					var cssDictionary = new CssDescriptor(css.Id, css);
					string name = css.Name != null ? css.Name : ((GALVENO.StructModel.Libraries.CrossSection.CrossSection)css).LongName;
					string matName = css.Components.Items[0].Material.Name;
					if ( ! this.CrossSections.ContainsKey(name+matName))
						this.CrossSections.Add(name + matName, cssDictionary);
					}
			}

		// The material provider receives the repository only when it is a WsLibEntityRepository;
		// otherwise it receives null.
		this.MatProvider = new MaterialProvider(project, this.DesignCode, libEntityRepository as WsLibEntityRepository);
		
		// create new connection
		ConnData connectionData = ConnData.Default;
		// The connection Id and the header NodeId both come from the connection point Id, which
		// later steps use to find this connection in project.Connections.
		connectionData.Id = conDescriptor.ConnectionPoint.Id;
		connectionData.Header.Name = conDescriptor.Name;
		connectionData.Header.DesignCode = this.DesignCode;
		connectionData.Header.NodeId = conDescriptor.ConnectionPoint.Id;
		connectionData.Header.CreateCodeDependentDataDefault(this.CodeEditionData);

		// The counters are reset to 1 at the start of each Create call, so numbering begins again
		// for every project built by this factory.
		this.CurrentBeamId = 1;
		this.OperationId = 1;
		this.BeamShorteningInx = 1;

		var callback = new NullWsServiceCallback();
		// The connection is added before the early return. A descriptor without a main connection
		// point therefore still produces a project containing this header-only connection, and
		// connectionModel comes back null.
		project.Connections.Add(connectionData.Id, connectionData);
		if ( conDescriptor.MainConnectionPoint == null )
			{
			connectionModel = null;
			return project;
			}

		// First pass. The whole project is serialized as binary init data for the service, and the
		// model and editor context are then fetched by the connection header's ConnectionID.
		using (var conDPS = new ConDataProviderService(callback))
			{
			var serviceStreamData = DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
				new WsServiceInitData<ConDataContract>()
				{
				AppName = "Con",
				SubApp = "con",
				RequiredCulture = "en",
				ServiceInitData = project,
				});
			byte[] openRes = null;
			IWsService wsService = conDPS;
			wsService.BeginOpenService(serviceStreamData, res => openRes = wsService.EndOpenService(res), null);
			IConnectionEditorContext conContext;
			conDPS.GetModel(project.Connections[connectionData.Id].Header.ConnectionID, out connectionModel, out conContext);

			// Rounding falls back to None when the service, its pre-design service or its settings
			// are null.
			var settings = conDPS?.PreDesignService?.PreDesignSettings;
			var prec = settings != null ? settings.PreferredRounding : PreferredRounding.None;
			// A single context provider, built from this pass's data and model, is passed to every
			// add method in the pass.
			var conContextProvider = new SelfConnectionEditorContextProvider(conContext.DataWs, conContext.ConnectionModel, prec);
			IMprlManager mprlManager = SharedAppData.Container.Resolve<IMprlManager>();
			// The folded-plate collections are reset here, before plates and folded plates are
			// added in this pass, so entries from an earlier Create call are cleared.
			this.FoldedCutPlates = new Dictionary<double, GeneralPlateData>();
			this.RelationWeldFoldedPlates = new List<RelationWeldFoldedPlate>();

			this.ideaLogger.LogDebug("Create - AddBeamsInConnection");
			// add beams
			AddBeamsInConnection(conDescriptor, project, connectionData, contextProvider: conContextProvider);
				this.ideaLogger.LogDebug("Create - AddAddedBeamsInConnection");
				
				// add added beam
				AddAddedBeamsInConnection(conDescriptor, project, connectionData, mprlManager, contextProvider: conContextProvider);
				this.ideaLogger.LogDebug("Create - AddPlatesInConnection");

			// add plates
			AddPlatesInConnection(conDescriptor, connectionData, mprlManager, contextProvider: conContextProvider);
				this.ideaLogger.LogDebug("Create - AddFoldedPlates");

				//add folded plates
				AddFoldedPlates(conDescriptor, connectionData, mprlManager, contextProvider: conContextProvider);
				this.ideaLogger.LogDebug("Create - AddSolidInConnection");

			// add solids
			AddSolidInConnection(conDescriptor, project, connectionData, mprlManager, contextProvider: conContextProvider);
				this.ideaLogger.LogDebug("Create - AddCutBeamByBeam");

			// add operation
			AddCutBeamByBeam(conDescriptor, project, connectionData, conContextProvider);
			}

		// add welds
		ConnectionDescriptorFactory.AddWeldDescriptors(conDescriptor);

		// Second pass. It starts after AddWeldDescriptors has extended the descriptor, and it
		// reserializes the project so that its model includes everything written by the first
		// pass.
		using (var conDPS = new ConDataProviderService(callback))
			{
			var serviceStreamData = DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
				new WsServiceInitData<ConDataContract>()
				{
				AppName = "Con",
				SubApp = "con",
				RequiredCulture = "en",
				ServiceInitData = project,
				});
			byte[] openRes = null;
			IWsService wsService = conDPS;
			wsService.BeginOpenService(serviceStreamData, res => openRes = wsService.EndOpenService(res), null);
			IConnectionEditorContext conContext;
			conDPS.GetModel(project.Connections[connectionData.Id].Header.ConnectionID, out connectionModel, out conContext);

			var settings = conDPS?.PreDesignService?.PreDesignSettings;
			var prec = settings != null ? settings.PreferredRounding : PreferredRounding.None;
			var conContextProvider = new SelfConnectionEditorContextProvider(conContext.DataWs, conContext.ConnectionModel, prec);

			// resolve welds after creation of all entites
			ResolveBoltsAndWelds(conDescriptor, project, connectionData, contextProvider: conContextProvider, connectionModel);
			}

		// Third pass. Welds are added only after bolts and anchors have been written and the
		// project reserialized.
		using (var conDPS = new ConDataProviderService(callback))
			{
			var serviceStreamData = DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
				new WsServiceInitData<ConDataContract>()
				{
				AppName = "Con",
				SubApp = "con",
				RequiredCulture = "en",
				ServiceInitData = project,
				});
			byte[] openRes = null;
			IWsService wsService = conDPS;
			wsService.BeginOpenService(serviceStreamData, res => openRes = wsService.EndOpenService(res), null);
			IConnectionEditorContext conContext;
			conDPS.GetModel(project.Connections[connectionData.Id].Header.ConnectionID, out connectionModel, out conContext);

			var settings = conDPS?.PreDesignService?.PreDesignSettings;
			var prec = settings != null ? settings.PreferredRounding : PreferredRounding.None;
			var conContextProvider = new SelfConnectionEditorContextProvider(conContext.DataWs, conContext.ConnectionModel, prec);

			this.ideaLogger.LogDebug("Create - AddWelds");
			AddWelds(conDescriptor, connectionData, connectionModel, conContextProvider);
			}

		// Fourth pass. Contacts are resolved last, on a model reopened after all the weld changes.
		using (var conDPS = new ConDataProviderService(callback))
			{
			var serviceStreamData = DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(
				new WsServiceInitData<ConDataContract>()
				{
				AppName = "Con",
				SubApp = "con",
				RequiredCulture = "en",
				ServiceInitData = project,
				});
			byte[] openRes = null;
			IWsService wsService = conDPS;
			wsService.BeginOpenService(serviceStreamData, res => openRes = wsService.EndOpenService(res), null);
			IConnectionEditorContext conContext;
			conDPS.GetModel(project.Connections[connectionData.Id].Header.ConnectionID, out connectionModel, out conContext);

			var settings = conDPS?.PreDesignService?.PreDesignSettings;
			var prec = settings != null ? settings.PreferredRounding : PreferredRounding.None;
			var conContextProvider = new SelfConnectionEditorContextProvider(conContext.DataWs, conContext.ConnectionModel, prec);

			// resolve contacts after creation of all entites
			ResolveContacts(connectionData, conContextProvider, connectionModel);
			}

		// add connection setup
		if (conDescriptor.OpenModel.ConnectionSetup != null)
			{
				// Code setup import: a setup of the project's TypeId is created from the
				// container's factory, and its default init data is cloned into the project. When
				// that data is not null, FromLORDEREL fills it from the descriptor's connection
				// setup. The service opened around this step is disposed when the step ends.
				this.ideaLogger.LogDebug("Create - Import code setup");
				using (new ConDataProviderService(callback))
				{
				CodeSetupFactory codeSetupFactory = new CodeSetupFactory(SharedAppData.Container);
				CodeSetupItem codeSetup = SharedAppData.Container.Resolve<CodeSetupFactory>().CreateType(project.CodeSetup.TypeId);
				LibItemDefine codeSetupDef = codeSetup.CreateDefine();
				project.CodeSetup.LibData = codeSetup.CreateDefine().InitData.Clone();
				if (project.CodeSetup.LibData != null)
					{
						this.ideaLogger.LogDebug("Create - Import code setup FromLORDEREL");
						codeSetup.FromLORDEREL(project.CodeSetup.LibData, conDescriptor.OpenModel.ConnectionSetup);
					}
				}
			}

		// For each beam in each connection, the beam data is copied into command data, marked
		// Imported and given Length 0, then written back. This Imported flag with zero length is
		// what the comment below calls automatic length.
		this.ideaLogger.LogDebug("Create - set beam automatic len");
		//set all beams to automatic
		foreach (var connData in project.Connections)
			{
			foreach (var beam in connData.Value.Beams)
				{
				var commandItem = new SegmentLibCmd(null);
				CreateSegmentCommandData data = new CreateSegmentCommandData();
				commandItem.ToCM(data, beam.Value.Data);
				data.Imported = true;
				data.Length = 0;
				commandItem.FromCM(beam.Value.Data, data);
				}
			}



		// The metadata fields are null-propagated, so a missing descriptor part leaves the field
		// null. Date is the local time at the moment of creation.
		project.ProjectData.Author = conDescriptor?.OpenModel?.OriginSettings?.Author;
		project.ProjectData.Name = conDescriptor?.ConnectionPoint?.Name;		
		project.ProjectData.Description = conDescriptor?.OpenModel?.OriginSettings?.ProjectDescription;
		project.ProjectData.Date = DateTime.Now;
		
		this.ideaLogger.LogDebug("Create - return project");
		return project; 
		}
	#endregion

	#region private methods
	
	/// <summary>
	/// Bolts are added first, because folded-plate welds take their cost name from them; anchors
	/// come last.
	/// </summary>
	private void ResolveBoltsAndWelds(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IConnectionEditorContextProvider contextProvider, IConnectionModel connectionModel)
		{
		this.ideaLogger.LogDebug("ResolveBoltsAndWelds");

		this.ideaLogger.LogDebug("AddBolts");
		AddBolts(conDescriptor, project, this.MatProvider, connectionData, connectionModel, contextProvider: contextProvider);
			this.ideaLogger.LogDebug("AddWeldsOfFoldedPlate");
			// must be after add bolts to set correct cost name
			AddWeldsOfFoldedPlate(connectionData, contextProvider);
			this.ideaLogger.LogDebug("AddAnchor");
		AddAnchor(conDescriptor, project, this.MatProvider, connectionData, connectionModel, contextProvider: contextProvider);
		}

	/// <summary>
	/// Thin wrapper that keeps contacts in a separate step so Create can call it in its own service
	/// pass.
	/// </summary>
	private void ResolveContacts(ConnData connectionData, IConnectionEditorContextProvider contextProvider, IConnectionModel connectionModel)
		{
		this.ideaLogger.LogDebug("ResolveContacts");
		AddContacts(connectionData, connectionModel, contextProvider: contextProvider);
		}

	/// <summary>
	/// Get cross section
	/// </summary>
	/// <param name="crossSections">cross section data from conn. descriptor</param>
	/// <param name="crossSection">cross section</param>
	/// <param name="matDescriptor">material descriptor</param>
	private static CssDescriptor GetCrossSection(ConDataContract project, Dictionary<string,CssDescriptor> crossSections,
	GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, MaterialDescriptor matDescriptor, ref GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
	{
	_ = matDescriptor.Material;
	CssDescriptor cssDescriptor;
	string asProfile = crossSection.Name;

	if (!crossSections.TryGetValue(asProfile, out cssDescriptor ))
		{
		cssDescriptor = AddCssToProject(project, crossSections, matDescriptor, crossSection, asProfile, null);
		}
	else
		css = cssDescriptor.IdeaCss;

	return cssDescriptor;
	}

	private static CssDescriptor GetCrossSection(ConDataContract project, Dictionary<string, CssDescriptor> crossSections,
	IDesignMember beam, MaterialDescriptor matDescriptor, IMaterialContainerConversionTable materiaConversionTable, ref GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
	{
	_ = matDescriptor.Material;
	CssDescriptor cssDescriptor;
	// Only the beam's first member, taken as a 1D member, and that member's first element are
	// read. Both must exist, otherwise a NullReferenceException or an index error follows.
	var element = (beam.Members[0] as GALVENO.StructModel.Structure.IMember1D).Elements1D[0];

	// The key is built the same way as in Create, name or LongName followed by the first
	// component's material, so sections indexed there are found here. For example, "IPE300" with
	// "S355" gives "IPE300S355".
	string matKey = element.CrossSectionBegin.Name != null? element.CrossSectionBegin.Name: ((GALVENO.StructModel.Libraries.CrossSection.CrossSection)element.CrossSectionBegin).LongName;
	string componentMaterial = element.CrossSectionBegin.Components.Items[0].Material.Name;

	if (!crossSections.TryGetValue(matKey+componentMaterial, out cssDescriptor))
		{
		// Only the bare name is passed; AddCssToProject appends the material name itself when it
		// builds the key.
		cssDescriptor = AddCssToProject(project, crossSections, matDescriptor, element.CrossSectionBegin, matKey, materiaConversionTable);
		}
	else
		css = cssDescriptor.IdeaCss;

	return cssDescriptor;
	}

	private static CssDescriptor AddCssToProject(ConDataContract project, Dictionary<string, CssDescriptor> crossSections,
		MaterialDescriptor matDescriptor, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, string asProfileKey,
		IMaterialContainerConversionTable materiaConversionTable)
		{

		// cssId stays -1 unless a project cross section's name plus first material name equals the
		// key plus this section's material. The first such match wins, and every project entry
		// must have at least one material for list[0] to exist.
		int cssId = -1;
		string cmpMaterial = css.Components.Items[0].Material.Name;
		// for shared crossections, it is necessary to find crossec in table cross sections CrossSectionData
		foreach ( var cr in project.CrossSection)
			{
			var list = cr.Value.GetMaterials().ToList();
			if ( cr.Value.Name + list[0].Name == asProfileKey + cmpMaterial )
				{
				cssId = cr.Key;
				break;
				}
			}

		// crossection was found in project -> is SHARED crossection
		if (cssId>0)
			{
			// Only a positive id counts as found. A shared match returns a descriptor carrying the
			// project's key and adds nothing new to the project.
			var cssDesc = new CssDescriptor(cssId, css);
			if (crossSections.ContainsKey(asProfileKey + cmpMaterial) == false)
				{
				crossSections.Add(asProfileKey + cmpMaterial, cssDesc);
				}
			return cssDesc;
			}

		// For a new section, a library item is created from the section's GUID and defined with no
		// rounding. Its init data is then filled from the section, the material id and the
		// optional conversion table, and validated.
		Guid cssGuid = CssItemHelper.GetCssGUID(css);
		ICssItem cssLibImpl = CssItemFactory.Create(cssGuid);

		LibItemDefine cssLibDef = cssLibImpl.Define(PreferredRounding.None);

		cssLibImpl.UpdateCrossSection(cssLibDef.InitData, css, matDescriptor.IdeaId, materiaConversionTable);

		ValidateResult validateResult = cssLibImpl.Validate(cssLibDef.InitData);
		// The validated short name is always overwritten with the section's own Name when it is
		// blank or different, so the stored data carries the same name as the source section.
		if ((string.IsNullOrWhiteSpace(validateResult.ResData.ShortName)) || (validateResult.ResData.ShortName != css.Name))
			{
			validateResult.ResData.ShortName = css.Name;
			}

		// Every new entry is stored as steel.
		var cssData = new SyneLin.WsLibCssService.CrossSectionData()
			{
			LibraryId = cssGuid,
			Name = css.Name,
			LibData = validateResult.ResData,
			CssType = MaterialType.steel
			};

		// New sections are keyed by their own Id both in the project and in the returned
		// descriptor, unlike shared ones, which use the project's key.
		var cssDescriptor = new CssDescriptor(css.Id, css);
		project.CrossSection.Add(css.Id, cssData);

		// The lookup dictionary is only extended, never overwritten; if the key already exists,
		// the earlier descriptor stays.
		if (crossSections.ContainsKey(asProfileKey+cmpMaterial) == false)
			{
			crossSections.Add(asProfileKey + cmpMaterial, cssDescriptor);
			}

		return cssDescriptor;
		}
	#endregion
	#region assembly path help method

	/// <summary>
	/// Returns the application folder under the user's local application data. This only builds the
	/// path and does not create the folder.
	/// </summary>
	internal static string GetAppTempDir()
		{
		string machineInfoPath =
			Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"SYNELIN");

		return machineInfoPath;
		}

	/// <summary>
	/// Same base folder as GetAppTempDir, with a TempWS subfolder.
	/// </summary>
	internal static string GetAppTempWSDir()
		{
		string machineInfoPath =
			Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"SYNELIN", "TempWS");

		return machineInfoPath;
		}
	internal static string GetProjTempDir()
		{
		// Every call returns a new GUID-named subfolder path under the TempWS directory, so two
		// calls never return the same path. The folder itself is not created.
		string machineInfoPath = Path.Combine(GetAppTempWSDir(), Guid.NewGuid().ToString());

		return machineInfoPath;
		}
	#endregion

	#region IDisposable Members

	/// <summary>
	/// Standard dispose pattern. The finalizer is suppressed because all cleanup happens here.
	/// </summary>
	public void Dispose()
		{
		Dispose(true);
		GC.SuppressFinalize(this);
		}

	// Protected implementation of Dispose pattern.
	protected void Dispose(bool disposing)
		{
		// The disposed flag makes repeated Dispose calls do nothing. MatProvider is disposed and
		// cleared only when disposing is true.
		if (!this.disposed)
			{
			if (disposing)
				{
				if (this.MatProvider != null)
					{
					this.MatProvider.Dispose();
					this.MatProvider = null;
					}
				}

			this.disposed = true;
			}
		}
	#endregion



	/// <summary>
	/// Adds the cut beam by beam, FinitInst="xxx" acts like a cutting object 
	/// </summary>
	/// <param name="conDescriptor">The connection descriptor.</param>
	/// <param name="project">The project.</param>
	/// <param name="connectionData">The connection data.</param>
	/// <param name="contextProvider">The context provider.</param>
	private void AddCutBeamByBeam(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IConnectionEditorContextProvider contextProvider = null)
		{
		// This local counter is separate from the OperationId field. It advances only for items
		// whose cutting object and target object both resolve, so skipped items use up no
		// operation id.
		int operationId = 1;
		List<string> cuttingObjectIdea = new List<string>();

		foreach (var cutBeamByItem in conDescriptor.CutBeamByBeam)
			{
			// Each item needs a path for the cutting object and a path for the object to be cut;
			// if either is missing, the item is logged and skipped.
			string cuttingObjectPath = "";
			string cuttingObjectName = "";
			(cuttingObjectPath, cuttingObjectName) = GetObjectPathAndName(cutBeamByItem.CuttingObject.TypeName, cutBeamByItem.CuttingObject, conDescriptor);

			if (string.IsNullOrWhiteSpace(cuttingObjectPath))
				{
				this.ideaLogger.LogInformation($"Not found cutting object {cutBeamByItem.CuttingObject.TypeName} Id {cutBeamByItem.CuttingObject.Id}");
				continue;
				}

			string toBeCutObjectPath = "";
			(toBeCutObjectPath, _) = GetObjectPathAndName(cutBeamByItem.ModifiedObject.TypeName, cutBeamByItem.ModifiedObject, conDescriptor);
			if (string.IsNullOrWhiteSpace(toBeCutObjectPath))
				{
				this.ideaLogger.LogInformation($"Not found object modified {cutBeamByItem.ModifiedObject.TypeName} Id {cutBeamByItem.ModifiedObject.Id}");
				continue;
				}

			// The modified object's type name alone decides the kind of operation: "PlateData"
			// creates a plate cut, and any other type creates a member cut.
			if (cutBeamByItem.ModifiedObject.TypeName == "PlateData")
				{
				CreateCutPlateOperation(connectionData, contextProvider, operationId, cutBeamByItem, cuttingObjectPath, cuttingObjectName, toBeCutObjectPath);
				}
			else
				{
				CreateCutMemberOperation(connectionData, contextProvider, operationId, cutBeamByItem, cuttingObjectPath, cuttingObjectName, toBeCutObjectPath);
				}

			operationId++;
			}
		}

	/// <summary>
	/// Converts a descriptor reference into an operation path and a kind, for example
	/// "BeamByOperationId(3)" with "Beam", or "PartByOperationId(5)" with "Plate". When a plate
	/// reference matches no plate, it returns nulls; other misses return empty strings. The caller
	/// treats both as not found.
	/// </summary>
	private (string, string) GetObjectPathAndName(string objectTypeName, ReferenceElement findingObject, ConnectionDescriptor conDescriptor)
		{
		string path = string.Empty;
		string name = string.Empty;
		if (objectTypeName == "PlateData")
			{
			PlateDescriptor foundedPlates = conDescriptor.Plates.Find(plt => plt.Plate.Id == findingObject.Id);
			if (foundedPlates == null)
				return (null, null);

			// A negative plate is looked up in BeamIdMap first, by its original model id. Only
			// when it is not there is PltIdMap tried, which gives a part path.
			if (foundedPlates.Plate.IsNegativeObject)
				{

				if (conDescriptor.BeamIdMap.TryGetValue(foundedPlates.Plate.OriginalModelId, out int beamId))
					{
					path = $"BeamByOperationId({beamId})";
					name = "Beam";
					}
				else
					if (foundedPlates != null)
					if (conDescriptor.PltIdMap.TryGetValue(foundedPlates.Plate.OriginalModelId, out int _id))
						{
						path = $"PartByOperationId({_id})";
						name = "Plate";
						}
				}
			else // positive object, cut plate by "object"
				{
				// For a positive object, a plate with a matching Id is looked up in PltIdMap.
				// Otherwise the code falls back to a beam with that Id, still looked up in
				// PltIdMap and still reported as a "Plate" path.
				var plateByModelId = conDescriptor.Plates.Find(x => x.Plate.Id == findingObject.Id);
				if (plateByModelId != null && conDescriptor.PltIdMap.TryGetValue(plateByModelId.Plate.OriginalModelId, out int _id))
					{
					path = $"PartByOperationId({_id})";
					name = "Plate";
					}
				else
					{
					var beamByModelId = conDescriptor.Beams.Find(x => x.BeamOM.Id == findingObject.Id);
					if (beamByModelId != null && conDescriptor.PltIdMap.TryGetValue(beamByModelId.BeamOM.OriginalModelId, out int _id2))
						{
						path = $"PartByOperationId({_id2})";
						name = "Plate";
						}
					}
				}
			}
		else
			{
			// For any other type, ordinary beams are tried first and added beams second, both
			// through BeamIdMap. For example, a beam whose original model id maps to 3 gives
			// "BeamByOperationId(3)".
			BeamDescriptor foundedBeams = conDescriptor.Beams.Find(x => x.BeamOM.Id == findingObject.Id);
			if (foundedBeams != null && conDescriptor.BeamIdMap.TryGetValue(foundedBeams.BeamOM.OriginalModelId, out int _id))
				{
				path = $"BeamByOperationId({_id})";
				name = "Beam";
				}
			else
				{
				//Added beam cannot be cut by a plate
				var beamByModelId = conDescriptor.AddedBeams.Find(x => x.BeamOM.Id == findingObject.Id);
				if (beamByModelId != null && conDescriptor.BeamIdMap.TryGetValue(beamByModelId.BeamOM.OriginalModelId, out int _id2))
					{
					path = $"BeamByOperationId({_id2})";
					name = "Beam";
					}
				}
			}
		return (path, name);
		}
	}
