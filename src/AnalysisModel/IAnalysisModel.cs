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
