using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// The finite element model given to the solver: nodes, elements, supports, load cases and
	/// materials, with the maps from the design model's items to their elements, and where the
	/// solver's files lie.
	/// </summary>
	public interface IAnalysisModel : IDisposable
	{
		Nodes Nodes { get; set; }

		SolverAnalysisType AnalysisType { get; set; }

		string Directory { get; set; }

		string FileNameNoExt { get; set; }

		string NameSolverInputFileNoExt { get; set; }

		string ResultsPath { get; set; }

		string ResultsFileName { get; set; }

		string Key { get; set; }

		GALVENO.StructModel.IStructuralModel StructuralModel { get; set; }

		IMeshSetup MeshSetupData { get; set; }

		IDictionary<int, IPoint3D> MapedNodes { get; set; }

		IDictionary<int, IList<IFemElement1D>> MapStructuralElem1D { get; set; }

		IDictionary<int, IList<IFemElement2D>> MapStructuralElem2D { get; set; }

		IDictionary<int, IList<IFemElement2D>> MapWeldElements { get; set; }

		IDictionary<int, IList<IPoint3D>> MapWeldPoints { get; set; }

		IDictionary<int, IDictionary<int, ISinglePointConstraint>> MapSinglePointConstraint { get; set; }

		IList<IFemElement1D> Elements1D { get; set; }

		IList<IFemElement2D> Elements2D { get; set; }

		IList<IFemElement2DPoly> Elements2DPoly { get; set; }

		SolverLoadCases LoadCases { get; set; }

		IList<ISinglePointConstraint> SinglePointConstraints { get; set; }

		IDictionary<int, IList<IFemElement1D>> MemberElements { get; set; }

		IDictionary<int, IList<IFemElement1D>> ElementsOnMembers { get; set; }

		IDictionary<int, IList<IFemElement1D>> ReferenceToAnalysisModel { get; set; }

		IDictionary<int, IList<IFemElement2D>> PlateElements { get; set; }

		IDictionary<int, IPoint3D> SupportedNodes { get; set; }

		IList<IRbe3> Rbe3s { get; set; }

		IList<IMpc> Mpcs { get; set; }

		IList<IPBush> PBushes { get; set; }

		IList<IPBush20> PBush20s { get; set; }

		IList<IEmbedmentZone> EmbedmentZones { get; set; }

		IList<PhysicalType1DGeneral> PhysicalTypes1D { get; set; }

		IList<MaterialIso> MaterialsIso { get; set; }

		IList<ISpring> Springs { get; set; }

		IList<Nlparm6> nlparm { get; }

		IList<LSteps> lsteps { get; }

		IDictionary<int, IPoint3D> NodePositions { get; }

		IDictionary<int, IPoint3D> NodesById { get; }

		IDictionary<int, IPoint3D> PointsById { get; }

		IDictionary<int, IList<IFemElement1D>> MapElement1D { get; }

		IDictionary<int, IList<IFemElement1D>> FemElement1DsByModelId { get; }

		IList<ISinglePointConstraint> SinglePointsConstraint { get; }

		IList<IFemElement2D> FemElementsPlane { get; }

		IList<IFemElement2DPoly> FemElements2DPoly { get; }

		IList<IRbe3> Rbe3Elements { get; }

		IList<MaterialIso> Materials { get; }

		IList<PhysicalType1DGeneral> PhysicalTypes { get; }

		IDictionary<int, IList<IFemElement1D>> ElementMapping { get; }

		IDictionary<int, IList<IFemElement1D>> FemElements1D { get; }

		IDictionary<int, IList<IFemElement2D>> WeldsById { get; }

		/// <summary>The model as its mesh, its element mapping and its FE model (one object).</summary>
		IAnalysisModel Mesh { get; }

		IAnalysisModel Mapping { get; }

		IAnalysisModel FemModel { get; }

		IList<IFemElement1D> GetFEs1DInModelElement(int modelElementId);

		IList<IFemElement1D> GetFemElements(int modelElementId);

		IPoint3D GetNodePoint(int nodeId);

		IList<IFemElement2D> FemElements2D { get; }

		IList<IConcreteReinforcementBondElement> ConcreteReinforcementBondElements { get; }

		IList<IConcreteReinforcementBushElement> ConcreteReinforcementBushes { get; }

		IDictionary<int, INetReinforcement> NetReinforcements { get; set; }

		IDictionary<int, INetReinforcement> CompressionNetReinforcements { get; set; }

		IDictionary<int, IList<IFemElement1D>> ReinforcementElement1Ds { get; }

		/// <summary>Id of the bond or shell element that stands for a 1D element, by the 1D element's id.</summary>
		IDictionary<int, int> IdentificationMap { get; set; }

		/// <summary>The 2D element that carries a smeared reinforcement element, by the reinforcement element's number.</summary>
		IDictionary<int, IFemElement2D> ReinforcementElements2D { get; set; }

		/// <summary>Number of the bond element of a reinforcement element, by the reinforcement element's number.</summary>
		IDictionary<int, int> ReinforcementBonds { get; set; }

		IList<IConcreteReinforcementBondElement> ConcreteReinforcementBond { get; }

		IList<IFemElement1D> GetElements1D();

		IList<IConcreteReinforcementBushElement> GetConcreteReinforcements();

		IList<IConcreteReinforcementBushElement> GetConcretReinforcementModel();

		IList<IPoint3D> GetConnectedNodes();

		IList<IPoint3D> AllNodes();

		IList<IPoint3D> GetFeNodes();

		IList<IFemElement1D> GetFemElement1Ds();

		bool TryGetNode(int id, out IPoint3D node);

		bool TryGetSolverStatus(out ISolverStatus status);

		bool GetSolverStatus(out ISolverStatus status);

		bool SolverStatus(out ISolverStatus status);

		bool Initialize(out ISolverStatus status);

		void SetActualSolverPath(string path);

		void SetCurrentCaseName(string caseName);
	}
}
