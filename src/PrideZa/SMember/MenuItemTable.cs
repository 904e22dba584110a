/*
 * Builds 3D result graphics for a steel member scene: internal force diagrams, deformation
 * diagrams and a scaled buckling shape, each added to both the target data model and the cache
 * list. ExecuteTask checks that a substructure with geometry exists, then dispatches by model
 * type. Analysis and internal-forces models go to ProcessAnalysisModel; the design model goes to
 * ProcessDesignModel, which picks a linear or nonlinear analysis model and may call
 * ProcessDeformations and ProcessBucklingShape. Each drawing path opens a solver results file on
 * an analysis model, loads it into a SolverK2Files cache, walks design members down to their FEM
 * 1D elements and then closes or clears the cache. The two diagram paths share
 * setup.DrawingSetup.Scale.MaxValue as a running maximum, so every diagram built in one pass gets
 * the same value range.
 */
using CI;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using Model = PrideZa.Structure.Results;


namespace PrideZa.SMember
{
	/// <summary>
	/// Scene-builder task that adds result graphics for the member substructure; it holds no
	/// fields, so each call works only from its arguments and the shared drawing setup.
	/// </summary>
	class MenuItemTable : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		public MenuItemTable()
		{
		}

		#region ISceneBuilderTask Members

		/// <summary>
		/// Draws nothing when the presentation data has no substructure, when the substructure has
		/// no geometry, or when the model type is none of the three handled below.
		/// </summary>
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			var subStructure = source.SubStructure;
			if (subStructure == null)
			{
				return;
			}

			var subStructureGeometry = subStructure.GetSubStructureGeometry();
			if (subStructureGeometry == null)
			{
				return;
			}

			var model_type = source.ModelType;
			switch (model_type)
			{
				// Analysis and internal-forces models share the same force-diagram path.
				case StructureModelType.AnalysisModel:
				case StructureModelType.InternalForces:
					ProcessAnalysisModel(source, setup, target, cache);
					break;

				case StructureModelType.DesignModel:
					ProcessDesignModel(source, setup, target, cache);
					break;
			}
		}

		#endregion

		/// <summary>
		/// Creates the internal forces diagrams along the members
		/// </summary>
		/// <param name="source"></param>
		/// <param name="setup"></param>
		/// <param name="target"></param>
		/// <param name="cache"></param>
		private void ProcessAnalysisModel(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// Draws an internal force diagram along each member that takes part in a connection. A
			// steel structure model and a FEM analysis model are both required, otherwise nothing
			// is drawn.
			ISteelStructureModel structure = source.Model as ISteelStructureModel;
			AnalysisModel.IAnalysisModel femModel = source.Results.FemResults.AnalysisModel;
			if (structure == null || femModel == null)
			{
				return;
			}

			// enables to filter the loadCase
			Model.FemResults results = source.Results.FemResults;
			// When a load extreme is selected, the extreme load case is used; otherwise the load
			// case comes from the drawing setup. An extreme id of -1 falls back to the drawing
			// setup's load case.
			int lcId = source.ResultsDrawingSetup.LoadExtreme != ResultsDrawingSetup.LoadExtremeType.None
				? source.ExtremeLoadCaseId
				: setup.DrawingSetup.LoadCaseId;
			if (lcId == -1)
			{
				lcId = setup.DrawingSetup.LoadCaseId;
			}

			// Nothing is drawn when the load case is not found, when no results file is registered
			// for it, or when the solver status cannot be read.
			ILoadCase loadCase = structure.Loading.LoadCases.Find(lc => lc.Id == lcId);
			string resultsFile = string.Empty;
			if (loadCase != null && results.AnalysisResults.TryGetResultsFile(loadCase.Id, out resultsFile))
			{
				femModel.OpenResults(resultsFile);

				AnalysisModel.ISolverStatus solverStatus;
				if (femModel.GetSolverStatus(out solverStatus))
				{
					// The cache is filled from the opened results and closed only after all
					// members are processed.
					SolverK2Files results3DCache = new SolverK2Files();
					results3DCache.AddResults(femModel);

					List<ResultsBeamDrawData3D> resultsBeams3DToShow = new List<ResultsBeamDrawData3D>();
					// Default property with empty labels; it is replaced by the property of the
					// selected internal force only when internal forces are to be shown.
					IResultsProperty resultsBeamCoeficients = new ResultsProperty(string.Empty, string.Empty, 0, ResultsColors.LegendColors, -1f, GraphDirection.LocalZ);
					if (source.ResultsDrawingSetup.ShowInternalForces)
					{
						resultsBeamCoeficients = ResultsPropertyHelpers.GetResultsProperty(source.ResultsDrawingSetup.InternalForce);
					}

					foreach (IMemberInSubstructureModel memberInSubstructure in structure.Geometry.MembersInSubstructure)
					{
						IDesignMemberInSubStructure memberQC = memberInSubstructure.DesignMember;
						// Members whose connected type is None are skipped, so only members
						// involved in the connection get a diagram.
						if (memberQC.GetMemberType() == ConnectedMemberType.None)
						{
							continue;
						}

						foreach (IModelItem obj in memberQC.DesignMember.Members)
						{
							var member = (IMember1D)obj;
							double memberLength = member.Geometry.GetLength();
							// One diagram object per 1D member. Positions added below are
							// distances along the whole member, and each position is paired with a
							// value added at index 0.
							ResultsBeamDrawData3D resultsBeam3D = new ResultsBeamDrawData3D(member, femModel, results.UnitsSetup, resultsBeamCoeficients, false)
							{
								ForceDirection = InternalForceDirection.Local,
								LineColor = ResultsColors.DefaultColor,
								FillColor = ResultsColors.DefaultColor,
								TextColor = ResultsColors.DefaultColor
							};
							resultsBeam3D.FillColor = ResultsColors.DefaultColor;
							resultsBeam3D.GraphDimension = double.MaxValue;

							foreach (IElement1D element1D in member.Elements1D)
							{
								double currentLength = 0;
								// Relative positions (0 to 1) of the element's ends on the member,
								// within a 1E-4 tolerance. Multiplied by the member length they
								// give distances; for example, member length 10 and a start at 0.2
								// give a starting point of 2.
								bool firstPointFound = GeomOperation.GetRelativePosition(member.Geometry, element1D.Segment.StartPoint, out currentLength, 1E-4);

								double lastLength = 0;
								GeomOperation.GetRelativePosition(member.Geometry, element1D.Segment.EndPoint, out lastLength, 1E-4);

								double startingPoint = currentLength * memberLength;
								double segmentLength = element1D.Segment.GetLength();

								IList<AnalysisModel.IFemElement1D> femElement1Ds;
								// Elements with no FEM counterpart add nothing to the diagram.
								if (femModel.ReferenceToAnalysisModel.TryGetValue(element1D.Id, out femElement1Ds))
								{
									bool isFirst = true;
									double multilength = 1;
									foreach (var femElement1D in femElement1Ds)
									{
										// Only for the first FEM element: finds where its nodes
										// fall on the design element, so a FEM mesh that starts
										// inside the element gets a zero stretch in front of it.
										if (isFirst)
										{
											IPoint3D startNode = femModel.Nodes[femElement1D.StartNodeId];
											IPoint3D endNode = femModel.Nodes[femElement1D.EndNodeId];
											// The cutting plane passes through a FEM node and is
											// normal to the segment direction. Splitting the
											// segment at the start node, and then at the end node
											// after moving the same plane, gives the relative
											// parameters of both nodes on the segment.
											Plane3D cutPlane = new Plane3D(GeomOperation.ToVector(startNode), GeomOperation.ToVector(element1D.Segment.StartPoint) - GeomOperation.ToVector(element1D.Segment.EndPoint));
											PolyLine3D segmentLine = new PolyLine3D();
											segmentLine.Add(element1D.Segment);
											var splitAtStart = GeomOperation.SplitByPlane(segmentLine, cutPlane);
											cutPlane.PointOnPlane = GeomOperation.ToVector(endNode);
											var splitAtEnd = GeomOperation.SplitByPlane(segmentLine, cutPlane);
											double startParam = 0;
											double endParam = 1;
											// Without an intersection the parameters keep 0 and 1,
											// which means the full segment.
											if (splitAtStart != null)
											{
												GeomOperation.GetRelativePosition(element1D.Segment, splitAtStart.Item1.Segments.Last().EndPoint, out startParam, 0.0001, 0.0001, false);
											}
											if (splitAtEnd != null)
											{
												GeomOperation.GetRelativePosition(element1D.Segment, splitAtEnd.Item1.Segments.Last().EndPoint, out endParam, 0.0001, 0.0001, false);
											}
											// Share of the segment covered by the first FEM
											// element's span. For example, startParam 0.25 and
											// endParam 0.75 give 0.5, and every FEM length on this
											// element is multiplied by it.
											multilength = Math.Abs(endParam - startParam);

											double offset = startParam * segmentLength;
											// A gap before the first FEM node is drawn as a flat
											// zero stretch; its first point is shifted by 0.0001
											// so it lies just past the current starting point.
											if (offset > 0)
											{
												resultsBeam3D.AddPosition(startingPoint + 0.0001);
												resultsBeam3D.AddPosition(offset + startingPoint);
												resultsBeam3D.AddValues(0, new double[] { 0 });
												resultsBeam3D.AddValues(0, new double[] { 0 });
											}
											startingPoint += startParam * segmentLength;
											isFirst = false;
										}

										double femLength = femElement1D.Length * multilength;
										IList<Tuple<float, float[]>> forces;
										// Each returned entry pairs a relative position along the
										// FEM element with its force components.
										results3DCache.GetInternalForces(femElement1D, 0, out forces);

										// Only the first and last force entries are used, so each
										// FEM element adds a straight piece. For example, with
										// startingPoint 2, femLength 1.5 and relative positions 0
										// and 1, the points land at 2 and 3.5.
										Tuple<float, float[]> forceValues = forces[0];
										resultsBeam3D.AddPosition(forceValues.Item1 * femLength + startingPoint);
										double startValue = GetForceValue(forceValues, source.ResultsDrawingSetup.InternalForce);
										resultsBeam3D.AddValues(0, new double[] { startValue });
										// Running maximum of absolute values across all members.
										// It is not reset in this method, so it starts from
										// whatever value the setup already holds.
										setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(startValue), setup.DrawingSetup.Scale.MaxValue);

										forceValues = forces.Last();
										resultsBeam3D.AddPosition(forceValues.Item1 * femLength + startingPoint);
										double endValue = GetForceValue(forceValues, source.ResultsDrawingSetup.InternalForce);
										resultsBeam3D.AddValues(0, new double[] { endValue });
										setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(endValue), setup.DrawingSetup.Scale.MaxValue);

										// The next FEM element starts where this one ends.
										startingPoint += femLength;
									}

									// A stretch left uncovered after the last FEM element is drawn
									// as zeros up to the element's end distance on the member.
									double endPoint = lastLength * memberLength;
									if (startingPoint < endPoint)
									{
										resultsBeam3D.AddPosition(startingPoint + 0.0001);
										resultsBeam3D.AddPosition(endPoint);
										resultsBeam3D.AddValues(0, new double[] { 0 });
										resultsBeam3D.AddValues(0, new double[] { 0 });
									}
								}
							}

							// Members that received no positions are left out of the scene.
							if (resultsBeam3D.PositionsCount > 0)
							{
								resultsBeams3DToShow.Add(resultsBeam3D);
							}
						}
					}

					results3DCache.CloseResults();

					// Scaling runs only after every member is processed, so all diagrams share the
					// same 0-to-maximum range.
					foreach (var item in resultsBeams3DToShow)
					{
						// unify to max value
						item.SetValueRange(0d, setup.DrawingSetup.Scale.MaxValue);
						// Each diagram goes to both the scene model and the cache list.
						target.Add(item);
						cache.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Draws results on the design model: internal forces and deformations when enabled in the
		/// drawing setup, and the buckling shape for LBA with fully transparent connection display.
		/// </summary>
		private void ProcessDesignModel(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			AnalysisModel.IAnalysisModel analysisModel;
			if (setup.DrawingSetup.ShowInternalForces || setup.DrawingSetup.ShowDeformations)
			{
				analysisModel = source.Results.FemResults.LinearAnalysisModel;
				// The linear analysis model is replaced by the nonlinear one only outside the
				// default view, and only for MNA, LBA or GMNIA solvers.
				if (source.SelectedView != SelectedViewEnum.Default)
				{
					if (setup.DrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.MNA
						|| setup.DrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.LBA
						|| setup.DrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.GMNIA)
					{
						analysisModel = source.Results.FemResults.NonlinearAnalysisModel;
					}
				}

				if (setup.DrawingSetup.ShowInternalForces)
				{
					// Internal forces on the design model are built by a separate service, not by
					// ProcessAnalysisModel.
					Services.Scene3D.AddInternalForces.AddLoadCaseInternalForces(source, setup, target, cache, analysisModel);
				}

				if (setup.DrawingSetup.ShowDeformations)
				{
					ProcessDeformations(source, setup, target, cache, analysisModel);
				}
			}

			// Checked independently of the show flags, so the buckling shape can be drawn even
			// when neither forces nor deformations are shown.
			if (setup.DrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.LBA
				&& setup.DrawingSetup.Transparency == eConnectionTransparency.AllTransparent)
			{
				ProcessBucklingShape(source, setup, target, cache);
			}
		}

		/// <summary>
		/// Draws a deformation diagram along every design and connected member, using node
		/// displacements of the given analysis model for the selected load case.
		/// </summary>
		private void ProcessDeformations(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache, AnalysisModel.IAnalysisModel analysisModel)
		{
			ISubStructure subStructure;
			// Looks up the substructure by id in the model container instead of using
			// source.SubStructure.
			source.Model.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out subStructure);
			if (subStructure?.GetSubStructureGeometry() == null)
			{
				return;
			}

			if (analysisModel == null)
			{
				return;
			}

			Model.FemResults results = source.Results.FemResults;
			ISteelStructureModel structure = source.Model as ISteelStructureModel;
			// Same load-case choice as the force path, but without the fallback for an id of -1.
			int lcId = source.ResultsDrawingSetup.LoadExtreme == ResultsDrawingSetup.LoadExtremeType.None
				? setup.DrawingSetup.LoadCaseId
				: source.ExtremeLoadCaseId;
			ILoadCase loadCase = structure.Loading.LoadCases.FirstOrDefault(lc => lc.Id == lcId);
			if (loadCase == null)
			{
				return;
			}

			// Reset before accumulating, so the range reflects only deformations drawn here. If no
			// results file is found, the range stays 0 and no diagram is added.
			setup.DrawingSetup.Scale.MaxValue = 0d;
			List<ResultsBeamDrawData3D> resultsBeams3DToShow = new List<ResultsBeamDrawData3D>();
			IResultsProperty deformationProperty = new ResultsProperty(string.Empty, string.Empty, 0, ResultsColors.DeformationColors, 1f, GraphDirection.LocalZ);

			string resultsFile = string.Empty;
			bool resultsFound = true;
			// Which file set is used: a linear solver or the default view reads SolverFiles, GMNIA
			// reads GmniaSolverFiles, and any other solver type reads MnaSolverFiles.
			if (setup.DrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.Linear || source.SelectedView == SelectedViewEnum.Default)
			{
				resultsFound = results.SolverFiles.TryGetValue(loadCase.Id, out resultsFile);
			}
			else if (setup.DrawingSetup.AnalysisType.SolverType == AnalysisModel.SolverAnalysisType.GMNIA)
			{
				resultsFound = results.GmniaSolverFiles.TryGetValue(loadCase.Id, out resultsFile);
			}
			else
			{
				resultsFound = results.MnaSolverFiles.TryGetValue(loadCase.Id, out resultsFile);
			}

			if (resultsFound)
			{
				analysisModel.OpenResults(resultsFile);

				AnalysisModel.ISolverStatus solverStatus;
				// Requires a readable solver status and at least one element-to-FEM mapping.
				if (analysisModel.GetSolverStatus(out solverStatus) && analysisModel.ReferenceToAnalysisModel.Any())
				{
					SolverK2Files results3DCache = new SolverK2Files();
					results3DCache.LoadResults(analysisModel);

					var subStructureGeometry = subStructure.GetSubStructureGeometry();
					foreach (IDesignMemberInSubStructure designMember in subStructureGeometry.DesignMembers.Concat(subStructureGeometry.ConnectedMembers))
					{
						foreach (IModelItem obj in designMember.DesignMember.Members)
						{
							var member = (IMember1D)obj;
							double memberLength = member.Geometry.GetLength();
							// Unlike the force diagrams, these use a transparent fill, deformation
							// legend colours and a graph dimension of 0.
							ResultsBeamDrawData3D resultsBeam3D = new ResultsBeamDrawData3D(member, analysisModel, results.UnitsSetup, deformationProperty, false)
							{
								ForceDirection = InternalForceDirection.Local,
								LineColor = ResultsColors.DefaultColor,
								FillColor = ResultsColors.TransparentColor,
								LegendColors = ResultsColors.DeformationColors,
								TextColor = ResultsColors.DefaultColor,
								GraphDimension = 0d
							};

							foreach (IElement1D element1D in member.Elements1D)
							{
								double currentLength = 0;
								GeomOperation.GetRelativePosition(member.Geometry, element1D.Segment.StartPoint, out currentLength, 1E-4);

								double lastLength = 0;
								GeomOperation.GetRelativePosition(member.Geometry, element1D.Segment.EndPoint, out lastLength, 1E-4);

								double startingPoint = currentLength * memberLength;
								double segmentLength = element1D.Segment.GetLength();

								// Looked up by indexer rather than TryGetValue, so each element id
								// of these members must be present in the mapping.
								IList<AnalysisModel.IFemElement1D> femElement1Ds = analysisModel.ReferenceToAnalysisModel[element1D.Id];
								bool isFirst = true;
								double multilength = 1;
								foreach (var femElement1D in femElement1Ds)
								{
									// Same first-FEM-element alignment as in ProcessAnalysisModel:
									// a zero stretch covers any gap at the start, and the length
									// ratio is applied to all FEM lengths.
									if (isFirst)
									{
										IPoint3D startNode = analysisModel.Nodes[femElement1D.StartNodeId];
										IPoint3D endNode = analysisModel.Nodes[femElement1D.EndNodeId];
										Plane3D cutPlane = new Plane3D(GeomOperation.ToVector(startNode), GeomOperation.ToVector(element1D.Segment.StartPoint) - GeomOperation.ToVector(element1D.Segment.EndPoint));
										PolyLine3D segmentLine = new PolyLine3D();
										segmentLine.Add(element1D.Segment);
										var splitAtStart = GeomOperation.SplitByPlane(segmentLine, cutPlane);
										cutPlane.PointOnPlane = GeomOperation.ToVector(endNode);
										var splitAtEnd = GeomOperation.SplitByPlane(segmentLine, cutPlane);
										double startParam = 0;
										double endParam = 1;
										if (splitAtStart != null)
										{
											GeomOperation.GetRelativePosition(element1D.Segment, splitAtStart.Item1.Segments.Last().EndPoint, out startParam, 0.0001, 0.0001, false);
										}
										if (splitAtEnd != null)
										{
											GeomOperation.GetRelativePosition(element1D.Segment, splitAtEnd.Item1.Segments.Last().EndPoint, out endParam, 0.0001, 0.0001, false);
										}
										multilength = Math.Abs(endParam - startParam);

										double offset = startParam * segmentLength;
										if (offset > 0)
										{
											resultsBeam3D.AddPosition(startingPoint + 0.0001);
											resultsBeam3D.AddPosition(offset + startingPoint);
											resultsBeam3D.AddValues(0, new double[] { 0 });
											resultsBeam3D.AddValues(0, new double[] { 0 });
										}
										startingPoint += startParam * segmentLength;
										isFirst = false;
									}

									double femLength = femElement1D.Length * multilength;

									// Values are taken at the FEM start and end nodes and placed
									// at the element's start and end distances; the relative
									// positions used for forces are not involved.
									double startDeformation = GetDisplacement(results3DCache, femElement1D.StartNodeId, source.ResultsDrawingSetup.Deformation);
									resultsBeam3D.AddPosition(startingPoint);
									resultsBeam3D.AddValues(0, new double[] { startDeformation });
									setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(startDeformation), setup.DrawingSetup.Scale.MaxValue);

									double endDeformation = GetDisplacement(results3DCache, femElement1D.EndNodeId, source.ResultsDrawingSetup.Deformation);
									resultsBeam3D.AddPosition(femLength + startingPoint);
									resultsBeam3D.AddValues(0, new double[] { endDeformation });
									setup.DrawingSetup.Scale.MaxValue = Math.Max(Math.Abs(endDeformation), setup.DrawingSetup.Scale.MaxValue);

									startingPoint += femLength;
								}

								double endPoint = lastLength * memberLength;
								if (startingPoint < endPoint)
								{
									resultsBeam3D.AddPosition(startingPoint + 0.0001);
									resultsBeam3D.AddPosition(endPoint);
									resultsBeam3D.AddValues(0, new double[] { 0 });
									resultsBeam3D.AddValues(0, new double[] { 0 });
								}
							}

							// Every member is added even when it has no positions, unlike the
							// force path.
							resultsBeams3DToShow.Add(resultsBeam3D);
						}
					}

					// The cache is released after all members, before the diagrams are scaled and
					// added.
					results3DCache.Release();
				}
			}

			foreach (var item in resultsBeams3DToShow)
			{
				// unify to max value
				item.SetValueRange(0d, setup.DrawingSetup.Scale.MaxValue);
				target.Add(item);
				cache.Add(item);
			}
		}

		/// <summary>
		/// Draws the deformed shape for all members at the selected mode index, plus deformed
		/// surface meshes for connected members that have stability surfaces.
		/// </summary>
		private void ProcessBucklingShape(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			ISubStructure subStructure;
			source.Model.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out subStructure);
			if (subStructure?.GetSubStructureGeometry() == null)
			{
				return;
			}

			AnalysisModel.IAnalysisModel femModel = source.Results.FemResults.AnalysisModel;
			if (femModel == null)
			{
				return;
			}

			Model.FemResults results = source.Results.FemResults;
			Model.StabilityAnalysisResults stabilityResults = source.Results.GetCheckResults().GetStabilityAnalysis();
			ISteelStructureModel structure = source.Model as ISteelStructureModel;
			// Uses the drawing setup's load case directly; load extremes are not considered here.
			ILoadCase loadCase = structure.Loading.LoadCases.Find(lc => lc.Id == setup.DrawingSetup.LoadCaseId);
			if (loadCase == null || stabilityResults == null)
			{
				return;
			}

			// Index into each node's displacement list; the same index is used for every node
			// below.
			int modeIndex = setup.DrawingSetup.ModeIndex;
			string resultsFile = string.Empty;
			if (!results.BucklingResults.TryGetResultsFile(loadCase.Id, out resultsFile))
			{
				return;
			}

			femModel.OpenResults(resultsFile);

			AnalysisModel.ISolverStatus solverStatus;
			// Stops when the status cannot be read or is not valid, or when no element maps to FEM
			// elements.
			if (!femModel.GetSolverStatus(out solverStatus) || !solverStatus.IsValid())
			{
				return;
			}

			if (femModel.ReferenceToAnalysisModel.Count <= 0)
			{
				return;
			}

			SolverK2Files results3DCache = new SolverK2Files();
			results3DCache.ReadResults(femModel);

			// The largest translation magnitude over connected nodes and the bounding box of those
			// nodes both feed the display scale.
			double maxDef = 0.0;
			BoundingBox3D box = new BoundingBox3D();
			foreach (IPoint3D currentNode in femModel.GetConnectedNodes())
			{
				box.Inflate(currentNode);
				DeformationVector currentDef = results3DCache.GetTotalNodeDisplacements((currentNode as IModelItem).Id)[modeIndex];
				maxDef = Math.Max(maxDef, new Vector3D(currentDef.Dx, currentDef.Dy, currentDef.Dz).Magnitude);
			}

			// Makes the largest displacement a fixed share of the model size. For example, maxDef
			// 0.01 and a box diagonal of 10 give 0.2 / 0.01 = 20, times 10 / 5 = 40, so the
			// largest displacement is drawn 0.4 long.
			double scale = 0.2 / maxDef;
			const double maxNum = 5;
			scale *= new Vector3D(box.GetXLength(), box.GetYLength(), box.GetZLength()).Magnitude / maxNum;

			var subStructureGeometry = subStructure.GetSubStructureGeometry();
			foreach (IDesignMemberInSubStructure currentMemb in subStructureGeometry.DesignMembers.Concat(subStructureGeometry.ConnectedMembers))
			{
				var memberItems = currentMemb.DesignMember.Members;
				IList<IPolyLine3D> memberCrossSections = new List<IPolyLine3D>(memberItems.Count);
				IList<DeformedMemberVM.Section> sections = new List<DeformedMemberVM.Section>();
				IList<ResultsOnSurfaceMeshVM> toResults = new List<ResultsOnSurfaceMeshVM>();
				// Only connected members collect node deformations and surface results; the other
				// design members get just their deformed line.
				bool hasResults = subStructureGeometry.ConnectedMembers.Contains(currentMemb);
				foreach (IModelItem obj in memberItems)
				{
					IMember1D currentMember = (IMember1D)obj;
					IPolyLine3D polyLine = new PolyLine3D();
					IDictionary<int, DeformationVector> defPoints = new Dictionary<int, DeformationVector>();
					foreach (IElement1D element1D in currentMember.Elements1D)
					{
						foreach (AnalysisModel.IFemElement1D femElement1D in femModel.ReferenceToAnalysisModel[element1D.Id])
						{
							IPoint3D ptStart = femModel.Nodes[femElement1D.StartNodeId];
							IPoint3D ptEnd = femModel.Nodes[femElement1D.EndNodeId];
							IList<DeformationVector> startNodeDef = results3DCache.GetTotalNodeDisplacements(femElement1D.StartNodeId);
							IList<DeformationVector> endNodeDef = results3DCache.GetTotalNodeDisplacements(femElement1D.EndNodeId);
							DeformationVector startNodeDefFirst = startNodeDef[modeIndex];
							DeformationVector endNodeDefFirst = endNodeDef[modeIndex];
							// Nodes are shifted by the scaled displacement; the same scale is
							// passed to the surface meshes, so lines and meshes move alike.
							IPoint3D startNodePos = GeomOperation.Add(ptStart, new Vector3D(startNodeDefFirst.Dx * scale, startNodeDefFirst.Dy * scale, startNodeDefFirst.Dz * scale));
							IPoint3D endNodePos = GeomOperation.Add(ptEnd, new Vector3D(endNodeDefFirst.Dx * scale, endNodeDefFirst.Dy * scale, endNodeDefFirst.Dz * scale));
							ISegment3D linePart = new LineSegment3D(startNodePos, endNodePos);
							polyLine.Add(linePart);
							if (hasResults)
							{
								// Keyed by FEM node id; a node shared by neighbouring elements is
								// stored once, with the first deformation seen.
								if (!defPoints.ContainsKey(femElement1D.StartNodeId))
								{
									defPoints.Add(femElement1D.StartNodeId, startNodeDefFirst);
								}
								if (!defPoints.ContainsKey(femElement1D.EndNodeId))
								{
									defPoints.Add(femElement1D.EndNodeId, endNodeDefFirst);
								}
							}
						}
					}

					// Surface results exist only for connected members listed in the stability
					// results' member surfaces.
					if (hasResults && stabilityResults != null && stabilityResults.MemberSurfaces != null && stabilityResults.MemberSurfaces.ContainsKey(currentMember.Id))
					{
						Model.MemberSurface memberSurface = stabilityResults.MemberSurfaces[currentMember.Id];
						toResults.AddRange(CreateResultsOnSurfaceMesh(memberSurface, defPoints, scale));
					}

					memberCrossSections.Add(polyLine);
				}

				// One polyline is added per member item, so this holds whenever the design member
				// has any members.
				if (memberCrossSections.Count > 0)
				{
					// The section and mesh lists are empty; the deformed shape is carried by the
					// polylines alone.
					DeformedMemberVM resMemb = new DeformedMemberVM(currentMemb.DesignMember, memberCrossSections, sections, new List<ISurfaceMesh>());
					target.Add(resMemb);
					cache.Add(resMemb);
					foreach (ResultsOnSurfaceMeshVM currentRes in toResults)
					{
						// Each surface result is rebuilt with a 0-to-maxDef range, so every
						// surface uses the range of the whole mode instead of its own min and max.
						ResultsOnSurfaceMeshVM resObj = new ResultsOnSurfaceMeshVM(currentRes.Elements, currentRes.Nodes, currentRes.ElementValues, currentRes.Segments, 0d, maxDef, ResultsOnSurfaceMeshVM.TypeOfLegend.Deformation, 0d);
						target.Add(resObj);
						cache.Add(resObj);
					}
				}
			}

			// The cache is cleared only on this path; every early return above happens before it
			// is created.
			results3DCache.Clear();
		}

		/// <summary>
		/// Returns list of ResultsOnSurfaceMeshVM (results on member surface) or empty list if method cannot proceed
		/// </summary>
		/// <param name="memberSurface"></param>
		/// <param name="displacements"></param>
		/// <param name="scale"></param>
		/// <returns></returns>
		private static IList<ResultsOnSurfaceMeshVM> CreateResultsOnSurfaceMesh(Model.MemberSurface memberSurface, IDictionary<int, DeformationVector> displacements, double scale)
		{
			// Builds one surface-mesh result per element surface of the member. Triangles come
			// from the stored mesh, nodes are moved by their FEM node's deformation (translation
			// and rotation, both times scale), and values are the unscaled translation magnitude.
			// Cross-section and edge outlines are drawn in the deformed position.
			Vector3D xAxis = new Vector3D(1.0, 0, 0);
			Vector3D yAxis = new Vector3D(0, 1.0, 0);
			Vector3D zAxis = new Vector3D(0, 0, 1.0);

			// Element ids start at 1 and keep counting across all element surfaces of the member.
			int index = 1;
			double min = double.MaxValue;
			double max = double.MinValue;
			IList<ResultsOnSurfaceMeshVM> resultsOnSurfaceMeshList = new List<ResultsOnSurfaceMeshVM>();
			foreach (KeyValuePair<int, Model.ElementSurface> elementSurface in memberSurface.ElementSurfaces)
			{
				IList<AnalysisModel.IAnalysisElemBase> elements = new List<AnalysisModel.IAnalysisElemBase>();
				IDictionary<int, IPoint3D> nodes = new Dictionary<int, IPoint3D>();
				IDictionary<int, ElementValuesBase> elementValues = new Dictionary<int, ElementValuesBase>();
				IDictionary<int, NodeValue> nodeValues = new Dictionary<int, NodeValue>();
				IList<ISegment3D> currentSections = new List<ISegment3D>();
				IList<IIndexTriangle> triangles = elementSurface.Value.Mesh.IndexTriangles;
				IList<IPoint3D> points = elementSurface.Value.Mesh.Points;

				// Each triangle becomes a 2D element using the model ids of its three mesh points.
				foreach (IIndexTriangle indexTriangle in triangles)
				{
					AnalysisModel.FemElement2D part = new AnalysisModel.FemElement2D
					{
						Node1Id = (points[indexTriangle.T1] as IModelItem).Id,
						Node2Id = (points[indexTriangle.T2] as IModelItem).Id,
						Node3Id = (points[indexTriangle.T3] as IModelItem).Id,
						Id = index++,
						IsSelected = false
					};
					elements.Add(part);

					ElementValues currentResults = new ElementValues();
					int i = 0;
					// Triangles sharing a node share one NodeValue object, so setting its value
					// once below updates every element using it; values start at 0.
					foreach (int nodeId in part.GetFemNodes())
					{
						if (!nodeValues.ContainsKey(nodeId))
						{
							nodeValues.Add(nodeId, new NodeValue(nodeId, 0d));
						}
						currentResults.Set(i++, nodeValues[nodeId]);
					}
					elementValues.Add(part.Id, currentResults);
				}

				// Node positions keyed by model id; a repeated id keeps the first point.
				foreach (IModelItem point in points)
				{
					if (!nodes.ContainsKey(point.Id))
					{
						nodes.Add(point.Id, point as IPoint3D);
					}
				}

				// Each transformation is keyed by a FEM node id whose deformation is read from
				// displacements, and it lists the mesh nodes it moves.
				foreach (KeyValuePair<int, Model.TransformationNodes> transformation in elementSurface.Value.Transformations)
				{
					DeformationVector deformation = displacements[transformation.Key];
					// Deformed frame: built from the original local frame, with its origin shifted
					// by the scaled translation and then rotated by the scaled rotations about x,
					// y and z in that order.
					Matrix44 matrix = new Matrix44(transformation.Value.Matrix);
					matrix.SetOrigin(GeomOperation.ToVector(GeomOperation.Add(transformation.Value.Matrix.Origin, new Point3D(deformation.Dx * scale, deformation.Dy * scale, deformation.Dz * scale))));
					matrix.Rotate(deformation.Rx * scale, xAxis);
					matrix.Rotate(deformation.Ry * scale, yAxis);
					matrix.Rotate(deformation.Rz * scale, zAxis);

					foreach (int nodeId in transformation.Value.NodeIds)
					{
						// The value uses the unscaled translation only; rotations do not
						// contribute.
						double displacement = new Vector3D(deformation.Dx, deformation.Dy, deformation.Dz).Magnitude;
						nodeValues[nodeId].Value = displacement;
						min = Math.Min(min, displacement);
						max = Math.Max(max, displacement);
						IPoint3D originalPoint = nodes[nodeId];
						// The point is expressed in the original local frame and placed back with
						// the deformed frame, so it follows both the shift and the rotation. Its
						// id is copied so the moved point keeps the model id the triangles refer
						// to.
						IPoint3D movedPoint = matrix.TransformToGCS(transformation.Value.Matrix.TransformToLCS(originalPoint));
						(movedPoint as IModelItem).Id = (originalPoint as IModelItem).Id;
						nodes[nodeId] = movedPoint;
					}

					IList<Model.CrossSection3D> crossSections;
					if (elementSurface.Value.CrossSections.TryGetValue(transformation.Key, out crossSections))
					{
						foreach (Model.CrossSection3D crossSection in crossSections)
						{
							// Per-cross-section memo, so a point shared by several segments is
							// transformed once and all copies use the same result object.
							IDictionary<IPoint3D, IPoint3D> transformedPoints = new Dictionary<IPoint3D, IPoint3D>();
							foreach (Model.CrossSectionComponent3D component in crossSection.Components)
							{
								foreach (ISegment3D segment in component.Outline.Geometry.Segments)
								{
									// Only the copy's points are replaced; arcs also get their
									// intermediate point transformed.
									ISegment3D segmentCopy = segment.CloneSegment(false);
									segmentCopy.StartPoint = TransformPoint(matrix, transformation.Value.Matrix, segment.StartPoint, transformedPoints);
									segmentCopy.EndPoint = TransformPoint(matrix, transformation.Value.Matrix, segment.EndPoint, transformedPoints);
									IArcSegment3D arc = segment as IArcSegment3D;
									if (arc != null)
									{
										(segmentCopy as IArcSegment3D).IntermedPoint = TransformPoint(matrix, transformation.Value.Matrix, arc.IntermedPoint, transformedPoints);
									}
									currentSections.Add(segmentCopy);
								}

								foreach (Model.ComponentLine3D line in component.Lines)
								{
									foreach (ISegment3D segment in line.Geometry.Segments)
									{
										ISegment3D segmentCopy = segment.CloneSegment(false);
										segmentCopy.StartPoint = TransformPoint(matrix, transformation.Value.Matrix, segment.StartPoint, transformedPoints);
										segmentCopy.EndPoint = TransformPoint(matrix, transformation.Value.Matrix, segment.EndPoint, transformedPoints);
										IArcSegment3D arc = segment as IArcSegment3D;
										if (arc != null)
										{
											(segmentCopy as IArcSegment3D).IntermedPoint = TransformPoint(matrix, transformation.Value.Matrix, arc.IntermedPoint, transformedPoints);
										}
										currentSections.Add(segmentCopy);
									}
								}
							}
						}
					}
				}

				// Edges are added after all transformations, so they join the moved node
				// positions.
				foreach (Tuple<int, int> edge in elementSurface.Value.Edges)
				{
					currentSections.Add(new LineSegment3D(nodes[edge.Item1], nodes[edge.Item2]));
				}

				// min and max come from all nodes moved on this surface.
				ResultsOnSurfaceMeshVM surfaceMesh = new ResultsOnSurfaceMeshVM(elements, nodes, elementValues, currentSections, min, max, ResultsOnSurfaceMeshVM.TypeOfLegend.Deformation, 0d);
				resultsOnSurfaceMeshList.Add(surfaceMesh);
			}

			return resultsOnSurfaceMeshList;
		}

		/// <summary>
		/// Maps a point from the original local frame to its place in the deformed frame, memoised
		/// in transformedPoints under the point's own equality.
		/// </summary>
		private static IPoint3D TransformPoint(IMatrix44 deformedLcs, IMatrix44 originalLcs, IPoint3D point, IDictionary<IPoint3D, IPoint3D> transformedPoints)
		{
			IPoint3D linear_point;
			if (!transformedPoints.TryGetValue(point, out linear_point))
			{
				linear_point = deformedLcs.TransformToGCS(originalLcs.TransformToLCS(point));
				transformedPoints.Add(point, linear_point);
			}

			return linear_point;
		}

		/// <summary>
		/// Picks one component of a force entry by index: N is 0, Qy 1, Qz 2, Mx 3, My 4 and Mz 5,
		/// with My and Mz sign-flipped; any other choice gives 0.
		/// </summary>
		private static float GetForceValue(Tuple<float, float[]> forces, InternalForces1D internalForce)
		{
			switch (internalForce)
			{
				case InternalForces1D.My:
					return -forces.Item2[4];
				case InternalForces1D.Mx:
					return forces.Item2[3];
				case InternalForces1D.Mz:
					return -forces.Item2[5];
				case InternalForces1D.N:
					return forces.Item2[0];
				case InternalForces1D.Qz:
					return forces.Item2[2];
				case InternalForces1D.Qy:
					return forces.Item2[1];
				default:
					return 0;
			}
		}

		/// <summary>
		/// Uses the node's first displacement vector, or 0 when there is none. X, Y and Z return
		/// the signed component, and any other choice returns the translation magnitude; for
		/// example, (3, 4, 0) gives 5 by default and 4 for Y.
		/// </summary>
		private static double GetDisplacement(SolverK2Files results3DCache, int nodeId, DisplacementVectorSum1D component)
		{
			var defVector = results3DCache.GetTotalNodeDisplacements(nodeId);
			if (defVector.Any() == false)
				return 0;

			var def = defVector.First();
			double defUsed = 0;

			switch (component)
			{
				case DisplacementVectorSum1D.Y:
					defUsed = def.Dy;
					break;

				case DisplacementVectorSum1D.Z:
					defUsed = def.Dz;
					break;

				case DisplacementVectorSum1D.X:
					defUsed = def.Dx;
					break;

				default:
					var vector = new Vector3D(def.Dx, def.Dy, def.Dz);
					defUsed = vector.Magnitude;
					break;
			}

			return defUsed;
		}

		/// <summary>
		/// Chooses cross-section results by the solver type of the results setup: MNA uses
		/// nonlinear results and GMNIA uses imperfection results. Any other type, or missing
		/// results, gives -1 without asking the substructure.
		/// </summary>
		private static int GetActiveCrossSectionId(IPresentationData source)
		{
			Dictionary<int, Model.ConcreteResults> crResults = null;
			switch (source.ResultsDrawingSetup.AnalysisType.SolverType)
			{
				case AnalysisModel.SolverAnalysisType.MNA:
					crResults = source.Results?.GetSMemberCheckResults()?.NonlinearResults.CrossSections;
					break;

				case AnalysisModel.SolverAnalysisType.GMNIA:
					crResults = source.Results?.GetSMemberCheckResults()?.ImperfectionResults.CrossSections;
					break;
			}

			return crResults == null ? -1 : source.SubStructure.GetActiveCrossSectionId(source.ResultsDrawingSetup.LoadExtreme, crResults);
		}
	}
}
