/*
 * Rebuilds the welds of a connection model. It gathers the given plate welds and the internal
 * welds of the model's beams, and passes each one to CreateUpdater, which decides what to remove
 * and what to recreate. All removals are applied before the adapted welds are created. Beforehand,
 * for each plate-to-plate weld whose first plate is also a non-collection connected beam with a
 * multi-point reference line, it records the runs of virtual plates next to that plate in a
 * PlateWeldGroup keyed by plate id. Every removal and creation entry is tagged with its owning
 * part, where null means the model itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.StructuralElements;
using SyneLin.Connections.Model;
using Singletons;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// static class for adapting welds
	/// </summary>
	public static partial class WeldTools
	{
		#region Fields
		private const double CoincidenceTolerance = 0.000001;
		private const double PointTolerance = 0.000001;
		private const double GapTolerance = 0.001;
		private const double FineTolerance = 0.00000001;
		#endregion

		#region Static methods

		/// <summary>
		/// adapt
		/// </summary>
		/// <param name="context">script context</param>
		/// <param name="model">model</param>
		/// <param name="excludeMembers">if true, welds on connected members are not updated</param>
		public static void AdaptWelds(IScriptExecutionContext context, IConnectionModel model, bool excludeMembers = false)
		{
			AdaptWelds(context, model, model.Welds.Cast<IWeld>(), excludeMembers);
		}

		/// <summary>
		/// adapt
		/// </summary>
		/// <param name="context">script context</param>
		/// <param name="model">model</param>
		/// <param name="welds">welds which should be updated</param>
		/// <param name="excludeMembers">if true, welds on connected members are not updated</param>
		public static void AdaptWelds(IScriptExecutionContext context, IConnectionModel model, IEnumerable<IWeld> welds, bool excludeMembers = false)
		{
			// Enumerating a ConcurrentStack yields items in LIFO order, so removals run in reverse
			// of the order they were pushed.
			ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>> removeWeldTuples = new ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>>();

			// creation of welds
			ConcurrentStack<Tuple<ICompoundConnectionPart, WeldUpdateParam>> updateDetails = new ConcurrentStack<Tuple<ICompoundConnectionPart, WeldUpdateParam>>();
			List<Tuple<ICompoundConnectionPart, IWeld>> affectedParts = new List<Tuple<ICompoundConnectionPart, IWeld>>();
			Dictionary<int, PlateWeldGroup> tmpData = new Dictionary<int, PlateWeldGroup>();

			// cache points
			foreach (IWeld weld in welds)
			{
				// Welds passed in get a null owner, which later routes their removal to
				// model.RemovePlateWeld and their creation to model.Factory.
				affectedParts.Add(new Tuple<ICompoundConnectionPart, IWeld>(null, weld));

				IPlate plate1 = weld.ConnectedParts[0] as IPlate;
				IPlate plate2 = weld.ConnectedParts[1] as IPlate;

				if (weld.Placement != WeldLinePlacemet.External && plate2 != null && plate1 != null)
				{
					ICompoundConnectionPart directionPart = plate1;
					ICompoundConnectionPart transferToPart = plate2;

					if (directionPart is IConnectedBeam memDir)
					{
						if (memDir.ReferenceLine.Count > 1)
						{
							if (!memDir.IsCollection)
							{
								// Only one group is built per plate id, so a plate shared by
								// several welds is scanned once.
								if (!tmpData.ContainsKey(plate1.Id))
								{
									var firstStart = directionPart.Plates.First();
									int firstPlateNumber = firstStart.Value.Id;

									var lastStart = directionPart.Plates.Last();
									int lastPlateNumber = lastStart.Value.Id;

									int firstNumber = plate1.Id;

									int nextNumber;
									// The forward scan starts after plate1, or at the first id
									// when plate1 holds the last id. It collects consecutive
									// virtual plates, stops at the first non-virtual one and skips
									// ids missing from Plates. Example: with ids 1..5, plate1 = 3,
									// plate 4 virtual and plate 5 real, the result is [4].
									if (firstNumber == lastPlateNumber)
									{
										nextNumber = firstPlateNumber;
									}
									else
									{
										nextNumber = firstNumber + 1;
									}

									List<IPlate> possibles1 = new List<IPlate>();
									for (int i = nextNumber; i <= lastPlateNumber; i++)
									{
										if (directionPart.Plates.TryGetValue(i, out IPlate plate))
										{
											if ((plate.Behavior & BasicConnectionComponentType.Virtual) != BasicConnectionComponentType.Virtual)
											{
												break;
											}
											else
											{
												possibles1.Add(plate);
											}
										}
									}

									// The backward scan mirrors the forward one. It starts before
									// plate1, or at the last id when plate1 holds the first id,
									// and walks down to the first id.
									nextNumber = plate1.Id;
									if (nextNumber == firstPlateNumber)
									{
										nextNumber = lastPlateNumber;
									}
									else
									{
										nextNumber = nextNumber - 1;
									}

									List<IPlate> possibles2 = new List<IPlate>();
									for (int i = nextNumber; i >= firstPlateNumber; i--)
									{
										if (directionPart.Plates.TryGetValue(i, out IPlate plate))
										{
											if ((plate.Behavior & BasicConnectionComponentType.Virtual) != BasicConnectionComponentType.Virtual)
											{
												break;
											}
											else
											{
												possibles2.Add(plate);
											}
										}
									}

									// The backward run is passed before the forward run.
									PlateWeldGroup tempData = new PlateWeldGroup(directionPart.Id, plate1, possibles2, possibles1);
									tmpData.Add(plate1.Id, tempData);
								}
							}
						}
					}
				}
			}

			foreach (var connection in model.Beams)
			{
				// With excludeMembers set, only beams for which IsMember returns true add their
				// internal welds.
				if (excludeMembers && !WeldTools.IsMember(connection.Value))
				{
					continue;
				}

				foreach (var pair in connection.Value.InternalWelds)
				{
					// Internal welds carry their beam as owner, so the beam removes them and its
					// own Factory recreates them.
					affectedParts.Add(new Tuple<ICompoundConnectionPart, IWeld>(connection.Value, pair.Value));
				}
			}

			for (int i = 0; i < affectedParts.Count; i++)
			{
				CreateUpdater(affectedParts[i], removeWeldTuples, updateDetails, tmpData, excludeMembers);
			}

			// Every removal is done before any weld is created.
			foreach (var tuple in removeWeldTuples)
			{
				if (tuple.Item1 == null)
				{
					model.RemovePlateWeld(tuple.Item2);
				}
				else
				{
					tuple.Item1.RemoveWeld(tuple.Item2);
				}
			}

			// OrderBy sorts a null id before any value, so model-owned entries (null owner) are
			// created first, then the rest by owner id. The returned welds are not used here.
			foreach (var pair in updateDetails.OrderBy(tuple => tuple.Item1?.Id))
			{
				if (pair.Item1 == null)
				{
					IWeld created = model.Factory.CreateAdaptedWeld(context, pair.Item2);
				}
				else
				{
					IWeld created = pair.Item1.Factory.CreateAdaptedWeld(pair.Item2);
				}
			}
		}

		/// <summary>
		/// Pushes weldToReplace for removal when both ends of its first location segment coincide
		/// with the reference plate's face shape. The removal is attributed to the owner in
		/// intersectedWeldTuple, not to any owner of weldToReplace.
		/// </summary>
		private static void CollectIntersectingWelds(IPlate referencePlate, IWeld weldToReplace, Tuple<ICompoundConnectionPart, IWeld> intersectedWeldTuple, ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>> removeWeldTuples)
		{
			CI.Geometry3D.ISegment3D segment = SecondWeldLocation.GetWeldLocationOnPlate(weldToReplace).First();

			IntersectionResults intersectResult1 = referencePlate.GeometryModel.FaceShape.Intersect(segment.StartPoint, 0.00001, 0.0001, false);
			IntersectionResults intersectResult2 = referencePlate.GeometryModel.FaceShape.Intersect(segment.EndPoint, 0.00001, 0.0001, false);

			// A weld that touches the plate at only one end is not collected.
			bool intersects = intersectResult1 == IntersectionResults.Coincide && intersectResult2 == IntersectionResults.Coincide;

			if (intersects)
			{
				removeWeldTuples.Push(new Tuple<ICompoundConnectionPart, IWeld>(intersectedWeldTuple.Item1, weldToReplace));
			}
		}
		#endregion
	}
}
