/*
 * Rebuilds the structural items shown in the designer for one substructure. ExecuteTask first
 * removes whatever the previous run added, which it finds in the cache list, and clears that list.
 * It then walks the members of the steel model and adds each first connected beam's other plates.
 * In a non-solid model it also adds the partition beams; in a solid model it adds, for concrete
 * members, either a deformed FEM mesh built by AddConcreteMesh or the plain 1D members. Every item
 * added goes into the cache so the next run can remove it.
 */
namespace PrideZa.SMember
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using AnalysisModel;
	using CI.DataModel;
	using CI.Geometry3D;
	using GALVENO.Results;
	using GALVENO.StructModel.Libraries.Material;
	using GALVENO.StructModel.Structure;
	using ConModeler;
	using ConnectionPlugIn = ConModeler.ConnectionPlugIn;
	using SyneLin.Connections.Model;
	using SyneLin.Connections.Structure;
	using SyneLin.Presentation.Scene3D;
	using PrideZa.Structure;
	using PrideZa.Structure.Presentation;
	using PrideZa.Structure.Results;

	internal class DomainManager : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// The cache holds the items this task added last time; removing them first keeps
			// repeated runs from stacking copies in the designer.
			if (cache.Count > 0)
			{
				target.RemoveModelItemsFromDesigner(cache);
				cache.Clear();
			}

			ISubStructure currentSc;
			source.Model.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out currentSc);
			ISteelStructureModel connectionModelJointJoints = source.Model as ISteelStructureModel;
			if (connectionModelJointJoints.Geometry == null)
			{
				return;
			}

			// Implicit members are drawn only when the option is on and transparency is Current,
			// and the None or Default result types turn them off again.
			bool drawImplicitMembers = setup.DrawingSetup.DrawImplicitMembers && setup.DrawingSetup.Transparency == ConnectionPlugIn.eConnectionTransparency.Current;
			if (setup.DrawingSetup.ResultsType == ResultsType.None || setup.DrawingSetup.ResultsType == ResultsType.Default)
			{
				drawImplicitMembers = false;
			}

			// At this point the old items are already removed and the cache cleared, so this
			// transparency leaves none of these items in the scene.
			if (setup.DrawingSetup.Transparency == ConnectionPlugIn.eConnectionTransparency.allbutdesignmember)
			{
				return;
			}

			foreach (IMemberInSubstructureModel meberModel in connectionModelJointJoints.Geometry.MembersInSubstructure)
			{
				// In solid models, members that already appear as geometric members of the current
				// substructure are skipped.
				if (source.ModelType == StructureModelType.Solid && currentSc.Geometry.GeometricMembers.Any(dms => dms.DesignMember == meberModel.DesignMember.DesignMember))
				{
					continue;
				}

				// Only the first connected beam of a member is used, and members with none add
				// nothing.
				IConnectedBeam beam = meberModel.GetConnectedBeams().Values.FirstOrDefault();
				if (beam == null)
				{
					continue;
				}

				foreach (KeyValuePair<int, IPlate> kpOtherPlates in beam.OtherPlates)
				{
					target.AddModelItemToDesigner(kpOtherPlates.Value as IModelItem);
					cache.Add(kpOtherPlates.Value as IModelItem);
				}

				if (source.ModelType == StructureModelType.Solid)
				{
					// The material of the first cross-section component decides the case;
					// non-concrete members in a solid model add only their other plates.
					IMaterial m = beam.CrossSection.Components.Items[0].Material;
					if (m is IMatConcrete)
					{
						if (drawImplicitMembers)
						{
							// The flag is reassigned, so once AddConcreteMesh returns false, this
							// member and every later concrete member fall back to their plain 1D
							// members.
							drawImplicitMembers = AddConcreteMesh(source, setup, meberModel.DesignMember, target, cache);
						}

						if (!drawImplicitMembers)
						{
							foreach (IMember1D mem1d in meberModel.DesignMember.DesignMember.Members)
							{
								target.AddModelItemToDesigner(mem1d);
								cache.Add(mem1d);
							}
						}
					}
				}
				else
				{
					foreach (ISolidBlock partitionBeam in beam.PartitionBeams)
					{
						target.AddModelItemToDesigner(partitionBeam as IModelItem);
						cache.Add(partitionBeam as IModelItem);
					}
				}
			}
		}

		/// <summary>
		/// Returns false when the model is not solid or a needed result is missing, so the caller
		/// draws plain members instead. Returns true once the result file has been opened and
		/// closed, even when no block was added.
		/// </summary>
		private static bool AddConcreteMesh(IPresentationData appStructure, SMemberSceneBuilderSetup setup, IDesignMemberInSubStructure dms, IDataModel designer, List<IModelItem> listAdded)
		{
			if (appStructure.ModelType != StructureModelType.Solid)
			{
				return false;
			}

			if (appStructure.Results.FemResults == null)
			{
				return false;
			}

			ISteelStructureModel connection = appStructure.Model as ISteelStructureModel;

			ResultsDrawingSetup drSetup = appStructure.ResultsDrawingSetup;
			SetupAnalysisType setupAnalysisType = drSetup.AnalysisType;
			FrameNLAAnalysisResults fWrapRes;
			// The elimination solver has its own result set; every other solver type uses the
			// analysis results.
			if (setupAnalysisType.SolverType != SolverAnalysisType.Elimination)
			{
				fWrapRes = appStructure.Results.CheckResults.AnalysisResults;
			}
			else
			{
				fWrapRes = appStructure.Results.CheckResults.EliminationResults;
			}

			if (fWrapRes == null)
			{
				return false;
			}

			int loadCase;
			ResultsDrawingSetup.LoadExtremeType ext = drSetup.LoadExtreme;
			// A load extreme picks the load case through FindLoadExtremeId; otherwise the load
			// case set in the drawing setup is used.
			if (ext != ResultsDrawingSetup.LoadExtremeType.None)
			{
				loadCase = ResultsDrawingSetup.FindLoadExtremeId(appStructure.SubStructure, ext, fWrapRes.LoadCaseResults);
			}
			else
			{
				loadCase = setup.DrawingSetup.LoadCaseId;
			}

			string femFileName;
			appStructure.Results.FemResults.LoadCaseResultFiles.TryGetValue(loadCase, out femFileName);
			// For the elimination solver, the elimination result file replaces the load case file
			// found just above.
			if (drSetup.AnalysisType.SolverType == SolverAnalysisType.Elimination)
			{
				appStructure.Results.FemResults.EliminationResultFiles.TryGetValue(loadCase, out femFileName);
			}

			IAnalysisModel analysisModel = appStructure.Results.FemResults.AnalysisModel;
			if (analysisModel == null)
			{
				return false;
			}

			// The result file name must be set before Open so the reader reads this load case's
			// file.
			analysisModel.ResultsFileName = femFileName;
			SolverK2Files results2 = new SolverK2Files();
			results2.Open(analysisModel);

			List<ISolidBlock> blocks = new List<ISolidBlock>();
			ConcreteResults concreteRes;
			if (fWrapRes.LoadCaseResults.TryGetValue(setup.DrawingSetup.LoadCaseId, out concreteRes))
			{
				ISubStructureGeometry subGeom = connection.Substructure.Geometry;
				// Only members listed as concrete members of the substructure are meshed; others
				// yield no blocks.
				if (subGeom.ConcreteMembers.Contains(dms))
				{
					foreach (IMember1D member in dms.DesignMember.Members.OfType<IMember1D>())
					{
						MemberSurfaceMesh elSurf;
						if (!fWrapRes.MeshResults.TryGetValue(member.GetID(), out elSurf))
						{
							continue;
						}

						List<AnalysisModel.IAnalysisElemBase> list = new List<AnalysisModel.IAnalysisElemBase>();
						Dictionary<int, IPoint3D> allNodes = new Dictionary<int, IPoint3D>();
						Dictionary<int, DeformationVector> defs = new Dictionary<int, DeformationVector>();
						List<TransformationNodes> massCenterTransform = new List<TransformationNodes>();
						// Transformations from all surfaces are flattened into one list for
						// GetDeformedNodes.
						foreach (KeyValuePair<int, IDictionary<int, TransformationNodes>> res in elSurf.NodeTransformations)
						{
							foreach (KeyValuePair<int, TransformationNodes> kp2 in res.Value)
							{
								massCenterTransform.Add(kp2.Value);
							}
						}

						// Nodes come from the first surface mesh only and are keyed by model item
						// ID, so a repeated ID makes Add throw.
						foreach (IPoint3D meskNode in elSurf.SurfaceMeshes[0].Points)
						{
							allNodes.Add((meskNode as IModelItem).GetID(), meskNode);
						}

						foreach (KeyValuePair<int, FemSurface> mshSurf in elSurf.FEMSurfaces)
						{
							int l = mshSurf.Value.SegCnt;
							int femId = mshSurf.Value.GetMemberID();
							// This finds the 1D FEM element that matches the surface's member ID.
							// Each end node's deformation is read once and kept in defs for the
							// other surfaces.
							IFemElement1D actPlate = analysisModel.Elements1D.FirstOrDefault(el => el.GetMemberID() == femId);
							if (!defs.ContainsKey(actPlate.BeginNodeId))
							{
								DeformationVector mcforces = results2.ReadNodeDeformations(actPlate.BeginNodeId)[0];
								defs.Add(actPlate.BeginNodeId, mcforces);
							}

							if (!defs.ContainsKey(actPlate.EndNodeId))
							{
								DeformationVector mcforces = results2.ReadNodeDeformations(actPlate.EndNodeId)[0];
								defs.Add(actPlate.EndNodeId, mcforces);
							}

							ISurfaceMesh surm = elSurf.SurfaceMeshes[mshSurf.Value.SurfaceIndex];
							IDictionary<int, TransformationNodes> set_trans_new = elSurf.NodeTransformations[mshSurf.Value.SurfaceIndex];
							// This changes the stored NodeTransformations of the mesh result; the
							// list above already took copies of the entries before removal.
							set_trans_new.Remove(actPlate.BeginNodeId);
							set_trans_new.Remove(actPlate.EndNodeId);
							// GetNodeEdge gives an inclusive range of triangle indexes for this
							// segment. Each triangle becomes an inactive FemElement2D carrying its
							// three corner node IDs, and the triangle index serves as its ID.
							for (int testSir = mshSurf.Value.GetNodeEdge.Item1; testSir <= mshSurf.Value.GetNodeEdge.Item2; testSir++)
							{
								IIndexTriangle triangl = surm.IndexTriangles[testSir];
								AnalysisModel.FemElement2D plate;
								plate = new AnalysisModel.FemElement2D();
								plate.Node1Id = (surm.Points[triangl.T1] as IModelItem).GetID();
								plate.Node2Id = (surm.Points[triangl.T2] as IModelItem).GetID();
								plate.Node3Id = (surm.Points[triangl.T3] as IModelItem).GetID();
								plate.Id = testSir;
								plate.IsActive = false;
								list.Add(plate);
							}
						}

						// Node positions are moved by the deformations, scaled by the setup's
						// DisplacementScale.
						IDictionary<int, IPoint3D> deformedNodes = ResultsTransformation.GetDeformedNodes(allNodes, massCenterTransform, defs, setup.DrawingSetup.DisplacementScale);
						List<IPoint3D> points = new List<IPoint3D>(deformedNodes.Count + 1);
						List<IIndexTriangle> triangles = new List<IIndexTriangle>(list.Count + 1);
						Dictionary<int, int> nodeIndexes = new Dictionary<int, int>(deformedNodes.Count + 1);
						int nwIdRetriempareFem = 0;
						// Node IDs are renumbered in enumeration order; for example, IDs 17, 4 and
						// 9 become indexes 0, 1 and 2. A triangle node that is missing from
						// deformedNodes makes the lookup below throw.
						foreach (KeyValuePair<int, IPoint3D> node in deformedNodes)
						{
							points.Add(node.Value);
							nodeIndexes.Add(node.Key, nwIdRetriempareFem++);
						}

						foreach (AnalysisModel.FemElement2D element in list)
						{
							IndexTriangle anIndexTriangle = new IndexTriangle();
							anIndexTriangle.T1 = nodeIndexes[element.Node1Id];
							anIndexTriangle.T2 = nodeIndexes[element.Node2Id];
							anIndexTriangle.T3 = nodeIndexes[element.Node3Id];
							triangles.Add(anIndexTriangle);
						}

						IMemberInSubstructureModel memberModel = connection.Geometry.MembersInSubstructure.FirstOrDefault(mism => mism.DesignMember.Id == dms.Id);
						SurfaceMesh surface = new SurfaceMesh(0);
						surface.IndexTriangles = triangles;
						surface.Points = points;
						SolidBlock block = new SolidBlock();
						// The block is linked to the first connected beam of the matching member
						// model, or to null when no member matches.
						block.ConnectedBeam = memberModel == null ? null : memberModel.GetConnectedBeams().Values.FirstOrDefault();
						block.Mesh = surface;
						blocks.Add(block);
					}
				}

				// All blocks are added and cached together after every member has been processed.
				foreach (ISolidBlock block in blocks)
				{
					designer.AddModelItemToDesigner(block as IModelItem);
					listAdded.Add(block as IModelItem);
				}
			}

			// The reader is closed only on this path; an exception thrown earlier leaves it open.
			results2.Close();

			return true;
		}
	}
}
