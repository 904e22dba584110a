using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// The finite element model of one analysis: it holds what the model builders add and lets
	/// the readers look it up. The solver itself is outside the code (see CI.K2Solver).
	/// </summary>
	[Serializable]
	public class AnalysisModelK2 : IAnalysisModel
	{
		public AnalysisModelK2()
		{
		}

		public AnalysisModelK2(string directory, int id)
		{
			Directory = directory;
			Id = id;
		}

		public int Id { get; set; }

		/// <summary>The status the solver reported, null before the model is initialized.</summary>
		public ISolverStatus Status { get; set; }

		public Nodes Nodes { get; set; } = new Nodes();

		public SolverAnalysisType AnalysisType { get; set; }

		public string Directory { get; set; }

		public string FileNameNoExt { get; set; }

		public string NameSolverInputFileNoExt { get; set; }

		public string ResultsPath { get; set; }

		public string ResultsFileName { get; set; }

		public string Key { get; set; }

		public GALVENO.StructModel.IStructuralModel StructuralModel { get; set; }

		public IMeshSetup MeshSetupData { get; set; } = new MeshSetup();

		public IDictionary<int, IPoint3D> MapedNodes { get; set; } = new Dictionary<int, IPoint3D>();

		public IDictionary<int, IList<IFemElement1D>> MapStructuralElem1D { get; set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement2D>> MapStructuralElem2D { get; set; } = new Dictionary<int, IList<IFemElement2D>>();

		public IDictionary<int, IList<IFemElement2D>> MapWeldElements { get; set; } = new Dictionary<int, IList<IFemElement2D>>();

		public IDictionary<int, IList<IPoint3D>> MapWeldPoints { get; set; } = new Dictionary<int, IList<IPoint3D>>();

		public IDictionary<int, IDictionary<int, ISinglePointConstraint>> MapSinglePointConstraint { get; set; } = new Dictionary<int, IDictionary<int, ISinglePointConstraint>>();

		public IList<IFemElement1D> Elements1D { get; set; } = new List<IFemElement1D>();

		public IList<IFemElement2D> Elements2D { get; set; } = new List<IFemElement2D>();

		public IList<IFemElement2DPoly> Elements2DPoly { get; set; } = new List<IFemElement2DPoly>();

		public SolverLoadCases LoadCases { get; set; } = new SolverLoadCases();

		public IList<ISinglePointConstraint> SinglePointConstraints { get; set; } = new List<ISinglePointConstraint>();

		public IDictionary<int, IList<IFemElement1D>> MemberElements { get; set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement1D>> ElementsOnMembers { get; set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement1D>> ReferenceToAnalysisModel { get; set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement2D>> PlateElements { get; set; } = new Dictionary<int, IList<IFemElement2D>>();

		public IDictionary<int, IPoint3D> SupportedNodes { get; set; } = new Dictionary<int, IPoint3D>();

		public IList<IRbe3> Rbe3s { get; set; } = new List<IRbe3>();

		public IList<IMpc> Mpcs { get; set; } = new List<IMpc>();

		public IList<IPBush> PBushes { get; set; } = new List<IPBush>();

		public IList<IPBush20> PBush20s { get; set; } = new List<IPBush20>();

		public IList<IEmbedmentZone> EmbedmentZones { get; set; } = new List<IEmbedmentZone>();

		public IList<PhysicalType1DGeneral> PhysicalTypes1D { get; set; } = new List<PhysicalType1DGeneral>();

		public IList<MaterialIso> MaterialsIso { get; set; } = new List<MaterialIso>();

		public IDictionary<int, IPoint3D> NodePositions
		{
			get { return MapedNodes; }
		}

		public IDictionary<int, IPoint3D> NodesById
		{
			get { return MapedNodes; }
		}

		public IDictionary<int, IPoint3D> PointsById
		{
			get { return MapedNodes; }
		}

		public IDictionary<int, IList<IFemElement1D>> MapElement1D
		{
			get { return MapStructuralElem1D; }
		}

		public IDictionary<int, IList<IFemElement1D>> FemElement1DsByModelId
		{
			get { return MapStructuralElem1D; }
		}

		public IList<ISinglePointConstraint> SinglePointsConstraint
		{
			get { return SinglePointConstraints; }
		}

		public IList<IFemElement2D> FemElementsPlane
		{
			get { return Elements2D; }
		}

		public IList<IFemElement2DPoly> FemElements2DPoly
		{
			get { return Elements2DPoly; }
		}

		public IList<IRbe3> Rbe3Elements
		{
			get { return Rbe3s; }
		}

		public IList<MaterialIso> Materials
		{
			get { return MaterialsIso; }
		}

		public IList<PhysicalType1DGeneral> PhysicalTypes
		{
			get { return PhysicalTypes1D; }
		}

		public IDictionary<int, IList<IFemElement1D>> ElementMapping
		{
			get { return MapStructuralElem1D; }
		}

		public IDictionary<int, IList<IFemElement1D>> FemElements1D
		{
			get { return MapStructuralElem1D; }
		}

		public IDictionary<int, IList<IFemElement2D>> WeldsById
		{
			get { return MapWeldElements; }
		}

		public IList<IFemElement2D> FemElements2D
		{
			get { return Elements2D; }
		}

		public IDictionary<int, IList<IFemElement1D>> ReinforcementElement1Ds
		{
			get { return ReinforcementElements1D; }
		}

		public IDictionary<int, int> IdentificationMap { get; set; } = new Dictionary<int, int>();

		public IDictionary<int, IFemElement2D> ReinforcementElements2D { get; set; } = new Dictionary<int, IFemElement2D>();

		public IDictionary<int, int> ReinforcementBonds { get; set; } = new Dictionary<int, int>();

		public IList<IConcreteReinforcementBondElement> ConcreteReinforcementBond
		{
			get { return ConcreteBondElements; }
		}

		public IList<IFemElement1D> GetElements1D()
		{
			return Elements1D;
		}

		public IList<IConcreteReinforcementBushElement> GetConcreteReinforcements()
		{
			return ConcreteBushElements;
		}

		public IList<IConcreteReinforcementBushElement> GetConcretReinforcementModel()
		{
			return ConcreteBushElements;
		}

		public IAnalysisModel Mesh => this;

		public IAnalysisModel Mapping => this;

		public IAnalysisModel FemModel => this;

		/// <summary>The finite elements the model element was divided into, in order; empty when it has none.</summary>
		public IList<IFemElement1D> GetFEs1DInModelElement(int modelElementId)
		{
			IList<IFemElement1D> elements;
			return MapStructuralElem1D.TryGetValue(modelElementId, out elements) ? elements : new List<IFemElement1D>();
		}

		public IList<IFemElement1D> GetFemElements(int modelElementId)
		{
			return GetFEs1DInModelElement(modelElementId);
		}

		public IPoint3D GetNodePoint(int nodeId)
		{
			return Nodes.GetPoint(nodeId);
		}

		/// <summary>The nodes that a 1D or 2D element uses, each once, in the order first used.</summary>
		public IList<IPoint3D> GetConnectedNodes()
		{
			IEnumerable<int> ids = Elements1D.SelectMany(e => new[] { e.BeginNode, e.EndNode })
				.Concat(Elements2D.SelectMany(e => e.Nodes));
			return ids.Distinct().Select(Nodes.GetPoint).Where(node => node != null).ToList();
		}

		public IList<IPoint3D> AllNodes()
		{
			return Nodes.ToList();
		}

		public IList<IPoint3D> GetFeNodes()
		{
			return Nodes.ToList();
		}

		public IList<IFemElement1D> GetFemElement1Ds()
		{
			return Elements1D;
		}

		public bool TryGetNode(int id, out IPoint3D node)
		{
			return Nodes.TryGetValue(id, out node);
		}

		public bool TryGetSolverStatus(out ISolverStatus status)
		{
			status = Status;
			return status != null;
		}

		public bool GetSolverStatus(out ISolverStatus status)
		{
			return TryGetSolverStatus(out status);
		}

		public bool SolverStatus(out ISolverStatus status)
		{
			return TryGetSolverStatus(out status);
		}

		public bool Initialize(out ISolverStatus status)
		{
			Status = new SolverStatus();
			status = Status;
			return true;
		}

		public void SetActualSolverPath(string path)
		{
			Directory = path;
		}

		public void SetCurrentCaseName(string caseName)
		{
			FileNameNoExt = caseName;
		}

		public IList<ISpring> Springs { get; set; } = new List<ISpring>();

		public IList<Nlparm6> nlparm { get; } = new List<Nlparm6>();

		public IList<LSteps> lsteps { get; } = new List<LSteps>();

		public IList<IFemElement3D> Elements3D { get; set; } = new List<IFemElement3D>();

		public IList<IRbe3> Links { get; set; } = new List<IRbe3>();

		public IDictionary<int, IDictionary<int, IList<IFemElement2D>>> Elements2DByMember { get; set; } = new Dictionary<int, IDictionary<int, IList<IFemElement2D>>>();

		public IDictionary<int, IList<IFemElement2D>> ElementsByPart { get; set; } = new Dictionary<int, IList<IFemElement2D>>();

		public IDictionary<int, IList<IFemElement3D>> FemElements3DByMaterial { get; set; } = new Dictionary<int, IList<IFemElement3D>>();

		public IDictionary<int, IDictionary<int, IList<ISinglePointConstraint>>> GroupsOfSpringsContraints { get; set; } = new Dictionary<int, IDictionary<int, IList<ISinglePointConstraint>>>();

		public IDictionary<int, IList<IFemElement1D>> ReinforcementElements1D { get; set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, int> ElementWalls { get; set; } = new Dictionary<int, int>();

		public IList<IRbe3> RBEs
		{
			get { return Links; }
		}

		public SolverLoadCases SolverLoadCases
		{
			get { return LoadCases; }
		}

		public IList<PhysicalType1DGeneral> PhysicalTypes1DGeneral
		{
			get { return PhysicalTypes1D; }
		}

		public IDictionary<int, INetReinforcement> NetReinforcements { get; set; } = new Dictionary<int, INetReinforcement>();

		public IDictionary<int, INetReinforcement> CompressionNetReinforcements { get; set; } = new Dictionary<int, INetReinforcement>();

		public IList<IVertex> Vertices { get; set; } = new List<IVertex>();

		public IList<IConcreteReinforcementBondElement> ConcreteBondElements { get; set; } = new List<IConcreteReinforcementBondElement>();

		public IList<IConcreteReinforcementBondElement> ConcreteReinforcementBondElements
		{
			get { return ConcreteBondElements; }
		}

		public IList<IMaterialDiagram> MaterialDiagrams { get; set; } = new List<IMaterialDiagram>();

		public IList<IMaterialNonlinearity> MaterialsNonlinear { get; set; } = new List<IMaterialNonlinearity>();

		public IList<MaterialNonlinearityConcreteMatS7> MaterialsConcreteMatS7 { get; set; } = new List<MaterialNonlinearityConcreteMatS7>();

		public IDictionary<int, Node> UmbilicationNodes { get; set; } = new Dictionary<int, Node>();

		public IDictionary<int, IDictionary<int, ISinglePointConstraint>> PointSupports { get; set; } = new Dictionary<int, IDictionary<int, ISinglePointConstraint>>();

		public IDictionary<int, IDictionary<int, IList<ISinglePointConstraint>>> LineSupports { get; set; } = new Dictionary<int, IDictionary<int, IList<ISinglePointConstraint>>>();

		public IDictionary<int, int> ElementCategories { get; set; } = new Dictionary<int, int>();

		public IDictionary<int, IList<int>> NodeGroups { get; set; } = new Dictionary<int, IList<int>>();

		public IDictionary<string, IList<int>> NamedGroups { get; set; } = new Dictionary<string, IList<int>>();

		public IDictionary<int, IList<IFemElement1D>> Element1DGroups { get; set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement2D>> Element2DGroups { get; set; } = new Dictionary<int, IList<IFemElement2D>>();

		public IDictionary<int, IList<IFemElement2DPoly>> Poly2DGroups { get; set; } = new Dictionary<int, IList<IFemElement2DPoly>>();

		public IDictionary<int, IList<IFemElement3D>> FemElementGroups { get; set; } = new Dictionary<int, IList<IFemElement3D>>();

		public IDictionary<int, int> NodeMap { get; set; } = new Dictionary<int, int>();

		public IDictionary<int, int> MpcNodeMap { get; set; } = new Dictionary<int, int>();

		public IDictionary<int, int> GapNodeMap { get; set; } = new Dictionary<int, int>();

		public IDictionary<int, int> RigidNodeMap { get; set; } = new Dictionary<int, int>();

		public IDictionary<int, int> ElementMap2D { get; set; } = new Dictionary<int, int>();

		public IDictionary<object, int> MaterialMap { get; set; } = new Dictionary<object, int>();

		public IDictionary<object, int> ReinforcementMaterialMap { get; set; } = new Dictionary<object, int>();

		public IDictionary<object, int> MaterialIds { get; set; } = new Dictionary<object, int>();

		public IDictionary<object, int> DiagramIds { get; set; } = new Dictionary<object, int>();

		public IDictionary<int, INetReinforcement> SmearedReinforcements { get; set; } = new Dictionary<int, INetReinforcement>();

		public IList<IFemElement1D> ForceElements1D { get; set; } = new List<IFemElement1D>();

		public object Settings { get; set; }

		public object SolverSettings { get; set; }

		public object Units { get; set; }

		public IList<IMaterialDiagram> Diagrams
		{
			get { return MaterialDiagrams; }
		}

		public IList<IMaterialNonlinearity> MaterialNonlinearities
		{
			get { return MaterialsNonlinear; }
		}

		public IList<MaterialNonlinearityConcreteMatS7> ConcreteNonlinearities
		{
			get { return MaterialsConcreteMatS7; }
		}

		public Nodes Points
		{
			get { return Nodes; }
		}

		public IMeshSetup MeshSetup
		{
			get { return MeshSetupData; }
			set { MeshSetupData = value; }
		}
		public IList<IConcreteReinforcementBond> ConcreteBonds { get; set; } = new List<IConcreteReinforcementBond>();

		public IList<IConcreteReinforcementBushElement> ConcreteBushElements { get; set; } = new List<IConcreteReinforcementBushElement>();

		public IList<Pshell> Pshells { get; set; } = new List<Pshell>();

		public IList<Rbe2> Rbe2s { get; set; } = new List<Rbe2>();

		public IList<ICord2R> Cords { get; set; } = new List<ICord2R>();

		public IList<IPGap> PGaps { get; set; } = new List<IPGap>();

		public IList<IConcreteReinforcementBond> ConcreteReinforcementBonds
		{
			get { return ConcreteBonds; }
		}

		public IList<IConcreteReinforcementBushElement> ConcreteReinforcementBushes
		{
			get { return ConcreteBushElements; }
		}

		public IList<Pshell> PShells
		{
			get { return Pshells; }
		}

		public IList<Rbe2> Rbes
		{
			get { return Rbe2s; }
		}

		public IList<ICord2R> CoordinateSystems
		{
			get { return Cords; }
		}

		public IList<ICord2R> Get_Cords()
		{
			return Cords;
		}

		public IList<IPGap> Get_Gaps()
		{
			return PGaps;
		}
		public IList<IMaterialNonlinearityConcreteMatS8> MaterialsConcreteMatS8 { get; set; } = new List<IMaterialNonlinearityConcreteMatS8>();

		public IList<IFemElement2D> ShellElements { get; set; } = new List<IFemElement2D>();

		public IList<ICGap> CGaps { get; set; } = new List<ICGap>();

		public IList<IMaterial30> Materials30 { get; set; } = new List<IMaterial30>();

		public IList<IMaterialAnisotropic> MaterialsAnisotropic { get; set; } = new List<IMaterialAnisotropic>();

		public IList<IMaterialHeatTransferIsotropic> MaterialsHeatTransfer { get; set; } = new List<IMaterialHeatTransferIsotropic>();

		public IList<IMaterialNonlinearityConcrete> MaterialsNonlinearConcrete { get; set; } = new List<IMaterialNonlinearityConcrete>();

		public IList<IMaterialTemperatureDependentDiagram> MaterialTemperatureDiagrams { get; set; } = new List<IMaterialTemperatureDependentDiagram>();

		public IList<IMaterialThermalTemperatureDependence> MaterialsThermalDependence { get; set; } = new List<IMaterialThermalTemperatureDependence>();

		/// <summary>Gap (contact) elements.</summary>
		public IList<CGap> FE { get; set; } = new List<CGap>();

		/// <summary>Empties the model: nodes, elements, supports, loads and materials.</summary>
		public void Clear()
		{
			Nodes.Clear();
			MapedNodes.Clear();
			Elements1D.Clear();
			Elements2D.Clear();
			Elements2DPoly.Clear();
			Elements3D.Clear();
			MapStructuralElem1D.Clear();
			MapStructuralElem2D.Clear();
			SinglePointConstraints.Clear();
			Springs.Clear();
			Rbe3s.Clear();
			Links.Clear();
			Mpcs.Clear();
			LoadCases.Clear();
			MaterialsIso.Clear();
			PhysicalTypes1D.Clear();
		}

		public void Dispose()
		{
		}
	}
}
