/*
 * Builds the 3D scene items for reinforcement results: stirrups, and longitudinal bars split into
 * segments that each carry one result value of the chosen check type. ExecuteTask drives the work.
 * It first returns or flushes previously built items held in the caller's cache list. It then
 * picks the results and stage, sets up isobands and builds new items, adding each to both the
 * target and the cache. For a deformed view, ConvertContinousBarsFromArc and ProcessNode fill a
 * node-deformation map and per-bar station paths. SingleBar and SMemberCreateNewRebarStirrup then
 * use these to move bar and stirrup geometry by the scaled deformation.
 */
namespace PrideZa.SMember;

using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using IRebarSingle = SyneLin.Connections.Model.IRebarSingle;
using MathHelper = SyneLin.DRDesign.MathHelper;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;
using PrideZa.Structure.Presentation;
using PrideZa.Diagnostics;
using AnalysisModel;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.RegionStrategy;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using ResultsReinfProvider;
using PrideZa.Structure.Results;

/// <summary>
/// Holds no state except the static logger; all working data comes in through ExecuteTask's
/// arguments or lives in locals, and the cache list belongs to the caller and is changed here.
/// </summary>
internal class WindowContext : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
{
	public WindowContext()
	{
	}

	/// <summary>
	/// Used only to report that deformed drawing was requested but the project has no analysis
	/// model.
	/// </summary>
	private static readonly IIdeaLogger logger = DiagnosticSystem.GetLogger("WindowContext", default(LoggerCreationOptions));

	/// <summary>
	/// Relies on source.Model being an ISteelStructureModel and, past the first block, on setup
	/// being non-null. The cache is both input and output: every item built here is appended to it
	/// so a later call can hand it back to the target.
	/// </summary>
	public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
	{
		// Result name passed to LoadResults; it stays null when neither name lookup below finds
		// the stage.
		string parameter = null;

		// Set only when setup names a single ReinforcedDesignMember; it later selects the path
		// that draws just that member instead of every member in the substructure.
		bool tempDebugCheck = false;

		var model = source.Model as ISteelStructureModel;

		var rdm = setup?.MemberResult as ReinforcedDesignMember;

		// Single-member case: cached items that match one of the connected beam's rebars are moved
		// back from the cache into the target; other cached items stay in the cache.
		if (rdm != null)
		{ 
			//get beam from inside structure model
			var connMemb = model.Geometry.MembersInSubstructure.FirstOrDefault(m => m.DesignMember.Id == rdm.DesignMember.Id);
			var connBeam = connMemb.InteractionMember.ConnectedBeams.FirstOrDefault();

			foreach (var rebar in connBeam?.Rebars ?? new Dictionary<int, IRebar>())
			{
				// Matches on runtime type name plus Id rather than on reference, so any cached
				// item built from the same rebar is found.
				var rebarMI = cache.Find(rm => rm.GetType().Name == rebar.Value.GetType().Name && rm.Id == rebar.Value.Id);

				if (rebarMI != null)
				{
					bool d = target.AddItem(rebarMI);
					bool b = cache.Remove(rebarMI);
				}
			}
			tempDebugCheck = true;
		}
		else if (cache.Count > 0)
		{
			// Without a single member, the whole cache goes back to the target and is emptied
			// before new items are appended to it.
			bool bRet = target.AddItems(cache);
			cache.Clear();
		}

		ConcretePresentationValueType valueType = source.ResultsDrawingSetup.ConcreteDrawingSettings.ValueType;
		// Relies on the enum's declared order: every value from CrackWidth through Deflection ends
		// the task here, after the cache has been handled but before anything new is built.
		if (valueType >= ConcretePresentationValueType.CrackWidth && valueType <= ConcretePresentationValueType.Deflection)
		{
			return;
		}

		// True means the deformed shape is drawn; it is switched off below when no analysis model
		// exists, and the later steps then draw undeformed geometry.
		bool standAlone = setup.DrawingSetup.ShowDeformed;

		if (model.Geometry != null)
		{
			// Calculation to edit
			FrameNLAAnalysisResults frcEditResults = source.ResultsDrawingSetup.AnalysisType.SolverType == SolverAnalysisType.ConstructionStages
				? StagedResultsProvider.GetResults(source.Data.ActiveModel)
				: NlaResultsProvider.GetResults(source.Data.ActiveModel);

			// With no load extreme the user's stage is used; otherwise the selector picks the
			// extreme stage from the filter and all stage results.
			int editedStage = source.ResultsDrawingSetup.LoadExtreme == ResultsDrawingSetup.LoadExtremeType.None
				? source.ResultsDrawingSetup.Stage
				: StageSelector.GetExtremeStage(source.ResultsFilter, source.ResultsDrawingSetup.LoadExtreme, frcEditResults.StageResults);

			// Under construction stages the second lookup runs afterwards, and its out value
			// replaces the name found here.
			bool indJson = source.Data.Project.StageResultNames.TryGetValue(editedStage, out parameter);

			if (source.ResultsDrawingSetup.AnalysisType.SolverType == SolverAnalysisType.ConstructionStages)
			{
				source.Data.Project.ConstructionStageResultNames.TryGetValue(editedStage, out parameter);
			}

			AnalysisModel.IAnalysisModel adSteel = null;

			if (standAlone)
			{
				adSteel = source.Data.Project.AnalysisModel;
				if (adSteel == null)
				{
					logger.LogInformation("Analysis model is not available.", null);
					// Falls back to undeformed drawing instead of failing, so the K2 files are not
					// loaded either.
					standAlone = false;
				}
				else
				{
					adSteel.LoadResults(parameter);
				}
			}

			SolverK2Files k2JsonFiles = null;

			if (standAlone)
			{
				k2JsonFiles = new SolverK2Files();
				k2JsonFiles.Load(adSteel);
			}

			// check type of result value 
			CheckValueType rvt = CheckValueType.Utilization;
			// Enum.Parse maps by name, so every ConcretePresentationValueType that reaches this
			// point needs a CheckValueType member with the same name, or Enum.Parse throws an
			// ArgumentException.
			if (source.ResultsDrawingSetup.ConcreteDrawingSettings.ValueType != ConcretePresentationValueType.UtilRatio)
			{
				var s = typeof(CheckValueType);
				ConcretePresentationValueType cLimit = source.ResultsDrawingSetup.ConcreteDrawingSettings.ValueType;
				rvt = (CheckValueType)Enum.Parse(s, cLimit.ToString());
			}
			var minMax = frcEditResults.GetMinMaxResultsOfTypeInStage(editedStage, rvt);

			Isobands iSobands = null;
			// Stress and strain use the project's stress isobands. CF_RBElong uses 16 bands from
			// the lower of 20 permille and the minimum up to the maximum. Every other type uses 20
			// bands between the minimum and maximum of this stage.
			if (rvt == CheckValueType.Stress || rvt == CheckValueType.Strain)
			{
				iSobands = source.Data.Project.StressIsobands.CreateIsobands();
			}
			else if (rvt == CheckValueType.CF_RBElong)
			{
				iSobands = new Isobands(16);
				bool generated = iSobands.InitByPalette(iSobands.Palette, Math.Min(UnitsConverter.FromPermille(20d), minMax.Item1), minMax.Item2);
			}
			else
			{
				iSobands = new Isobands(20);
				iSobands.Generate(minMax.Item1, minMax.Item2, 1d, false, 16);
			}

			// Maps a bar id to entries of (bar positions, node id, node LCS).
			// ConvertContinousBarsFromArc fills it, and in the all-members branch the same
			// dictionary collects entries from every member.
			var rebarPaths = new Dictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>>();

			// long. reinf. creating
			if (tempDebugCheck)
			{
				var reinfMem = setup?.MemberResult as ReinforcedDesignMember;
				var memberInter = model.Geometry.MembersInSubstructure.FirstOrDefault(m => m.DesignMember.Id == reinfMem.DesignMember.Id);
				var connBeam = memberInter.InteractionMember.ConnectedBeams.FirstOrDefault();

				IDictionary<int, Tuple<IPoint3D, DeformationVector>> rebarNewStart = null;
				if (standAlone)
				{
					// Only in deformed mode; otherwise rebarNewStart stays null and bars and
					// stirrups keep their original geometry.
					rebarNewStart = ConvertContinousBarsFromArc(memberInter.Member.DesignMember, frcEditResults, adSteel, k2JsonFiles, rebarPaths);
				}

				foreach (var rb in connBeam?.Rebars ?? new Dictionary<int, IRebar>())
				{
					var rbStirrup = rb.Value as IRebarStirrup;
					if (rbStirrup != null)
					{
						var rbNew = rb.Value;
						if (standAlone == true)
						{
							rbNew = SMemberCreateNewRebarStirrup(rbStirrup, rebarNewStart, setup.DrawingSetup.DisplacementScale);
						}
						// A stirrup is added to both the target and the cache, whether or not it
						// was deformed.
						target.Add(rbNew as IModelItem);

						cache.Add(rbNew as IModelItem);
					}

					var rbGroup = rb.Value as IRebarGroup;
					if (rbGroup != null )
					{
						foreach (IRebarSingle indRebar in rbGroup.Rebars)
						{
							IList<Tuple<IList<BarPosition>, int, IMatrix44>> bPath = null;
							if (standAlone == true)
							{
								// A bar without a path entry keeps bPath null, and SingleBar then
								// splits it only at result-station midpoints.
								bool bCheck = rebarPaths.TryGetValue(indRebar.Id, out bPath);
							}

							// Bars with no longitudinal result in this stage are not drawn.
							LongReinfResult lr = GetSinglePartLongReinfValue(frcEditResults, indRebar.Id, editedStage);
							if (lr == null)
							{
								continue;
							}

							var resultTuple = SingleBar(indRebar, lr, bPath, rebarNewStart, setup.DrawingSetup.DisplacementScale);
							if (resultTuple != null)
							{
								// Gives one float per segment value, in part order, for the view
								// model to colour through the isobands.
								var minMaxValues = TransformToGrayScale(resultTuple.Item2, rvt);

								LongReinfResultsVM longRebarResults = new LongReinfResultsVM(resultTuple.Item1, minMaxValues, iSobands);
								target.Add(longRebarResults);
								cache.Add(longRebarResults);
							}
						}
					}
				}
			}
			else
			{
				var memberInter = model.Geometry.MembersInSubstructure;

				foreach (var member in memberInter)
				{
					var connBeam1 = member.InteractionMember.ConnectedBeams.FirstOrDefault();
					// Members without a connected beam are skipped, and later members are still
					// drawn.
					if (connBeam1 == null)
					{
						// Members without a connected beam are skipped; later members are still
						// drawn.
						continue;
					}

					IDictionary<int, Tuple<IPoint3D, DeformationVector>> rebarNewStart = null;
					if (standAlone)
					{
						rebarNewStart = ConvertContinousBarsFromArc(member.Member.DesignMember, frcEditResults, adSteel, k2JsonFiles, rebarPaths);
					}

					foreach (var rb in connBeam1.Rebars)
					{
						var rbStirrup = rb.Value as IRebarStirrup;
						if (rbStirrup != null)
						{
							var rbNew = rb.Value;
							if (standAlone == true)
							{
								rbNew = SMemberCreateNewRebarStirrup(rbStirrup, rebarNewStart, setup.DrawingSetup.DisplacementScale);
							}
							target.Add(rbNew as IModelItem);

							cache.Add(rbNew as IModelItem);
						}

						var rbGroup = rb.Value as IRebarGroup;
						if (rbGroup != null)
						{
							foreach (IRebarSingle indRebar in rbGroup.Rebars)
							{
								IList<Tuple<IList<BarPosition>, int, IMatrix44>> bPath = null;
								if (standAlone == true)
								{
									bool bCheck = rebarPaths.TryGetValue(indRebar.Id, out bPath);
								}

								LongReinfResult lr = GetSinglePartLongReinfValue(frcEditResults, indRebar.Id, editedStage);
								if (lr != null)
								{
									var resultTuple = SingleBar(indRebar, lr, bPath, rebarNewStart, setup.DrawingSetup.DisplacementScale);
									if (resultTuple != null)
									{
										var minMaxValues = TransformToGrayScale(resultTuple.Item2, rvt);

										LongReinfResultsVM longRebarResults = new LongReinfResultsVM(resultTuple.Item1, minMaxValues, iSobands);

										target.Add(longRebarResults);

										cache.Add(longRebarResults);
									}
								}
							}
						}
					}
				}
			}
			// Only present when deformed mode loaded them above.
			if (k2JsonFiles != null)
			{
				ResultReinfProvier.Cleanup(k2JsonFiles);
			}
		}
	}

	/// <summary>
	/// Returns null when the stage has no results, the bar id has no entry, or the stored entry is
	/// null.
	/// </summary>
	private LongReinfResult GetSinglePartLongReinfValue(FrameNLAAnalysisResults frcEditResults, int tag, int stage)
	{
		ConcreteResults crc;
		LongReinfResult conRet = null;

		if (frcEditResults.StageResults.TryGetValue(stage, out crc))
		{
			if (crc.LongReinfResults.TryGetValue(tag, out conRet))
			{
				if (conRet != null)
				{
					return conRet;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Rebuilds the bar from reinfBar, splitting each geometry part into segments. It returns the
	/// new bar together with one result value per segment for each part. A part with no station
	/// values keeps its geometry and gets an empty value list.
	/// </summary>
	private Tuple<IRebarSingle, IList<IList<ResultValue>>> SingleBar(IRebarSingle reinfBar, LongReinfResult lrs, IList<Tuple<IList<BarPosition>, int, IMatrix44>> reinfResultPos, 
		IDictionary<int, Tuple<IPoint3D, DeformationVector>> rebarNewStart, double scale)
	{
		var numPartResults = new RebarSingle(reinfBar);
		List<IList<ResultValue>> resultPartEnvelope = new List<IList<ResultValue>>();

		numPartResults.ResultValueType = reinfBar.ResultValueType;

		// Parts and reference value lists are paired by index, so a count mismatch gives up on the
		// whole bar.
		if (numPartResults.Geometry.Count != lrs.LongitudinalReferenceValues.Count)
		{
			return null;
		}
		// The unit vectors about which the scaled Rx, Ry and Rz rotations are applied.
		var reinfVec = new Vector3D(1, 0, 0);
		var reinfVecZent = new Vector3D(0, 1, 0);
		var reinfVecZent2 = new Vector3D(0, 0, 1);

		int barIndex = 0;
		while (barIndex < reinfBar.Geometry.Count)
		{
			List<ResultValue> valPos = new List<ResultValue>();
			resultPartEnvelope.Add(valPos);

			IRebarGeometry curVecToEdit = numPartResults.Geometry[barIndex];

			// Sorting by station keeps both the midpoint splits and the forward scan below in
			// order along the bar.
			List<KeyValuePair<double, ResultValue>> lrsV = lrs.LongitudinalReferenceValues[barIndex].StationValues.OrderBy(x => x.Key).ToList();

			if (lrsV.Count != 0)
			{
				// The split points are 0, the midpoints between neighbouring result stations, path
				// stations and 1. Stations 0, 0.4 and 1 give {0, 0.2, 0.7, 1}, which is three
				// segments. The 1e-8 tolerance merges near-equal stations, so a path station at a
				// midpoint adds no extra split.
				var divUniqueStation = new SortedSet<double>(new SemiMarginComparer(1e-08));
				divUniqueStation.Add(0.0);
				for (int li = 0; li < lrsV.Count - 1; li++)
				{
					divUniqueStation.Add((lrsV.ElementAt(li + 1).Key + lrsV.ElementAt(li).Key) / 2.0);
				}

				// Adding each node's bar station as a split point puts every node exactly on a
				// segment boundary, which the stationPoint lookup below needs.
				if (reinfResultPos != null)
				{
					foreach (var barPosInPath in reinfResultPos)
					{
						var usPath = barPosInPath.Item1;

						foreach (var stationInPath in usPath.Where(x => x.BarIndex == barIndex))
						{
							divUniqueStation.Add(stationInPath.Station);
						}
					}
				}

				divUniqueStation.Add(1.0);

				// The part's length before splitting turns the accumulated segment lengths into
				// relative stations from 0 to 1.
				double curVecToEditLen = GeomOperation.GetLength(curVecToEdit.Geometry);

				IList<ISegment3D> curVecToEditSeg = GeomOperation.DivideAtStations(curVecToEdit.Geometry, divUniqueStation);

				curVecToEdit.Geometry.Clear();

				double accum = 0;
				int lastStationId = 0;
				// Maps the relative start of each segment to (index of the segment ending there,
				// index of the segment starting there), with -1 meaning no segment. Station 0 maps
				// to (-1, 0), and the 1.0 entry added after the loop maps to (last, -1).
				IDictionary<double, Tuple<int, int>> stationPoint = new Dictionary<double, Tuple<int, int>>(new SemiMarginEqualityComparer(1e-08));
				IDictionary<int, double> reinfVecLen = new Dictionary<int, double>();
				for (int si = 0; si < curVecToEditSeg.Count; si++)
				{
					var segment = curVecToEditSeg[si];

					double st = accum / curVecToEditLen;
					stationPoint.Add(st, Tuple.Create(si - 1, si));

					curVecToEdit.Geometry.Add(segment);

					var len = GeomOperation.GetLength(segment);
					reinfVecLen.Add(si, len);

					double point1 = (accum + (len / 2.0)) / curVecToEditLen;
					// Scans result stations forward from lastStationId. It advances while a
					// station is no farther, beyond 1e-10, from the segment midpoint than the
					// starting station is. At the first farther station it stores the index before
					// it as the next start. The start only moves forward.
					var forStation = lrsV[lastStationId];
					double distance = Math.Abs(point1 - forStation.Key);
					for (int next = lastStationId + 1; next < lrsV.Count; next++)
					{
						var nextStation = lrsV[next];
						if (MathHelper.IsGreater(Math.Abs(point1 - nextStation.Key), distance, 1e-10))
						{
							lastStationId = next - 1;
							break;
						}
						forStation = nextStation;
					}
					valPos.Add(forStation.Value);

					accum += len;
				}
				stationPoint.Add(1.0, Tuple.Create(curVecToEditSeg.Count - 1, -1));

				// Deformed mode only: segment boundaries at nodes are moved with the node
				// deformation, and boundaries between nodes are interpolated.
				if (reinfResultPos != null)
				{
					IMatrix44 previousMatrix = null;
					DeformationVector previousDef = new DeformationVector();
					int previousSegment = -1;

					// Collects this part's positions from every path, keeping each position's node
					// id and LCS, then orders them by station along the bar.
					var dVec = new List<Tuple<BarPosition, int, IMatrix44>>();

					foreach (var barPosInPath in reinfResultPos)
					{
						var usPath = barPosInPath.Item1;

						var forSort = usPath.Where(x => x.BarIndex == barIndex);
						foreach (var barPosStation in forSort)
						{
							dVec.Add(Tuple.Create(barPosStation, barPosInPath.Item2, barPosInPath.Item3));
						}
					}

					foreach (var barPosIndex in dVec.OrderBy(x => x.Item1.Station))
					{
						Tuple<int, int> segStationIndex;

						// A position whose station is not a boundary, or whose node has no
						// deformation, is skipped and leaves the previous-node state unchanged.
						if (stationPoint.TryGetValue(barPosIndex.Item1.Station, out segStationIndex))
						{
							if (rebarNewStart.TryGetValue(barPosIndex.Item2, out var newRebars))
							{
								IPoint3D lLength;
								// Item2 is negative only for station 1.0, where there is no
								// following segment, so the last segment's end point is used.
								if (segStationIndex.Item2 < 0)
								{
									lLength = curVecToEditSeg[segStationIndex.Item1].EndPoint;
								}
								else
								{
									lLength = curVecToEditSeg[segStationIndex.Item2].StartPoint;
								}

								IMatrix44 matrixT = barPosIndex.Item3;
								// The boundary point is taken into the node's local frame. That
								// frame is then moved by the scaled displacement and rotated by
								// the scaled rotations, and mapping the local point back gives the
								// displaced point.
								IPoint3D localPoint = matrixT.TransformToLCS(lLength);

								var refMatrix = new Matrix44(matrixT);
								refMatrix.Origin = new Point3D(GeomOperation.Move(matrixT.Origin, new Vector3D(newRebars.Item2.Dx * scale, newRebars.Item2.Dy * scale, newRebars.Item2.Dz * scale)));
								refMatrix.Rotate(newRebars.Item2.Rx * scale, reinfVec);
								refMatrix.Rotate(newRebars.Item2.Ry * scale, reinfVecZent);
								refMatrix.Rotate(newRebars.Item2.Rz * scale, reinfVecZent2);

								IPoint3D ptRebarpos = refMatrix.TransformToGCS(localPoint);

								// Both adjoining segments get the new point so the split line
								// stays connected.
								if (segStationIndex.Item2 >= 0 
									&& segStationIndex.Item2 < curVecToEditSeg.Count)
								{
									curVecToEditSeg[segStationIndex.Item2].StartPoint = ptRebarpos;
								}

								if (segStationIndex.Item1 >= 0 
									&& segStationIndex.Item1 < curVecToEditSeg.Count)
								{
									curVecToEditSeg[segStationIndex.Item1].EndPoint = ptRebarpos;
								}

								// Interpolates the boundaries between the previous node and this
								// one. If the previous node started segment 2 and this node starts
								// segment 5 (Item1 = 4), the total is len2+len3+len4. The ends of
								// segments 2 and 3 get ratios len2/total and (len2+len3)/total.
								// Frame and deformation are blended linearly by that ratio.
								if (previousSegment >= 0 && segStationIndex.Item2 != previousSegment)
								{
									double totalLength = 0;
									for (int sj = previousSegment; sj <= segStationIndex.Item1; sj++)
									{
										totalLength += reinfVecLen[sj];
									}

									double partLength = 0;
									IPoint3D startOrigin = previousMatrix.Origin;
									Vector3D originDiff = GeomOperation.Subtract(matrixT.Origin, startOrigin);
									Vector3D axisXDiff = matrixT.AxisX - previousMatrix.AxisX;
									Vector3D axisYDiff = matrixT.AxisY - previousMatrix.AxisY;
									Vector3D axisZDiff = matrixT.AxisZ - previousMatrix.AxisZ;

									var defDiff = new DeformationVector(newRebars.Item2.Dx - previousDef.Dx, newRebars.Item2.Dy - previousDef.Dy, newRebars.Item2.Dz - previousDef.Dz,
										newRebars.Item2.Rx - previousDef.Rx, newRebars.Item2.Ry - previousDef.Ry, newRebars.Item2.Rz - previousDef.Rz);

									for (int sj = previousSegment; sj < segStationIndex.Item1; sj++)
									{
										partLength += reinfVecLen[sj];
										double ratio = partLength / totalLength;

										// The current boundary point is expressed in the blended
										// frame, then deformed with the blended deformation.
										IPoint3D segStart = curVecToEditSeg[sj].EndPoint;
										IPoint3D interOrigin = GeomOperation.Add(startOrigin, originDiff * ratio);

										var interMatrix = new Matrix44();
										interMatrix.Origin = new Point3D(interOrigin);
										interMatrix.AxisX = previousMatrix.AxisX + axisXDiff * ratio;
										interMatrix.AxisY = previousMatrix.AxisY + axisYDiff * ratio;
										interMatrix.AxisZ = previousMatrix.AxisZ + axisZDiff * ratio;

										IPoint3D interLocal = interMatrix.TransformToLCS(segStart);

										DeformationVector interDef = previousDef;
										interDef.AddScaled(defDiff, (float)ratio);

										var defMatrix = new Matrix44(interMatrix);
										defMatrix.Origin = new Point3D(GeomOperation.Move(interMatrix.Origin, new Vector3D(interDef.Dx * scale, interDef.Dy * scale, interDef.Dz * scale)));
										defMatrix.Rotate(interDef.Rx * scale, reinfVec);
										defMatrix.Rotate(interDef.Ry * scale, reinfVecZent);
										defMatrix.Rotate(interDef.Rz * scale, reinfVecZent2);

										IPoint3D interPoint = defMatrix.TransformToGCS(interLocal);
										curVecToEditSeg[sj].EndPoint = interPoint;
										curVecToEditSeg[sj + 1].StartPoint = interPoint;
									}
								}

								// This node becomes the start of the next interpolation span.
								previousDef = newRebars.Item2;
								// The segment starting at this node begins the next interpolation.
								previousSegment = segStationIndex.Item2;
								previousMatrix = matrixT;
							}
						}
					}
				}
			}

			barIndex++;
		}

		return Tuple.Create<IRebarSingle, IList<IList<ResultValue>>>(numPartResults, resultPartEnvelope);

	}

	/// <summary>
	/// Flattens the values part by part and segment by segment. Each is converted to a float for
	/// the check type, giving one number per value in the same order.
	/// </summary>
	private IList<double> TransformToGrayScale(IList<IList<ResultValue>> allValues, CheckValueType rvt)
	{
		IList<double> minMax = new List<double>();

		foreach (var result in allValues.SelectMany(x => x))
		{
			ResultGetHelper.GetValueAs(
				result.Value, 
				rvt,
				 out float rValue);

			//Add result
			minMax.Add(rValue);
		}
		return minMax;
	}

	/// <summary>
	/// Walks each 1D member of the design member and each element, follows the element mapping to
	/// FEM elements, and processes both end nodes. It returns node id → (position, deformation) and
	/// appends bar paths to rebarPaths.
	/// </summary>
	private IDictionary<int, Tuple<IPoint3D, DeformationVector>> ConvertContinousBarsFromArc(IDesignMember designMember, FrameNLAAnalysisResults frcEditResults, AnalysisModel.IAnalysisModel analysisModel, SolverK2Files k2JsonFiles,
		IDictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>> rebarPaths)
	{
		IDictionary<int, Tuple<IPoint3D, DeformationVector>> allReinfBarsFromAssembly = new Dictionary<int, Tuple<IPoint3D, DeformationVector>>();

		var ldsmr = designMember.Members.OfType<IMember1D>().ToList();
		int ind = 0;

		IMember1D cmr;
		LongReinfTransformation lrt;

		while (ind < ldsmr.Count)
		{
			cmr = ldsmr[ind];

			// ProcessNode records bar paths only when lrt is non-null.
			bool hasTransformation = frcEditResults.LongReinfTransformations.TryGetValue(cmr.Id, out lrt);

			for (int lrLoad = 0; lrLoad < cmr.Elements.Count; lrLoad++)
			{
				int tHelp = cmr.Elements[lrLoad].Id;

				bool mapped = analysisModel.ElementMapping.TryGetValue(tHelp, out IList<AnalysisModel.IFemElement1D> elementOrig);

				// Elements without a mapping entry are skipped.
				if (!mapped)
				{
					continue;
				}
				foreach (var elOrig in elementOrig)
				{
					ProcessNode(elOrig.BeginNode, analysisModel, k2JsonFiles, lrt, allReinfBarsFromAssembly, rebarPaths);
					ProcessNode(elOrig.EndNode, analysisModel, k2JsonFiles, lrt, allReinfBarsFromAssembly, rebarPaths);
				}
			}
			ind++;
		}

		return allReinfBarsFromAssembly;
	}

	/// <summary>
	/// A node already in the map is skipped, so a node shared by adjacent elements adds its
	/// position, deformation and bar paths once per ConvertContinousBarsFromArc call.
	/// </summary>
	private void ProcessNode(int nodeId, AnalysisModel.IAnalysisModel analysisModel, SolverK2Files k2JsonFiles, LongReinfTransformation lrt,
		IDictionary<int, Tuple<IPoint3D, DeformationVector>> allReinfBarsAssembly, IDictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>> rebarPaths)
	{
		if (allReinfBarsAssembly.ContainsKey(nodeId))
		{
			return;
		}

		IPoint3D firstPt = analysisModel.NodePositions[nodeId];
		// Only the first deformation entry of the node is used.
		DeformationVector fullDef = k2JsonFiles.GetNodeDeformations(nodeId)[0];
		allReinfBarsAssembly.Add(nodeId, Tuple.Create(firstPt, fullDef));

		if (lrt != null)
		{
			if (lrt.TransformationBars.TryGetValue(nodeId, out TransformationBars transformation))
			{
				foreach (var barPositions in transformation.BarPositions)
				{
					if (!rebarPaths.TryGetValue(barPositions.Key, out var paths))
					{
						paths = new List<Tuple<IList<BarPosition>, int, IMatrix44>>();
						rebarPaths.Add(barPositions.Key, paths);
					}
					// Stores the transformation's own NodeId, which SingleBar later uses to look
					// up the deformation in the returned map.
					paths.Add(Tuple.Create(barPositions.Value, transformation.NodeId, transformation.LCS));
				}
			}
		}
	}

	/// <summary>
	/// Returns the stirrup unchanged when there are no node deformations. Otherwise it builds a
	/// RebarStirrup from it, and each geometry item is moved by a deformation interpolated from the
	/// two nodes nearest the item's LCS origin.
	/// </summary>
	private IRebarStirrup SMemberCreateNewRebarStirrup(IRebarStirrup rb, IDictionary<int, Tuple<IPoint3D, DeformationVector>> allReinfBarsAssembly, double scale)
	{
		if (allReinfBarsAssembly.Count == 0)
		{
			return rb;
		}
		Vector3D reinfVec = new Vector3D(1, 0, 0);
		Vector3D reinfVecZent = new Vector3D(0, 1, 0);
		Vector3D reinfVecZent2 = new Vector3D(0, 0, 1);

		var planeRet = new RebarStirrup(rb);

		foreach (var ig in planeRet.Geometry)
		{
			var st1 = ig.LCS.Origin;

			double sXHigher = double.PositiveInfinity;
			double sXLower = double.PositiveInfinity;
			Tuple<IPoint3D, DeformationVector> higherTuple = Tuple.Create((IPoint3D)new Point3D(), new DeformationVector());
			Tuple<IPoint3D, DeformationVector> lowerTuple = Tuple.Create((IPoint3D)new Point3D(), new DeformationVector());

			// Keeps the nearest and second-nearest nodes. For distances 5, 2, 3 it holds nearest
			// 5, then nearest 2 with second 5, then second 3.
			foreach (var aksdt in allReinfBarsAssembly.Values)
			{
				var varX = GeomOperation.Distance(st1, aksdt.Item1);

				if (varX < sXHigher)
				{
					if (!double.IsInfinity(sXHigher))
					{
						lowerTuple = higherTuple;
						sXLower = sXHigher;
					}
					higherTuple = aksdt;
					sXHigher = varX;
					continue;
				}

				if (varX < sXLower)
				{
					lowerTuple = aksdt;
					sXLower = varX;
				}
			}

			// The deformation is nearest + (second − nearest) × dNearest/(dNearest + dSecond);
			// distances 2 and 3 give 0.4 of the way. With one node the sum is infinite, the ratio
			// is 0 and the node's own deformation is used. A zero sum leaves the item unchanged.
			double stX = sXHigher + sXLower;
			if (!MathHelper.IsZero(stX, 1e-9))
			{
				var defDifference = new DeformationVector(lowerTuple.Item2.Dx - higherTuple.Item2.Dx, lowerTuple.Item2.Dy - higherTuple.Item2.Dy, lowerTuple.Item2.Dz - higherTuple.Item2.Dz,
					lowerTuple.Item2.Rx - higherTuple.Item2.Rx, lowerTuple.Item2.Ry - higherTuple.Item2.Ry, lowerTuple.Item2.Rz - higherTuple.Item2.Rz);

				DeformationVector higherDef = higherTuple.Item2;
				higherDef.AddScaled(defDifference, (float)(sXHigher / stX));

				Matrix44 matrixT = new Matrix44(ig.LCS);
				matrixT.Origin = new Point3D(GeomOperation.Move(ig.LCS.Origin, new Vector3D(higherDef.Dx * scale, higherDef.Dy * scale, higherDef.Dz * scale)));
				matrixT.Rotate(higherDef.Rx * scale, reinfVec);
				matrixT.Rotate(higherDef.Ry * scale, reinfVecZent);
				matrixT.Rotate(higherDef.Rz * scale, reinfVecZent2);

				IDictionary<IPoint3D, IPoint3D> transformed = new Dictionary<IPoint3D, IPoint3D>();

				// The geometry is rebuilt from LocalSegments, which are only read here, so the
				// untouched local shape is always the source.
				ig.Geometry.Clear();

				int segIndex = 0;
				while (segIndex < ig.LocalSegments.Count)
				{
					ISegment3D localSegment = ig.LocalSegments[segIndex];
					ISegment3D newSegment = GeomOperation.CloneSegment(localSegment, false);

					// Points already transformed are reused through the dictionary, so a point
					// shared by adjacent local segments yields one transformed point and the
					// segments stay joined.
					newSegment.EndPoint = Transform(matrixT, localSegment.EndPoint, transformed);
					newSegment.StartPoint = Transform(matrixT, localSegment.StartPoint, transformed);

					var arcSegment = localSegment as IArcSegment3D;
					if (arcSegment != null)
					{
						(newSegment as IArcSegment3D).IntermedPoint = Transform(matrixT, arcSegment.IntermedPoint, transformed);
					}

					ig.Geometry.Add(newSegment);
					segIndex++;
				}

				// Reset so the cached copy of the old shape is not kept alongside the rebuilt
				// segments.
				ig.CachedGeometry = null;
			}
		}
		return planeRet;
	}

	/// <summary>
	/// Memoises TransformToGCS per point key, so a point met again gets the same result instance.
	/// </summary>
	private static IPoint3D Transform(IMatrix44 gm, IPoint3D pt, IDictionary<IPoint3D, IPoint3D> dictionary)
	{
		IPoint3D ret;
		if (!dictionary.TryGetValue(pt, out ret))
		{
			ret = gm.TransformToGCS(pt);
			dictionary.Add(pt, ret);
		}
		return ret;
	}
}
