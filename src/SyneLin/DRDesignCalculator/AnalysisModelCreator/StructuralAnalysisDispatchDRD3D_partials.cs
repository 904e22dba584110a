/*
 * Resets the dispatcher's per-run state, copies boundary factors from the setup into the analysis
 * model settings, creates one isotropic FE material per distinct DRMaterial used by member parts,
 * and tetrahedral-meshes the solid parts. InitializeAnalysisModel has to run first, because it
 * replaces every cache and the materialBuilder whose ids CreateIsoMaterials draws from.
 * BuildTetraMesh feeds each solid's surface meshes, and the stored points as a bar center line,
 * into the mesher. It then builds the model from the resulting tetra mesh, refreshes it, and maps
 * cell nodes into this.nodes.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Discards the previous run: the nonconformities and the analysis model are cleared, every
		/// collection and builder is replaced with a new instance, and the node, constraint and
		/// element counters return to zero so numbering restarts. Dictionaries with composite keys
		/// get a matching comparer, so keys that compare equal share one entry.
		/// </summary>
		private void InitializeAnalysisModel()
		{
			this.logger.LogDebug(ResourceStringTable.ReadString(12210), null);
			// The field may be null, so it is copied to a local and only cleared when present.
			SyneLin.DRDesign.Nonconformity.DRModelNonConformities nonConformityList = this.nonConformities;
			if ((object)nonConformityList != null)
			{
				nonConformityList.Clear();
			}
			this.analysisModel.Clear();
			this.feaMaterials = new();
			this.secondaryFeaMaterials = new();
			this.memberPointMap = new();
			this.pendingItems = new();
			this.lookupTable = new();
			this.primaryElements = new();
			this.primarySupports = new();
			this.primaryEntries = new();
			this.elementLookup = new();
			this.elementIndex = new();
			this.secondaryElements = new();
			this.secondarySupports = new();
			this.supportLookup = new();
			this.secondaryEntries = new();
			this.reinforcementEntries = new();
			this.barCacheResults = new(new BarCacheKey.Comparer());
			this.sectionCache = new(new SectionKeyBuilder.Comparer());
			this.bushCache = new(new AnalysisKey.Comparer());
			this.bushIndices = new(new ThicknessKeyBuilder());
			this.thicknessMap = new();
			this.reinforcementGroupsA = new(new ReinforcementData.ReinforcementDataComparer(true));
			this.reinforcementGroupsB = new(new ReinforcementData.ReinforcementDataComparer(false));
			this.reinforcementLookup = new();
			this.nodeCache = new();
			this.cellCache = new();
			this.meshData = new();
			this.nodes = new();
			this.cells = new();
			this.cellsByNode = new();
			this.NodePairs = new();
			this.pairLookup = new();
			// Keys of valueCache are compared within the comparer's 0.001 tolerance, so near-equal
			// doubles collapse to a single entry.
			CI.DoubleEqualityComparer cn = new CI.DoubleEqualityComparer();
			cn.Tolerance = 0.001;
			this.valueCache = new(cn);
			this.feaData = new();
			this.meshOptions = new();
			this.materialBuilder = new AnalysisBuilder();
			this.auxiliaryBuilder = new AnalysisBuilder();
			this.Calculator = new AnalysisBuilder();
			this.Assembler = new AnalysisBuilder();
			this.secondarySolver = new AnalysisBuilder();
			this.extraBuilder = new AnalysisBuilder();
			this.extraNodes = new();
			this.nodeCounter = 0;
			this.constraintCounter = 0;
			this.elementCounter = 0;
			this.analysisModel.Clear();
			this.lastResult = null;
			this.supportConstraints = null;
			this.points = new();
			this.PointNodes = new();
			this.idMap = new();
		}
		/// <summary>
		/// Factors come from the setup, while the relaxation factor is fixed at 0.5 whatever the
		/// setup holds.
		/// </summary>
		private void ApplyBoundaryFactors()
		{
			this.analysisModel.Settings.PrimaryFactor = this.setup.PrimaryFactor;
			this.analysisModel.Settings.SecondaryFactor = this.setup.SecondaryFactor;
			this.analysisModel.Settings.TertiaryFactor = this.setup.PrimaryFactor;
			this.analysisModel.Settings.RelaxationFactor = 0.5;
		}
		/// <summary>
		/// Walks all member parts and skips any whose material is not a DRMaterial. MaterialIds is
		/// the duplicate check, so several parts sharing one material produce a single MaterialIso
		/// and one id. Damping is always written as zero.
		/// </summary>
		private void CreateIsoMaterials()
		{
			IEnumerator<MemberPart> ienumerator = this.model.Members.Parts.GetEnumerator();
			try
			{
				while (ienumerator.MoveNext())
				{
					SyneLin.DRDesign.DRMaterial drmaterial = ienumerator.Current.Material as SyneLin.DRDesign.DRMaterial;
					if (drmaterial != null)
					{
						if (!this.analysisModel.MaterialIds.ContainsKey(drmaterial))
						{
							AnalysisModel.MaterialIso materialIso = new AnalysisModel.MaterialIso();
							materialIso.Name = drmaterial.Name;
							materialIso.E = drmaterial.E;
							materialIso.Poisson = drmaterial.Poisson;
							// Ids come from materialBuilder, which InitializeAnalysisModel
							// recreates, so they start over on each run.
							materialIso.Id = this.materialBuilder.NextId();
							materialIso.UnitMass = drmaterial.UnitMass;
							materialIso.ThermalExpansion = drmaterial.ThermalExpansion;
							materialIso.Damping = 0d;
							this.analysisModel.Materials.Add(materialIso);
							this.analysisModel.MaterialIds.Add(drmaterial, materialIso.Id);
							if (!this.feaMaterials.ContainsKey(drmaterial))
							{
								this.feaMaterials[drmaterial] = materialIso;
							}
							this.materialBuilder.Register(materialIso, materialIso.Id);
						}
					}
				}
			}
			finally
			{
				if (ienumerator != null)
				{
					ienumerator.Dispose();
				}
			}
		}
		/// <summary>
		/// Each solid part contributes one mesher input entry per surface mesh, tagged with the
		/// part's MaterialNo. The three size arguments go straight to the mesher call.
		/// </summary>
		private void BuildTetraMesh(double meshSize, double minSize, double maxSize)
		{
			WelmeVan.TetraMeshCM2 tetraMesher = new WelmeVan.TetraMeshCM2();
			List<Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>> list = new List<Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>>();
			IEnumerator<MemberPart> ienumerator = this.model.Members.Parts.GetEnumerator();
			try
			{
				while (ienumerator.MoveNext())
				{
					MemberPart memberPart = ienumerator.Current;
					Solid3D solid3D = memberPart as SyneLin.DRDesign.Solid3D;
					if (solid3D != null)
					{
						int item = memberPart.MaterialNo;
						using (IEnumerator<ISurfaceMesh> enumerator2 = solid3D.SurfaceMeshes.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								ISurfaceMesh surfaceMesh = enumerator2.Current;
								List<Tuple<int, int, int>> list2 = new List<Tuple<int, int, int>>();
								IEnumerator<IIndexTriangle> enumerator3 = surfaceMesh.IndexTriangles.GetEnumerator();
								try
								{
									while (enumerator3.MoveNext())
									{
										IIndexTriangle indexTriangle = enumerator3.Current;
										// Triangles are copied as their three vertex indices, in
										// enumeration order.
										list2.Add(new Tuple<int, int, int>(indexTriangle.T1, indexTriangle.T2, indexTriangle.T3));
									}
								}
								finally
								{
									if (enumerator3 != null)
									{
										enumerator3.Dispose();
									}
								}
								List<Tuple<int, double, double, double>> list3 = new List<Tuple<int, double, double, double>>();
								// Point numbering restarts at 0 for every surface mesh and follows
								// enumeration order, e.g. a mesh with four points gets ids 0 to 3.
								int num = 0;
								IEnumerator<IPoint3D> ienumerator2 = surfaceMesh.Points.GetEnumerator();
								try
								{
									while (ienumerator2.MoveNext())
									{
										IPoint3D ipoint3D = ienumerator2.Current;
										list3.Add(new Tuple<int, double, double, double>(num++, ipoint3D.X, ipoint3D.Y, ipoint3D.Z));
									}
								}
								finally
								{
									if (ienumerator2 != null)
									{
										ienumerator2.Dispose();
									}
								}
								// The entry is (material number, triangles, numbered points). A
								// solid with three surface meshes adds three entries.
								Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>> item2 = new Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>(item, list2, list3);
								list.Add(item2);
							}
						}
					}
				}
			}
			finally
			{
				if (ienumerator != null)
				{
					ienumerator.Dispose();
				}
			}
			if (list != null)
			{
				tetraMesher.SurfMesh = list;
			}
			List<Tuple<double, double, double>> list4 = new List<Tuple<double, double, double>>();
			// this.points is reset to empty by InitializeAnalysisModel, so the bar center line is
			// empty unless points were added since then.
			using (List<IPoint3D>.Enumerator enumerator4 = this.points.GetEnumerator())
			{
				while (enumerator4.MoveNext())
				{
					IPoint3D ipoint3d2 = enumerator4.Current;
					list4.Add(new Tuple<double, double, double>(ipoint3d2.X, ipoint3d2.Y, ipoint3d2.Z));
				}
			}
			tetraMesher.BarCenterLine = list4;
			// Mesh sizes are passed through unchanged, and the fourth argument is fixed at 45.
			tetraMesher.CdtMesherCall(meshSize, minSize, maxSize, 45d);
			WelmeVan.TetraMeshData tetraMeshData = tetraMesher.GetTetraMesh();
			// Section properties are read from the same mesher instance after meshing.
			this.sectionProperties = tetraMesher.GetSectionProps();
			// CreateModelFromMesh runs first and the model is refreshed before MapCellNodes fills
			// this.nodes by reference from the same mesh data.
			this.CreateModelFromMesh(tetraMeshData);
			this.analysisModel.Refresh();
			this.MapCellNodes(tetraMeshData, ref this.nodes);
		}
	}
}
