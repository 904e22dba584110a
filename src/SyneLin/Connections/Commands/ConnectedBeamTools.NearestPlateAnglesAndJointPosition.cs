namespace SyneLin.Connections.Commands
{
	using CI;
	using CI.Geometry2D;
	using CI.Geometry3D;
	using SyneLin.Connections.Data;
	using SyneLin.Connections.Model;
	using SyneLin.Connections.Tools;
	using SyneLin.Connections.Welds;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.CrossSection;
	using SyneLin.OpenModel.Geometry2D;
	using SyneLin.OpenModel.Loading;
	using PrideZa.Diagnostics;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Media.Media3D;
	using Point3D = System.Windows.Media.Media3D.Point3D;
	using Vector3D = System.Windows.Media.Media3D.Vector3D;

	/// <summary>
	/// Static class with common methods/tools used in WPF commands.
	/// </summary>
	public static partial class ConnectedBeamTools
	{
		/// <summary>
		/// Find nearest plate on line.
		/// </summary>
		/// <param name="line">Line</param>
		/// <param name="connectedBeam">Connected beam: bottom flange, column, web.</param>
		/// <returns>Nearest plate or null.</returns>
		internal static IPlate FindNearestPlateOnLine(StraightLine line, IConnectedBeam connectedBeam)
		{
			// it has to find nearest plate not the nearest balk, line can interfere plate, but no balk
			ICollection<IPlate> allPlate = connectedBeam.Plates.Values;

			List<Tuple<double, IPlate>> result = new List<Tuple<double, IPlate>>();
			foreach (IPlate plate in allPlate)
			{
				Point3D plateStartPoint = plate.Plane.Intersection(ref line);

				IntersectionResults intersection = IsPointInPolygon3d.IsInLine(plate.Region.Outline, plateStartPoint.ToIPoint3D(), 0.0001d, 0.0001d, false);
				// A line parallel to the plate gives no single hit point, so such plates are
				// skipped.
				if (
					intersection != IntersectionResults.ParallelBelongs &&
					intersection != IntersectionResults.ParallelOutOfPlane)
				{
					Vector3D endDistance = plateStartPoint - line.Point;

					// Only plates ahead of the line start along its direction count; hits behind
					// the start point are dropped.
					if (Vector3D.DotProduct(line.Direction, endDistance) > 0)
					{
						result.Add(Tuple.Create(endDistance.Length, plate));
					}
				}
			}

			if (result.Count == 0)
			{
				return null;
			}

			// Distances within 1e-6 count as equal when picking the minimum.
			return result.MinByOrDefault(z => z.Item1, 1e-6).Item2;
		}

		/// <summary>
		/// Find nearest plate on line.
		/// </summary>
		/// <param name="line">Line</param>
		/// <param name="connectedBeam">Connected beam: bottom flange, column, web.</param>
		/// <returns>Nearest plate or null.</returns>
		internal static IPlate FindNearestPlateOnLine(IList<StraightLine> line, IConnectedBeam connectedBeam)
		{
			// it has to find nearest plate not the nearest balk, line can interfere plate, but no balk
			ICollection<IPlate> allPlate = connectedBeam.Plates.Values;

			List<Tuple<double, IPlate>> result = new List<Tuple<double, IPlate>>();
			foreach (IPlate plate in allPlate)
			{
				// Every line is tried against every plate, so one plate can be added several
				// times; the smallest distance still wins.
				for (int i = line.Count - 1; i >= 0; i--)
				{
					StraightLine lineItem = line[i];
					Point3D plateEndPoint = plate.Plane.Intersection(ref lineItem);

					IntersectionResults intersectionEnd = IsPointInPolygon3d.IsInLine(plate.Region.Outline, plateEndPoint.ToIPoint3D(), 0.0001, 0.0001, false);

					if (intersectionEnd != IntersectionResults.ParallelBelongs && intersectionEnd != IntersectionResults.ParallelOutOfPlane)
					{
						Vector3D endDistance = plateEndPoint - lineItem.Point;

						if (Vector3D.DotProduct(lineItem.Direction, endDistance) > 0)
						{
							result.Add(Tuple.Create(endDistance.Length, plate));
						}
					}
				}
			}

			if (result.Count == 0)
			{
				return null;
			}

			return result.MinByOrDefault(z => z.Item1, 1e-6).Item2;
		}

		/// <summary>
		/// Compare two IConnectedBeams by Id.
		/// </summary>
		/// <param name="beam1">Item1</param>
		/// <param name="beam2">Item2</param>
		/// <returns>ID compare</returns>
		public static int CompareBeamSegmentsById(IConnectedBeam beam1, IConnectedBeam beam2)
		{
			// Ordering uses only OriginalMemberId, so segments of the same member compare equal.
			if (beam1.OriginalMemberId < beam2.OriginalMemberId)
			{
				return -1;
			}
			else if (beam1.OriginalMemberId > beam2.OriginalMemberId)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Function return true if beam is weld.
		/// </summary>
		/// <param name="beam">Connected beam: bottom flange, column, web.</param>
		/// <returns>Return true if beam is weld.</returns>
		public static bool IsBeamWelded(IConnectedBeam beam)
		{
			if (beam.MemberOnStart == null)
			{
				foreach (IPlate plate in beam.Plates.Values)
				{
					IList<IWeld> welds = plate.MyWelds;
					int i = 0;
					while (i < welds.Count)
					{
						var plates = welds[i].ConnectedParts;
						// With no member on start, any weld whose second plate is this beam's own
						// plate marks the beam as welded.
						if (plates[1].Equals(plate))
						{
							return true;
						}

						i++;
					}
				}

				return false;
			}

			IDictionary<int, IPlate> allPlates = beam.MemberOnStart.GetAllPlate();

			foreach (IPlate plate in allPlates.Values)
			{
				IList<IWeld> welds = plate.MyWelds;
				for (int i = 0; i < welds.Count; i++)
				{
					// Welds where both plates share a name are skipped, so only a weld joining two
					// different plates counts.
					if (welds[i].ConnectedParts[1].Equals(plate))
					{
						if (welds[i].ConnectedParts[0].Name != plate.Name)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Calculate dir vect, alpha and beta angles.
		/// </summary>
		/// <param name="beginPt">Begin point</param>
		/// <param name="endPt">End point</param>
		/// <param name="dirVect">Direction vector</param>
		/// <param name="alpha">Alpha angle</param>
		/// <param name="beta">Beta angle</param>
		public static void GetAngles(IPoint3D beginPt, IPoint3D endPt, out Vector3D dirVect, out double alpha, out double beta)
		{
			dirVect = GeomOperation.Subtract(endPt, beginPt);

			GetAngles(dirVect, out alpha, out beta);
		}

		/// <summary>
		/// Calculate dir vect, alpha and beta angles.
		/// </summary>
		/// <param name="dirVect">Direction vector</param>
		/// <param name="alpha">Alpha angle</param>
		/// <param name="beta">Beta angle</param>
		public static void GetAngles(Vector3D dirVect, out double alpha, out double beta)
		{
			// Normalize works on the local copy, so the caller's vector is left unchanged; a zero
			// vector gives NaN parts and falls into the last branch.
			dirVect.Normalize();

			bool xEq0 = dirVect.X.IsZero(1e-6);
			bool yEq0 = dirVect.Y.IsZero(1e-6);
			bool zEq0 = dirVect.Z.IsZero(1e-6);

			// Axis-aligned directions get exact angles instead of Atan2 results, e.g. (0, 0, -1)
			// gives alpha 0 and beta -PI/2.
			if (yEq0 && xEq0)
			{
				alpha = 0;
				if (dirVect.Z > 0)
				{
					beta = Math.PI / 2;
				}
				else
				{
					beta = -Math.PI / 2;
				}
			}
			else if (yEq0 && zEq0)
			{
				alpha = 0;
				if (dirVect.X > 0)
				{
					beta = 0;
				}
				else
				{
					// A direction along negative X is reported as alpha PI rather than a negative
					// beta.
					alpha = Math.PI;
					beta = 0;
				}
			}
			else if (xEq0 && zEq0)
			{
				beta = 0;
				if (dirVect.Y > 0)
				{
					alpha = Math.PI / 2;
				}
				else
				{
					alpha = -Math.PI / 2;
				}
			}
			else
			{
				alpha = Math.Atan2(dirVect.Y, dirVect.X);
				if (dirVect.Y.IsZero(1e-9))
				{
					// With Y below 1e-9 but over the first check's 1e-6 tolerance impossible here,
					// alpha is snapped to 0 or PI and beta measured against |X|.
					alpha = dirVect.X.IsGreater(0d, 1e-10) ? 0 : Math.PI;
					beta = Math.Atan2(dirVect.Z, Math.Abs(dirVect.X));
				}
				else
				{
					double xyMag = Math.Sqrt(dirVect.X * dirVect.X + dirVect.Y * dirVect.Y);
					beta = Math.Atan2(dirVect.Z, xyMag);
					// Atan2 can give -PI; both PI and -PI are mapped to PI so the result has one
					// form.
					if (alpha.IsEqual(Math.PI, 1e-6) || (-alpha).IsEqual(Math.PI, 1e-6))
					{
						alpha = Math.PI;
					}
				}
			}
		}

		/// <summary>
		/// Return distance of axe enter to plate of model.
		/// </summary>
		/// <param name="model">Model</param>
		/// <param name="beam">Beam, which forces are settings force in axe</param>
		/// <returns>Eccentricity</returns>
		public static double CalculatePinnedJointPos(IConnectionModel model, IConnectedBeam beam)
		{
			Point3D forcesIn;
			if (beam.ForcesIn == ForcesIn.SelectedMemberFace)
			{
				forcesIn = CurrentForcesInSelectedMemberFace(model, beam);
			}
			else
			{
				forcesIn = CurrentForcesInMemberCenter(model, beam);
			}

			// A zero point here means no force position was found, so the eccentricity is reported
			// as zero.
			if (forcesIn.IsNull(1e-9))
			{
				return 0;
			}

			Point3D point3D = beam.CsOrigin.VectorToCsOrigin(forcesIn);

			// A member length of exactly 1 is taken as a normalized axis; the local X offset is
			// then replaced by the axis parameter p scaled by the real axis length, e.g. p = 0.25
			// on a 2000 long axis gives 500.
			if (beam.MemberLength.IsEqual(1.0, 1e-10))
			{
				if (beam.ReferenceLine.GetSegment(0) is ILineSegment3D line)
				{
					// The plane goes through the force point and is normal to the local X axis, so
					// the hit on the first axis segment gives the force position projected onto
					// the axis.
					Point3D ray = GeomOperation.GetPlane(forcesIn, beam.CsOrigin.AxisX.ToVector3D()).PointOnPlane(line);
					double p = 0;
					if (GeomOperation.IsOnTheLine(beam.ReferenceLine, ray.ToIPoint3D(), ref p, 1e-4))
					{
						double ml = GeomOperation.GetLength(beam.ReferenceLine);
						point3D.X = p * ml;
					}
				}
			}

			return point3D.X;
		}

		/// <summary>
		/// Calculate closest point of beam to model plates.
		/// </summary>
		/// <param name="model">Model</param>
		/// <param name="beam">Beam which position of forces has to be set</param>
		/// <returns>Point3D.</returns>
		public static Point3D CalculateClosestConnectedMemberFace(IConnectionModel model, IConnectedBeam beam)
		{
			IDictionary<double, IPlate> distances = new SortedDictionary<double, IPlate>();

			ICreateSegmentParam csp = beam.GetParameters();

			IConnectedBeam prevBeam = model.GetPrevBeam(csp.OperationId);

			StraightLine line = beam.GetStraightLine();
			Point3D firstLinePoint = line.Point;

			ICollection<IPlate> allPlate = prevBeam?.GetAllPlate()?.Values;

			// Without a previous beam, or when it has no plates, the default point is returned.
			if (allPlate == null)
			{
				return default;
			}

			foreach (IPlate plate in allPlate)
			{
				Point3D platePoint = plate.Plane.PointOnPlane((ILineSegment3D)beam.ReferenceLine.Segments.First());
				// A null point means the axis misses this plate's plane, for example when parallel
				// to it.
				if (platePoint.IsNull())
				{
					continue;
				}

				System.Windows.Point localPoint = GeomOperation.TransformToLocal2D(platePoint.ToIPoint3D(), plate.LCS);

				// The hit is tested in the plate's own 2D coordinates with a 0.0005 tolerance, so
				// points on the outline edge still count.
				if (IsPointInPolygon2d.IsInside(GeomOperation.ToRegion2D(plate.Region, plate.LCS), ref localPoint, false, 0.0005))
				{
					double magnitude = CalculateLineDistance.PointDistance(firstLinePoint.ToIPoint3D(), platePoint.ToIPoint3D());
					// The distance is the dictionary key, so of two plates at exactly the same
					// distance the first one found is kept.
					if (!distances.ContainsKey(magnitude))
					{
						distances.Add(magnitude, plate);
					}
				}
			}

			if (distances.Count == 0)
			{
				return default;
			}

			// The sorted dictionary keeps the smallest distance first, so the first key gives the
			// closest plate hit by the axis.
			return distances[distances.Keys.First()].PlaneThroughPoint(ref firstLinePoint).PointOnPlane((ILineSegment3D)beam.ReferenceLine.Segments.First());
		}
	}
}
