/*
 * Fills the scene for the current substructure, after first removing everything it added on the
 * last run. It adds the non-virtual design members of the member group. Unless transparency is
 * enum value 2, it then goes through each supported member and adds struts cut from the member
 * axis, concrete solids and visible connected beams. Finally, for model type 2 with the matching
 * results settings, AddDeformedShape loads solver results and draws displaced secondary members.
 * Every item added to the target also goes into the cache, so the next run removes exactly what
 * this task owns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	internal class ResourceQueue : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// Clearing first keeps repeated calls from piling up duplicate scene content.
			if (cache.Count > 0)
			{
				target.Remove(cache);
				cache.Clear();
			}
			ISubStructure part;
			// The lookup's return value is ignored. A missing substructure or member group leaves
			// part null, and the task ends after the cleanup.
			SubStructureHelper.TryGetSubStructure(source.Model.GetContainer<ISubStructure>(), source.SubStructureId, out part);
			if (part == null || part.MemberGroup == null)
			{
				return;
			}
			// Primary components and secondary members are added together. Virtual entries are
			// skipped.
			foreach (IDesignMemberInSubStructure item in part.MemberGroup.Components.Concat(part.MemberGroup.SecondaryNotNetMembers))
			{
				if (!item.IsVirtual)
				{
					IDesignMember designMember = item.DesignMember;
					target.Add(designMember);
					cache.Add(designMember);
				}
			}
			// With transparency equal to enum value 2, only the design members are shown.
			if (setup.DrawingSetup.Transparency == (eConnectionTransparency)2)
			{
				return;
			}
			ISteelStructureModel model2 = source.Model as ISteelStructureModel;
			if (model2.Substructure == null)
			{
				return;
			}
			// A member contributes only if it has at least one point support and its member type
			// is not enum value 0.
			foreach (IMemberInSubstructureModel item2 in model2.Geometry.MembersInSubstructure)
			{
				IList<IPointSupportNode> availabilityInfo;
				if ((availabilityInfo = SupportHelper.GetPointSupports(item2, model2.Substructure.Geometry.PointSupports)) == null)
				{
					continue;
				}
				if (availabilityInfo.Count == 0)
				{
					continue;
				}
				if (item2.DesignMember.GetMemberType() == (ConnectedMemberType)0)
				{
					continue;
				}
				// Only the first connected beam is used. A member without one ends the whole loop,
				// so later members are not processed.
				IConnectedBeam connectedBeam = item2.Beams.Values.OfType<IConnectedBeam>().FirstOrDefault();
				if (connectedBeam == null)
				{
					break;
				}
				IConnectedBeam beam = connectedBeam;
				if (source.ModelType != (StructureModelType)2)
				{
					// Whether the beam counts as concrete is judged by the material of the first
					// cross-section component. Concrete beams also show their solid blocks.
					if (beam.CrossSection.Components.Items[0].Material is IMatConcrete)
					{
						foreach (ISolidBlock item3 in beam.Solids)
						{
							target.Add(item3 as IModelItem);
							cache.Add(item3 as IModelItem);
						}
					}
				}
				IPolyLine3D symbolPolyline = item2.DesignMember.Axis;
				if (source.ModelType != (StructureModelType)2)
				{
					double delta = 0.0;
					double deltaA = 0.0;
					double deltaB = 0.0;
					IPoint3D beamStart = beam.ReferenceLine.Segments.First().StartPoint;
					IPoint3D beamEnd = beam.ReferenceLine.Segments.Last().EndPoint;
					// Two planes normal to the beam direction, one through each beam end, cut the
					// member axis. delta and deltaA become the relative positions (0 to 1 along
					// the axis) of those cuts, and deltaB is where the beam's attachment point
					// lies.
					Plane3D calculateContext = new Plane3D(GeomOperation.ToVector3D(beamStart), GeomOperation.GetDirection(GeomOperation.ToVector3D(beamStart), GeomOperation.ToVector3D(beamEnd)));
					Tuple<IPolyLine3D, IPolyLine3D> startPolylines = GeomOperation.SplitByPlane(symbolPolyline, calculateContext);
					Plane3D calculateContext2 = new Plane3D(GeomOperation.ToVector3D(beamEnd), GeomOperation.GetDirection(GeomOperation.ToVector3D(beamStart), GeomOperation.ToVector3D(beamEnd)));
					Tuple<IPolyLine3D, IPolyLine3D> endPolylines = GeomOperation.SplitByPlane(symbolPolyline, calculateContext2);
					// If a plane does not cut the axis, the split returns null and the matching
					// value stays 0.
					if (startPolylines != null)
					{
						GeomOperation.GetRelativePosition(symbolPolyline, startPolylines.Item1.Segments.Last().EndPoint, out delta, 0.0001);
					}
					if (endPolylines != null)
					{
						GeomOperation.GetRelativePosition(symbolPolyline, endPolylines.Item1.Segments.Last().EndPoint, out deltaA, 0.0001);
					}
					GeomOperation.GetRelativePosition(symbolPolyline, GeomOperation.GetPointOnPolyLine(beam.ReferenceLine, beam.PositionOnRefLine), out deltaB, 0.0001);
					// A beam attached strictly inside its reference line gets two struts unless it
					// is continuous. For example, delta 0.3 and deltaA 0.7 give struts over 0–0.3
					// and 0.7–1.
					if (beam.PositionOnRefLine > 1E-06 && beam.PositionOnRefLine < 0.999999)
					{
						if (!beam.Properties.IsContinuous)
						{
							StrutVM startStrut = new StrutVM(GeomOperation.GetPart(symbolPolyline, 0.0, delta));
							startStrut.Member = item2.Member;
							target.Add(startStrut);
							cache.Add(startStrut);
							StrutVM endStrut = new StrutVM(GeomOperation.GetPart(symbolPolyline, deltaA, 1.0));
							endStrut.Member = item2.Member;
							target.Add(endStrut);
							cache.Add(endStrut);
						}
					}
					else
					{
						// A beam at either end of its reference line gets one strut. With delta
						// 0.8 and deltaA 0.2 the strut is 0–0.2; with delta 0.2 and deltaA 0.8 it
						// is 0.8–1.
						StrutVM strut = new StrutVM((delta > deltaA) ? GeomOperation.GetPart(symbolPolyline, 0.0, deltaA) : GeomOperation.GetPart(symbolPolyline, deltaA, 1.0));
						strut.Member = item2.Member;
						target.Add(strut);
						cache.Add(strut);
					}
					if (beam.IsVisible)
					{
						target.Add((IModelItem)beam);
						cache.Add((IModelItem)beam);
					}
				}
				else
				{
					// For model type 2, the whole member axis becomes a single strut, with no
					// plane splitting and no beams or solids.
					StrutVM strut = new StrutVM(symbolPolyline);
					strut.Member = item2.Member;
					target.Add(strut);
					cache.Add(strut);
				}
			}
			// Deformed shapes need model type 2, results shown, transparency 3, a concrete value
			// type other than 1, results level 0 and a solver type other than 9.
			if (source.ModelType != (StructureModelType)2 || !setup.DrawingSetup.ShowResults || setup.DrawingSetup.Transparency != (eConnectionTransparency)3)
			{
				return;
			}
			ConcreteDrawingSettings concreteDrawingSettings = source.ResultsDrawingSetup.ConcreteDrawingSettings;
			if (concreteDrawingSettings.ValueType == (ConcretePresentationValueType)1)
			{
				return;
			}
			concreteDrawingSettings = source.ResultsDrawingSetup.ConcreteDrawingSettings;
			if (concreteDrawingSettings.Level != (ResultsLevel)0)
			{
				return;
			}
			SetupAnalysisType analysisType = setup.DrawingSetup.AnalysisType;
			if (analysisType.SolverType != (SolverAnalysisType)9)
			{
				AddDeformedShape(source, setup, target, cache);
			}
		}

		/// <summary>
		/// Draws each secondary member bent by the solver displacements of the selected load case,
		/// scaled by the display factor.
		/// </summary>
		private void AddDeformedShape(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			ISubStructure part;
			ISolverStatus solverStatus = null;
			SubStructureHelper.TryGetSubStructure(source.Model.GetContainer<ISubStructure>(), source.SubStructureId, out part);
			if (part == null || part.MemberGroup == null)
			{
				return;
			}
			IAnalysisModel analysisModel = source.Results.FemResults.AnalysisModel;
			SolverAnalysisType solverType = setup.DrawingSetup.AnalysisType.SolverType;
			// Solver types 8, 9 and 10 take their nodes and elements from the imperfection
			// analysis model.
			if (solverType == (SolverAnalysisType)8 || solverType == (SolverAnalysisType)9 || solverType == (SolverAnalysisType)10)
			{
				analysisModel = source.Results.FemResults.ImperfectionAnalysisModel;
			}
			if (analysisModel == null)
			{
				return;
			}
			FemResults femResults = source.Results.FemResults;
			ILoadCase loadCase = (source.Model as ISteelStructureModel).Loading.LoadCases.FirstOrDefault((ILoadCase item) => item.Id == setup.DrawingSetup.LoadCaseId);
			int resultIndex = 0;
			double deformationScale = setup.DrawingSetup.DisplacementScale;
			List<LoadCaseCoefficient> coefficients = new List<LoadCaseCoefficient>();
			LoadCaseCoefficient coefficient = new LoadCaseCoefficient();
			coefficient.IndexLoadCase = 0;
			coefficient.Coefficient = 1f;
			coefficients.Add(coefficient);
			if (loadCase == null)
			{
				return;
			}
			// The scale minimum is reset to 0 before results are read.
			setup.DrawingSetup.Scale.MinValue = 0.0;
			List<ResultsBeamDrawData3D> drawData = new List<ResultsBeamDrawData3D>();
			string resultsFile = string.Empty;
			bool resultsFound = true;
			solverType = setup.DrawingSetup.AnalysisType.SolverType;
			// The results folder depends on the solver type: 0 uses the main folder, 10 the
			// imperfection folder, and every other type the nonlinear folder. If no file is found,
			// no deformed members are added.
			if (solverType == (SolverAnalysisType)0)
			{
				resultsFound = SolverResultsFile.TryGetFile(femResults.ResultsFolder, loadCase.Id, ref resultsFile);
			}
			else if (solverType == (SolverAnalysisType)10)
			{
				resultsFound = SolverResultsFile.TryGetFile(femResults.ImperfectionResultsFolder, loadCase.Id, ref resultsFile);
			}
			else
			{
				resultsFound = SolverResultsFile.TryGetFile(femResults.NonlinearResultsFolder, loadCase.Id, ref resultsFile);
			}
			if (resultsFound)
			{
				analysisModel.LoadResults(resultsFile);
				// Deformations are read only when a solver status is available and the model has
				// member elements. The solver files stay open for all members and are closed
				// afterwards.
				if (analysisModel.TryGetSolverStatus(ref solverStatus) && analysisModel.MemberElements.Any())
				{
					SolverK2Files solverFiles = new SolverK2Files();
					solverFiles.Open(analysisModel);
					foreach (IDesignMemberInSubStructure member in part.MemberGroup.SecondaryNotNetMembers)
					{
						// Each member element yields one polyline, made of straight segments
						// between displaced FEM nodes in element order.
						IList<IPolyLine3D> deformedPolylines = new List<IPolyLine3D>(member.DesignMember.Elements.Count);
						foreach (IModelItem element in member.DesignMember.Elements)
						{
							IMember1D member1D = (IMember1D)element;
							IPolyLine3D deformedPolyline = new PolyLine3D();
							foreach (IElement1D element1D in member1D.Elements1D)
							{
								foreach (IFemElement1D femElement in analysisModel.MemberElements[element1D.Id])
								{
									IPoint3D beginPoint = analysisModel.Nodes.GetPoint(femElement.BeginNode);
									IPoint3D endPoint = analysisModel.Nodes.GetPoint(femElement.EndNode);
									IList<DeformationVector> beginDeformations = solverFiles.GetDeformations(femElement.BeginNode);
									IList<DeformationVector> endDeformations = solverFiles.GetDeformations(femElement.EndNode);
									// resultIndex 0 takes the first deformation vector of each
									// node.
									DeformationVector beginDeformation = beginDeformations[resultIndex];
									DeformationVector endDeformation = endDeformations[resultIndex];
									// Each node is moved by its translation times the display
									// scale. For example, Dz 0.002 with scale 100 raises the node
									// by 0.2.
									IPoint3D deformedBegin = GeomOperation.Move(beginPoint, new Vector3D(beginDeformation.Dx * deformationScale, beginDeformation.Dy * deformationScale, beginDeformation.Dz * deformationScale));
									IPoint3D deformedEnd = GeomOperation.Move(endPoint, new Vector3D(endDeformation.Dx * deformationScale, endDeformation.Dy * deformationScale, endDeformation.Dz * deformationScale));
									ISegment3D segment = new LineSegment3D(deformedBegin, deformedEnd);
									deformedPolyline.Add(segment);
								}
							}
							deformedPolylines.Add(deformedPolyline);
						}
						// A member with no elements produces no deformed view model.
						if (deformedPolylines.Count > 0)
						{
							DeformedMemberVM deformedMember = new DeformedMemberVM(member.DesignMember, deformedPolylines, DeformedShapeStyle.Color, DeformedShapeStyle.Thickness);
							target.Add(deformedMember);
							cache.Add(deformedMember);
						}
					}
					solverFiles.Close();
				}
			}
			// Each beam result gets a range from 0, the minimum set above, to the scale maximum
			// before it is added.
			foreach (ResultsBeamDrawData3D item in drawData)
			{
				item.SetRange(0.0, setup.DrawingSetup.Scale.MaxValue);
				target.Add(item);
				cache.Add(item);
			}
		}
	}
}
