/*
 * Finds, for each 1D element along a reinforcement line, the nearest corner crack whose zone
 * covers it, and returns that crack's fourth tuple value with a distance. Each reinforcement is
 * intersected with the 2D model into an ordered chain of elements, which is walked segment by
 * segment. Only elements in checkedFem1D are tested or recorded. Where a checked segment crosses a
 * crack line, a transfer length sets the crack's reach, and the chain is scanned both ways to add
 * nearby checked neighbours.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// Returns null when result is not a 2D model, and an empty map when there are no corner
		/// cracks. When several cracks reach one element, the entry with the smaller distance is
		/// kept.
		/// </summary>
		public static IDictionary<IFemElement1D, Tuple<double, double>> GetCrackCornerElements1D(IList<Tuple<NodeKey, Point, Vector, double>> cornerCrack, IEnumerable<IReinforcement2D> reinforcements, double lambda, IDictionary<int, Point> mappedNodes, IDRDResult result, IDictionary<IFemElement1D, int> mapData1D, IDictionary<DataType, List<Result.DataElement1D>> dataAll1D, CheckValue1D2 value, HashSet<int> checkedFem1D, double concreteCover)
		{
			IList<IFemElement1D> list2;
			Point value2;
			Tuple<double, double> value3;
			if (result is IDRModel2D iDRModel2D)
			{
				Dictionary<IFemElement1D, Tuple<double, double>> result2 = new Dictionary<IFemElement1D, Tuple<double, double>>();
				if (cornerCrack == null)
				{
					return result2;
				}
				if (cornerCrack.Count <= 0)
				{
					return result2;
				}
				foreach (IReinforcement2D reinforcement in reinforcements)
				{
					if (!iDRModel2D.CreateIntersection_Line_Reinforcement(result.GetOriginalProject(), reinforcement, out list2))
					{
						continue;
					}
					// a holds the start point of the current element; it moves to each element's
					// end node afterwards, so consecutive segments share endpoints.
					Point a = mappedNodes[list2[0].GetNodeIdList()[0]];
					int num = 0;
					while (num < list2.Count)
					{
						IFemElement1D fEM = list2[num];
						Point item = mappedNodes[fEM.GetNodeIdList()[1]];
						Vector vector = item - a;
						if (!checkedFem1D.Contains(fEM.Id))
						{
							a = item;
						}
						else
						{
							foreach (Tuple<NodeKey, Point, Vector, double> crack in cornerCrack)
							{
								Point point = crack.Item2;
								Vector direction = crack.Item3;
								// The crack line through point along direction must cross this
								// segment's line within 0.001; otherwise the crack is skipped.
								if (GeomOperation.IntersectLines(a, vector, point, direction, out value2, 0.001) != IntersectionInfo.Intersection)
								{
									continue;
								}
								IDictionary<DataType, Result.DataElement1D> elementData = new Dictionary<DataType, Result.DataElement1D>();
								int dataIndex = mapData1D[fEM];
								foreach (DataType dataType in dataAll1D.Keys)
								{
									elementData.Add(dataType, dataAll1D[dataType][dataIndex]);
								}
								MemberPart2D wallPart = null;
								// The wall is picked by whether the element's start point lies in
								// its outline. The first match wins, and a crack on an element
								// outside every wall is skipped.
								foreach (Wall2D wall in iDRModel2D.Model.Members.OfType<Wall2D>())
								{
									if (GeomOperation.IsPointInside(wall.Outline, ref a, true, 1e-12))
									{
										wallPart = wall;
										break;
									}
								}
								if (wallPart == null)
								{
									continue;
								}
								double diameter = GetReinforcementValue(reinforcement, ResourceStringTable.ReadString(9769));
								double strength = GetMaterialValue(wallPart.Material as IMatConcreteCheck, ResourceStringTable.ReadString(4656));
								double ratio = GetResultValue(ResourceStringTable.ReadString(9758), elementData, value.Position);
								// Example: lambda 1, diameter 0.016 and ratio 0.5 give
								// 1·0.016·s·0.5/(4·s·0.5) = 0.004; with a cover of 0.025 the reach
								// is max(0.002, 0.05) = 0.05.
								double transferLength = lambda * diameter * strength * (1d - ratio) / (4d * strength * ratio);
								double reach = Math.Max(transferLength / 2d, 2d * concreteCover);
								double distance = (value2 - point).Length;
								// A crack beyond reach from the crossing records nothing and skips
								// both neighbour scans.
								if (!MathTools.IsLessOrEqual(distance, reach, 0.001))
								{
									continue;
								}
								if (!result2.TryGetValue(fEM, out value3))
								{
									result2.Add(fEM, Tuple.Create(crack.Item4, distance));
								}
								else if (value3.Item2 > distance)
								{
									result2[fEM] = Tuple.Create(crack.Item4, distance);
								}

								// length starts at the distance from the crossing back to this
								// element's start and grows by every element passed. A checked
								// element is added only while at least half its length fits in the
								// remaining half transfer length.
								double length = (value2 - a).Length;
								for (int i = num - 1; i >= 0; i--)
								{
									IFemElement1D previous = list2[i];
									if (!checkedFem1D.Contains(previous.Id))
									{
										length += previous.Length;
										continue;
									}
									Point begin = mappedNodes[previous.GetNodeIdList()[0]];
									Point end = mappedNodes[previous.GetNodeIdList()[1]];
									double remaining = transferLength / 2d - length;
									if (!(remaining > 0d))
									{
										break;
									}
									if (!MathTools.IsGreaterOrEqual(remaining, previous.Length / 2d, 1e-10))
									{
										break;
									}
									// Neighbours store the distance from their midpoint to the
									// crack point, not to the crossing.
									double previousDistance = (begin + (end - begin) / 2d - point).Length;
									if (!result2.TryGetValue(previous, out value3))
									{
										result2.Add(previous, Tuple.Create(crack.Item4, previousDistance));
									}
									else if (value3.Item2 > previousDistance)
									{
										result2[previous] = Tuple.Create(crack.Item4, previousDistance);
									}
									length += previous.Length;
								}

								// The forward scan mirrors the backward one, measuring from the
								// crossing to this element's end.
								length = (value2 - item).Length;
								for (int i = num + 1; i < list2.Count; i++)
								{
									IFemElement1D next = list2[i];
									if (!checkedFem1D.Contains(next.Id))
									{
										length += next.Length;
										continue;
									}
									Point begin = mappedNodes[next.GetNodeIdList()[0]];
									Point end = mappedNodes[next.GetNodeIdList()[1]];
									double remaining = transferLength / 2d - length;
									if (!(remaining > 0d))
									{
										break;
									}
									if (!MathTools.IsGreaterOrEqual(remaining, next.Length / 2d, 1e-10))
									{
										break;
									}
									double nextDistance = (begin + (end - begin) / 2d - point).Length;
									if (!result2.TryGetValue(next, out value3))
									{
										result2.Add(next, Tuple.Create(crack.Item4, nextDistance));
									}
									else if (value3.Item2 > nextDistance)
									{
										result2[next] = Tuple.Create(crack.Item4, nextDistance);
									}
									length += next.Length;
								}
							}
							a = item;
						}
						num++;
					}
				}
				return result2;
			}
			return null;
		}
	}
}
