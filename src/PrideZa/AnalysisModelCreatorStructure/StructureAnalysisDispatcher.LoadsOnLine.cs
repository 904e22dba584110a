/*
 * Finds where line loads and point-on-line loads fall along 1D structural elements, and turns line
 * loads into loads on the analysis model's beams. Both paths use GetElem1Ds to find the elements
 * lying wholly on a load segment. Both measure positions in the element's centroidal local system
 * taken at its start. LoadRelPositions collects deduplicated relative positions through
 * AddPosition. UpdateLoadOnLine moves each mapped beam's end nodes onto the element axis with
 * MovePointOrigin, checks them against the load's extent, and passes converted force and moment
 * values to the generator.
 */
using AnalysisModelCreator;
using AnalysisModelCreatorConnection;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Items;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Oper;
using GALVENO.StructModel.Search;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;
using System.Collections.Generic;
using Math = CI.Mathematics.Math;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher
	{
		/// <summary>
		/// Scans every load case and collects relative positions on structElem for each line load's
		/// start and end and each point load on a line. With ends set, 0 and 1 are seeded first, so
		/// nearby values are treated as duplicates of them. A position is local X divided by
		/// element length: on a 4 m element, local X 1 gives 0.25, while local X 6 gives 1.5, which
		/// AddPosition drops.
		/// </summary>
		private IList<double> LoadRelPositions(IElement1D structElem, bool ends, double tolerance)
		{
			IList<double> list = new List<double>();
			if (ends)
			{
				list.Add(0.0);
				list.Add(1.0);
			}
			using (List<ILoadCase>.Enumerator enumerator = loadModel.GetLoadCases().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ILoadCase current = enumerator.Current;
					IEnumerator<ILoadOnLine> enumerator2 = current.LoadsOnLine.GetEnumerator();
					try
					{
						while (enumerator2.MoveNext())
						{
							ILoadOnLine current2 = enumerator2.Current;
							IPolyLine3D val = current2.Geometry as IPolyLine3D;
							if (val == null)
							{
								val = current2.Geometry;
							}
							using (IEnumerator<ISegment3D> enumerator3 = val.Segments.GetEnumerator())
							{
								while (enumerator3.MoveNext())
								{
									ISegment3D current3 = enumerator3.Current;
									// Only segments that fully contain structElem contribute, but
									// the load's start and end points come from the whole
									// polyline.
									if (GetElem1Ds(current3).Contains(structElem))
									{
										double num = structElem.Segment.GetLength();
										IMatrix44 transformation = structElem.GetCentroidalLcsOnPosition(0.0);
										IPoint3D beginPoint = current2.Geometry.GetPointOnPolyLine(current2.StartPosition);
										IPoint3D endPoint = current2.Geometry.GetPointOnPolyLine(current2.EndPosition);
										IPoint3D localBegin = transformation.TransformToLCS(beginPoint);
										IPoint3D localEnd = transformation.TransformToLCS(endPoint);
										double num2 = localBegin.X / num;
										double num3 = localEnd.X / num;
										AddPosition(list, num2, tolerance);
										AddPosition(list, num3, tolerance);
									}
								}
							}
						}
					}
					finally
					{
						if (enumerator2 != null)
						{
							enumerator2.Dispose();
						}
					}
					foreach (IPointLoadOnLine item in current.GetPointLoadOnLine())
					{
						using (IEnumerator<ISegment3D> enumerator4 = item.Axis.GetSegments().GetEnumerator())
						{
							while (enumerator4.MoveNext())
							{
								ISegment3D current4 = enumerator4.Current;
								if (GetElem1Ds(current4).Contains(structElem))
								{
									double num4 = structElem.Segment.GetLength();
									IMatrix44 transformation2 = structElem.GetCentroidalLcsOnPosition(0.0);
									IPoint3D val2 = item.Axis.GetPointOnPolyLine(item.GetRelativePosition());
									double num5 = transformation2.TransformToLCS(val2).X / num4;
									AddPosition(list, num5, tolerance);
								}
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Adds rel only if it lies in [0, 1] and no entry is within tolerance of it. For example,
		/// with 0.25 stored and tolerance 0.001, the value 0.2504 is skipped.
		/// </summary>
		private static void AddPosition(IList<double> loadRelPositions, double rel, double tolerance)
		{
			if (0.0 <= rel && rel <= 1.0)
			{
				foreach (double loadRelPosition in loadRelPositions)
				{
					if (Math.Equal(rel, loadRelPosition, tolerance))
					{
						return;
					}
				}
				loadRelPositions.Add(rel);
			}
		}

		/// <summary>
		/// Adds each line load to analysisLoadCase on every beam mapped through
		/// analysisModel.MapElement1D from an element lying on the load geometry. Elements without
		/// mapped beams are skipped, and mapNodes must hold both end nodes of each beam.
		/// </summary>
		private void UpdateLoadOnLine(ConnectionAnalysisDispatch generator, AnalysisModel.SolverLoadCase analysisLoadCase, IList<ILoadOnLine> loadsOnLine, IDictionary<int, IPoint3D> mapNodes, double absTolerance)
		{
			foreach (ILoadOnLine item in loadsOnLine)
			{
				IPolyLine3D val = item.Geometry as IPolyLine3D;
				if (val == null)
				{
					val = item.Geometry;
				}
				IPolyLine3D val2 = item.Geometry ?? (IPolyLine3D)item.Geometry;
				double length = val2.GetLength();
				foreach (ISegment3D item2 in val.Segments)
				{
					foreach (IElement1D item3 in GetElem1Ds(item2))
					{
						Matrix44 val3 = item3.GetCentroidalLcsOnPosition(0.0) as Matrix44;
						if (analysisModel.MapElement1D.TryGetValue(item3.Id, out var beams))
						{
							foreach (AnalysisModel.IFemElement1D item4 in beams)
							{
								IPoint3D val4 = mapNodes[item4.GetBeginNode()];
								IPoint3D val5 = mapNodes[item4.GetEndNode()];
								ISegment3D val6 = SegmentExtensions.ToSegment3D(val4, val5);
								// Moving both nodes onto the element's local X axis keeps a beam
								// that is offset from the centroidal axis from failing the on-line
								// test.
								IPoint3D val7 = MovePointOrigin(val3, val4);
								IPoint3D val8 = MovePointOrigin(val3, val5);
								double pos = 0.0;
								double pos2 = 0.0;
								// The absolute tolerance is divided by the load line length
								// because the distances work in relative positions; a
								// 0.001 m tolerance on a 10 m line becomes 0.0001.
								if (val2.IsOnTheLine(val7, ref pos, absTolerance))
								{
									if (val2.IsOnTheLine(val8, ref pos2, absTolerance))
									{
										// The beam must lie inside the loaded stretch, widened by
										// the tolerance at each end. For a load from 0.2 to 0.6 on
										// a 10 m line with tolerance 0.01, beams between 0.199 and
										// 0.601 are accepted.
										if (item.StartPosition - absTolerance / length <= pos && pos2 <= item.EndPosition + absTolerance / length)
										{
											bool num = ConvertLoadOnLineBeamToAnalysisModel(generator, item, val2, val6, out LoadImpulse loadOnLineForce, out LoadImpulse loadOnLineMoment);
											Vector3D val9 = default(Vector3D);
											if (item.GetProjectionType() == LoadDirection.Parallel)
											{
												// The extra local X moment is built from the force
												// as converted, before MovePointLoad replaces it,
												// and is then turned into global components.
												if (!Math.Equal(item.GetCol_3(), 0.0) || !Math.Equal(item.GetCol_4(), 0.0))
												{
													Vector3D val10 = default(Vector3D);
													val10.X = item.GetCol_3() * loadOnLineForce.Z - item.GetCol_4() * loadOnLineForce.Y;
													val9 = val3.Multiply(val10);
												}
												loadOnLineForce = generator.MovePointLoad(val3, loadOnLineForce);
												loadOnLineMoment = generator.MovePointLoad(val3, loadOnLineMoment);
											}
											if (item.GetProjectionType() == LoadDirection.Perpendicular && item.GetDirection() == LoadProjection.Vector)
											{
												loadOnLineForce = generator.RotatePointLoad(val3, loadOnLineForce);
												loadOnLineMoment = generator.RotatePointLoad(val3, loadOnLineMoment);
											}
											// Uniform moment loads write to indices 3 to 5, and
											// other load types write to 0 to 2. A component is
											// skipped only when both its force and moment values
											// are near zero.
											int num2 = ((item.LoadType == LoadType.UniformMoment) ? 3 : 0);
											for (int i = 0; i < 3; i++)
											{
												double value = loadOnLineForce[i];
												double value2 = loadOnLineMoment[i];
												if (Math.EqualToZero(value) && Math.EqualToZero(value2))
												{
													continue;
												}
												generator.AddLoadOnElem1DInAnalysisLC(item4.Id, value, value2, i + num2, analysisLoadCase);
											}
											// Each nonzero component of the extra moment goes to
											// indices 3 to 5, with the same value in both value
											// slots.
											if (!Math.Equal(val9.X, 0.0))
											{
												generator.AddLoadOnElem1DInAnalysisLC(item4.Id, val9.X, val9.X, 3, analysisLoadCase);
											}
											if (!Math.Equal(val9.Y, 0.0))
											{
												generator.AddLoadOnElem1DInAnalysisLC(item4.Id, val9.Y, val9.Y, 4, analysisLoadCase);
											}
											if (!Math.Equal(val9.Z, 0.0))
											{
												generator.AddLoadOnElem1DInAnalysisLC(item4.Id, val9.Z, val9.Z, 5, analysisLoadCase);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Takes the point into local coordinates, zeroes Y and Z, and takes it back, so local (2,
		/// 0.1, -0.05) becomes (2, 0, 0).
		/// </summary>
		private IPoint3D MovePointOrigin(Matrix44 lcs, IPoint3D beg)
		{
			IPoint3D val = lcs.TransformToLCS(beg);
			IPoint3D val2 = val;
			double val3;
			// val and val2 are the same point, so this chained assignment zeroes both its Y and
			// its Z.
			val.Y = (val3 = 0.0);
			val2.Z = val3;
			return lcs.TransformToGCS(val);
		}

		/// <summary>
		/// Walks every element of every member below each substructure member, casting each model
		/// item to IMember1D. It keeps the elements whose start and end points both lie on sg
		/// within the fixed 0.0001 tolerances.
		/// </summary>
		private IList<IElement1D> GetElem1Ds(ISegment3D sg)
		{
			IList<IElement1D> list = new List<IElement1D>();
			using (IEnumerator<IMemberInSubstructureModel> enumerator = structure.MembersInSubstructure.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					using (IEnumerator<IModelItem> enumerator2 = enumerator.Current.GetMember1D().GetModelItem().Below()
						.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							using IEnumerator<IElement1D> enumerator3 = ((IMember1D)enumerator2.Current).Elements1D.GetEnumerator();
							while (enumerator3.MoveNext())
							{
								IElement1D current = enumerator3.Current;
								double t = 0.0;
								if (GeomOperation.GetRelativePosition(sg, current.Segment.StartPoint, out t, 0.0001, 0.0001, false))
								{
									if (GeomOperation.GetRelativePosition(sg, current.Segment.EndPoint, out t, 0.0001, 0.0001, false))
									{
										list.Add(current);
									}
								}
							}
						}
					}
				}
			}
			return list;
		}
	}
}
