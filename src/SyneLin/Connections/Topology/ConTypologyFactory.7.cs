/*
 * Chooses beams and half-axes from beam geometry while the connection topology is built.
 * CountPerpendicularBeams scores a preferred direction by adding to its ref counter.
 * TryMatchHalfaxis adds (beam, half-axis, near-perpendicular flag) entries to a shared candidate
 * list. ChooseHalfaxis settles on one half-axis from that list, using cross-section area, majority
 * counts and SelectPreferredBeam to break ties. The remaining helpers turn classified beams into
 * straight lines or plane-projected directions, or format lane perpendiculars as message text.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Geometry3D.Transforms;
using SyneLin.Connections.Model;
using SyneLin.Connections.Model.CheckLog;
using SyneLin.Connections.Topology.Utils;
using PrideZa.BIM;
using PrideZa.BIM.Common;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConDesignProposer.Common.Utils;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Topology
{
	public partial class ConTypologyFactory : IConTypologyFactory
	{
		private ClassifiedBeam SelectNearestBeam(IEnumerable<ClassifiedBeam> classifiedBeams)
		{
			// Each beam is paired with its IsOutLoad flag, the shape the member utilities take.
			IEnumerable<ValueTuple<Member, bool>> source = classifiedBeams.Select((ClassifiedBeam cb) => ((Member)cb, cb.IsOutLoad));
			int nodeIndex = 0;
			Point3D bottomPoint = new Point3D(0.0, 0.0, 0.0);
			CI.Geometry3D.BoundingBox3D boundingBox = new CI.Geometry3D.BoundingBox3D();
			(Member, bool) value = source.FirstOrDefault();
			// The sort node is built from the first member only, with a zero point and an empty
			// bounding box.
			ItemsSorter.Node node = ItemsSorter.CreateNodeToSort(nodeIndex, bottomPoint, boundingBox, value.Item1);
			(Member, bool) lastPrimary = MemberExtension.GetLastPrimary(source, node);
			// Null is returned when GetLastPrimary yields no member.
			if (lastPrimary.Item1 != null)
			{
				return ClassifiedBeam.ToClassifiedBeam(lastPrimary.Item1) as ClassifiedBeam;
			}
			return null;
		}

		/// <summary>
		/// The score builds up in preferredVector.Item2 through the ref tuple. A null list skips
		/// the loop, because a comparison with a null count is false.
		/// </summary>
		private void CountPerpendicularBeams(List<ClassifiedBeam> mcH, ref ValueTuple<Vector3D, double> preferredVector)
		{
			for (int i = 0; i < mcH?.Count; i++)
			{
				StraightLine straightLine = BeamUtils.ConvertClassifiedToStraightLine(mcH[i]);
				Vector3D vector3D = straightLine.Direction.ToVector3D().Normalize;
				// Rounding keeps the argument of Acos inside [-1, 1]: 1.0000000002 becomes 1 and
				// gives 0 rather than NaN. Angles run from 0 to π, so a beam pointing opposite to
				// the vector also counts.
				double rad = Math.Acos(Math.Round(Vector3D.DotProduct(preferredVector.Item1, vector3D), 9));
				if (MathUtils.IsGreaterOrEqual(rad, Degrees85, 1E-10))
				{
					preferredVector.Item2 += 1.0;
				}
			}
		}

		private Halfaxis ChooseHalfaxis(List<ValueTuple<ClassifiedBeam, Halfaxis, bool>> beamHalfAxisCandidates, ClassifiedBeam classifiedColumn)
		{
			// Null or empty candidate lists leave NotSpecified.
			Halfaxis result = Halfaxis.NotSpecified;
			if (beamHalfAxisCandidates != null && beamHalfAxisCandidates.Count() > 0)
			{
				List<(ClassifiedBeam, double)> candidatesLenght = new List<ValueTuple<ClassifiedBeam, double>>();
				foreach (var candidate_0 in beamHalfAxisCandidates)
				{
					Rect rect = BeamUtils.GetCrossSectionBoundingBox2D(BeamUtils.ConvertClassifiedBeamToBeam(candidate_0.Item1)).ToRect();
					// The profile size is the area of the bounding rectangle. For example, 0.3 by
					// 0.15 gives 0.045.
					double a = rect.Height * rect.Width;
					candidatesLenght.Add((candidate_0.Item1, a));
				}
				(ClassifiedBeam, double) maxEl = CI.Extension.MaxBy(candidatesLenght, x => x.Item2);
				ClassifiedBeam biggestProfileBeam = maxEl.Item1;
				// All entries for the largest-profile beam are removed. The branches below decide
				// among the rest.
				List<ValueTuple<ClassifiedBeam, Halfaxis, bool>> item4 = (from x in beamHalfAxisCandidates
					where x.Item1 != biggestProfileBeam
					select x).ToList();
				if (item4.Count() == 0)
				{
					result = beamHalfAxisCandidates.Find((ValueTuple<ClassifiedBeam, Halfaxis, bool> x) => x.Item1 == biggestProfileBeam).Item2;
				}
				if (item4.Count() == 1)
				{
					(ClassifiedBeam, Halfaxis, bool) tuple = item4[0];
					result = tuple.Item2;
				}
				else if (item4.Count() > 1)
				{
					var enumerable = from item in item4.Select(delegate(ValueTuple<ClassifiedBeam, Halfaxis, bool> x)
							{
								(ClassifiedBeam, Halfaxis, bool) valueTuple2 = x;
								return valueTuple2.Item2;
							}).GroupBy((Halfaxis x) => x)
						select new { axis = item.Key, count = item.Count() } into x
						orderby x.count descending
						select x;
					// Groups are sorted by count, largest first. For A, A, B the counts are 2 and
					// 1, so A wins. If the top groups tie, the group met first is taken.
					if (enumerable.First().count != enumerable.Last().count)
					{
						result = enumerable.First().axis;
					}
					else
					{
						// All groups tie, so each axis is recounted over the full list, which
						// includes the largest beam. For A and B with the largest beam on A, the
						// counts are 2 and 1, so A wins.
						List<(Halfaxis, int)> axisOccurence = new List<ValueTuple<Halfaxis, int>>();
						foreach (var candidate_3 in item4)
						{
							(ClassifiedBeam, Halfaxis, bool) tuple2 = candidate_3;
							Halfaxis item = tuple2.Item2;
							IEnumerable<ValueTuple<ClassifiedBeam, Halfaxis, bool>> source = beamHalfAxisCandidates.Where((ValueTuple<ClassifiedBeam, Halfaxis, bool> x) => x.Item2 == item);
							if (source != null)
							{
								axisOccurence.Add((item, source.Count()));
							}
						}
						axisOccurence = axisOccurence.OrderByDescending(((Halfaxis, int) x) => x.Item2).ToList();
						// If they are still tied, SelectPreferredBeam chooses among the other
						// beams when there are several. Otherwise the largest beam's own axis is
						// used.
						if (axisOccurence.Count > 1 && axisOccurence[0].Item2 == axisOccurence.Last().Item2)
						{
							List<ClassifiedBeam> list = (from x in candidatesLenght
								where x.Item1 != biggestProfileBeam
								select x.Item1).ToList();
							if (list.Count() > 1)
							{
								ClassifiedBeam preferredBeam = SelectPreferredBeam(list, classifiedColumn);
								result = beamHalfAxisCandidates.Find((ValueTuple<ClassifiedBeam, Halfaxis, bool> x) => x.Item1 == preferredBeam).Item2;
							}
							else
							{
								result = beamHalfAxisCandidates.Find((ValueTuple<ClassifiedBeam, Halfaxis, bool> x) => x.Item1 == biggestProfileBeam).Item2;
							}
						}
						else
						{
							(Halfaxis, int) tuple4 = axisOccurence.First();
							result = tuple4.Item1;
						}
					}
				}
			}
			return result;
		}

		private bool TryMatchHalfaxis(ClassifiedBeam classifiedBeam, Vector3D perpendicularVector, IPolyLine3D outlineLanesRight, List<ValueTuple<Halfaxis, Vector3D>> perpOfLanes, ref List<ValueTuple<ClassifiedBeam, Halfaxis, bool>> beamHalfAxisCandidates)
		{
			Vector3D item = GeomOperation.GetDirection(outlineLanesRight.Segments.ElementAt(0)).Normalize;
			Vector3D item2 = GeomOperation.GetDirection(BeamUtils.ConvertClassifiedBeamToBeam(classifiedBeam).Geometry.Segments.ElementAt(0)).Normalize;
			bool flag = false;
			double num = Math.Acos(Math.Round(Vector3D.DotProduct(item, item2), 9));
			// Obtuse angles are folded, so 120° becomes 60° and the beam's sense does not matter.
			// Then 90° − 85° = 5° is within Degrees10, which sets the flag.
			if (MathUtils.IsGreater(num, Math.PI / 2.0, 1E-10))
			{
				if (MathUtils.IsLessOrEqual(num, Math.PI, 1E-10))
				{
					num = Math.PI - num;
				}
			}
			double num2 = Math.PI / 2.0 - num;
			if (MathUtils.IsLessOrEqual(num2, Degrees10, 1E-06))
			{
				flag = true;
			}
			bool result = false;
			for (int i = 0; i < perpOfLanes?.Count; i++)
			{
				Vector3D item3 = perpOfLanes[i].Item2;
				// This angle is not folded, so a perpendicular pointing the opposite way (180°)
				// does not match. Only the first lane that matches is recorded.
				double rad = Math.Acos(Math.Round(Vector3D.DotProduct(perpendicularVector, item3), 9));
				if (MathUtils.IsLessOrEqual(rad, Degrees10, 1E-06))
				{
					beamHalfAxisCandidates.Add((classifiedBeam, perpOfLanes[i].Item1, flag));
					result = true;
					break;
				}
			}
			return result;
		}

		private string DescribeHalfaxes(List<ValueTuple<Halfaxis, Vector3D>> perpOfLanes)
		{
			// Null or empty input gives an empty string. Otherwise one formatted entry per lane is
			// appended.
			string text = string.Empty;
			if (perpOfLanes != null)
			{
				foreach (var perpOfLane in perpOfLanes)
				{
					(Halfaxis, Vector3D) tuple = perpOfLane;
					Halfaxis item = tuple.Item1;
					Vector3D v = tuple.Item2;
					string newLine = string.Format(Messages.PerpendicularVectorForLane, item, v.X, v.Y, v.Z);
					text += newLine;
				}
			}
			return text;
		}

		private StraightLine GetBeamLine(ClassifiedBeam classifiedBeam)
		{
			// The temporary ConnectedBeam only carries the polyline, so that GetStraightLine can
			// be reused.
			ConnectedBeam connectedBeam = new ConnectedBeam(null);
			connectedBeam.BeamLine = BeamUtils.ConvertClassifiedBeamToPolyLine(classifiedBeam);
			return BeamUtils.GetStraightLine(connectedBeam);
		}

		private Vector3D ProjectBeamDirection(Plane3D cs, ClassifiedBeam column)
		{
			StraightLine straightLine = BeamUtils.ConvertClassifiedToStraightLine(column);
			System.Windows.Media.Media3D.Point3D point = CI.Extension.ToPoint(straightLine.Direction.ToVector3D().Normalize);
			// The unit direction is treated as a point and dropped along the plane normal onto cs.
			// The point that GetPoint returns is then subtracted from the foot of that
			// perpendicular.
			StraightLine perpendicularFromPoint = new StraightLine { Point = point, Direction = cs.NormalVector };
			Vector3D item = (Plane3D.Intersection(cs, ref perpendicularFromPoint) - CI.Extension.GetPoint(cs));
			// A column almost along the normal leaves a near-zero vector, so the zero vector is
			// returned instead of a normalized one.
			if (item.Magnitude < 0.0001)
			{
				return default(Vector3D);
			}
			return item.Normalize;
		}
	}
}
