/*
 * Sizes member lengths in a connection from the geometry of its plates, welds and fastener grids.
 * BuildBeamSegment collects points along one connected beam into a bounding box and turns its X
 * extent plus a clearance into a segment length. If nothing is found, it uses a buckling length
 * instead. ComputeRigidSupportSize does similar work for the first weld-based beam: it first runs
 * a parallel pass over all fastener grids with a fresh plate length cache, then widens the box
 * with plate outlines and the other beam's section before HandleSec67 and HandleSec66 run.
 */
using CI;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Module;
using SyneLin.Connections.Structure;
using PrideZa.BIM.Common;
using PrideZa.Plugins;
using System;
using System.Collections.Generic;
using Conn3D = CI.Geometry3D;
using System.Linq;
using Tolerance = CI.Geometry3D.Tolerance;
using System.Threading.Tasks;

namespace SyneLin.Connections.Tools
{
	public partial class DefaultMemLenCalc
	{
		private BeamSegmentLenghtData BuildBeamSegment(IScriptExecutionContext context, IConnectionModel connection, IConnectedBeam cbeam, bool ald)
		{
			BeamSegmentLenghtData beamSegmentLenghtData = new BeamSegmentLenghtData();
			beamSegmentLenghtData.BeamData = cbeam;
			beamSegmentLenghtData.MembersBeingSupported = cbeam.BeamRef.GetMembersBeingSupported();
			beamSegmentLenghtData.Clearance = GetBoltStartClearance(context, cbeam);
			// flag records whether any handler found geometry; each result is OR-ed in, so one hit
			// keeps the box-based length.
			bool flag = false;
			BoundingBox3D bb = new BoundingBox3D();
			List<Tuple<IPlate, double, double>> boltScrewFrameDatas = new List<Tuple<IPlate, double, double>>();
			List<IPoint3D> list = new List<IPoint3D>();
			flag |= HandlePlatesForBolts(cbeam, bb, ref boltScrewFrameDatas, ref list);
			beamSegmentLenghtData.BoltScrewFrameData = boltScrewFrameDatas;
			// When the beam is not cut at the lower flange, all three collectors run and the
			// origin is always added, so the extent is measured from zero. Otherwise only welds
			// are checked, and the origin is added only when they found nothing.
			if (!cbeam.IsBeamCutByLocalY_LowerFlange())
			{
				flag |= HandleBeamBranchWeldsYpFlange(cbeam, bb, list);
				flag |= CollectFastenerGridPoints(connection, cbeam, bb, list);
				flag |= CollectPlateIntersectionPoints(connection, cbeam, bb, ald, list);
				bb.Add(new Conn3D.Point3D());
			}
			else
			{
				flag |= HandleBeamBranchWeldsYpFlange(cbeam, bb, list);
				if (!flag)
				{
					bb.Add(new Conn3D.Point3D());
				}
			}
			// Weld-based connections use the minimum X and others use the maximum. Example: a box
			// X range of -0.12 to 0.3 gives 0.12 when weld-based and 0.3 otherwise, rounded to
			// three decimals.
			if (cbeam.IsConnectionWeldBased())
			{
				beamSegmentLenghtData.ConnectionLength = Math.Round(Math.Abs(bb.MinimumValue.X), 3);
			}
			else
			{
				beamSegmentLenghtData.ConnectionLength = Math.Round(Math.Abs(bb.MaximumValue.X), 3);
			}
			double num = beamSegmentLenghtData.ConnectionLength + beamSegmentLenghtData.Clearance;
			// A cut beam whose clearance matches ExtraLengthAllowance within 1e-10 takes the
			// allowance in place of the clearance.
			if (cbeam.IsBeamCutByLocalY_LowerFlange() && Tolerance.AreEqual(beamSegmentLenghtData.Clearance, ExtraLengthAllowance, 1e-10))
			{
				num = beamSegmentLenghtData.ConnectionLength + ExtraLengthAllowance;
			}
			// When no handler found geometry, the box-based length is replaced by the buckling
			// length.
			if (!flag)
			{
				num = CalculateBucklingLength(cbeam, context);
			}
			beamSegmentLenghtData.Shift = list;
			// The length is floored at 0.01, so a zero or negative value never reaches the segment
			// data.
			beamSegmentLenghtData.AdditionalLength = Math.Max(0.01, num);
			return beamSegmentLenghtData;
		}

		private static double CalculateMemberLength(MemberInSubstructure memberInSubstr, IContMemberModel memToUpdate)
		{
			double num;
			// For vertical members, every point of the supporting members is measured against the
			// plane through the origin normal to the member direction. The value GetAbsMax picks
			// (0 when there are no points) has 0.01 taken off its magnitude and is then doubled.
			// Example: -0.4 gives 2*(0.4-0.01)=0.78.
			if (memberInSubstr.IsVertical())
			{
				System.Windows.Media.Media3D.Point3D origin = memberInSubstr.Origin.ToMediaPoint3D();
				StraightLine straightLine = memberInSubstr.StraightLine;
				var plane = GeomOperation.GetPlane(origin, straightLine.Direction);
				Func<IPoint3D, double> selector = (IPoint3D p) => plane.DistanceTo(p);
				num = Extension.MinMaxBy(memToUpdate.Substructure.Model.GetSupportingMember1Ds().OfType<IMember1D>().SelectMany((IMember1D e) => e.StraightLinePoints())
					.Select(selector)
					.DefaultIfEmpty(0.0), (double d) => d)
					.GetAbsMax(1e-06);
				num = 2.0 * (Math.Abs(num) - 0.01);
			}
			else
			{
				// Other members take the smallest cross-section box Z size among the supporting
				// members, minus 0.01. With no supporting members the result stays positive
				// infinity.
				num = memToUpdate.Substructure.Model.GetSupportingMember1Ds().OfType<IMember1D>().Select((IMember1D sl) => sl.CrossSectionAABB.Size.Z)
					.DefaultIfEmpty(double.PositiveInfinity)
					.Min();
				num = Math.Abs(num) - 0.01;
			}
			return num;
		}

		private static double CalculateRigidSupportLength(IConnectionModel connection, RigidSupportMemberSizeData memberData, double connNominalLength)
		{
			// Picks the first connected beam other than the rigid support beam; if there is none,
			// connNominalLength is returned unchanged.
			KeyValuePair<int, IConnectedBeam> keyValuePair = connection.ConnectedBeam.FirstOrDefault((KeyValuePair<int, IConnectedBeam> p) => p.Value != memberData.RigidSupportMemberSize.BeamData);
			IConnectedBeam beam = keyValuePair.Value;
			if (beam != null)
			{
				ICreateSegmentParam segmentCreationParams = beam.GetSegmentCreationParams();
				ICircumscribedBox circumscribedBox = beam.GetCircumscribedBox();
				double num = Math.Max(Math.Abs(circumscribedBox.MinPoint.Y), Math.Abs(circumscribedBox.MaxPoint.Y));
				double num2 = Math.Abs(segmentCreationParams.Se1);
				// The length covers both sides: twice the larger |Y| of the box, plus |Se1|, plus
				// the clearance. Example: 2*(0.15+0.05+0.01)=0.42.
				connNominalLength = 2.0 * (num + num2 + memberData.RigidSupportMemberSize.Clearance);
			}
			return connNominalLength;
		}

		private RigidSupportMemberSizeData ComputeRigidSupportSize(IScriptExecutionContext context, IConnectionModel connection)
		{
			ParallelOptions parallelOptions = new ParallelOptions();
			// A new cache is set before the parallel pass over every fastener grid, and
			// Parallel.ForEach returns only after all grids are processed.
			this.SetPlateLengthCache(new PlateLengthCache());
			Parallel.ForEach(connection.FastenerGrids, parallelOptions, (KeyValuePair<int, IFastenerGrid> fastenerGridKeyVal) => ProcessFastenerGrid(fastenerGridKeyVal));
			RigidSupportMemberSizeData memberData = new RigidSupportMemberSizeData();
			// The rigid support is the first weld-based beam. The second beam is the first
			// different one; with no weld-based beam, that is the first non-null beam.
			KeyValuePair<int, IConnectedBeam> beamRefKeyVal = connection.ConnectedBeam.FirstOrDefault((KeyValuePair<int, IConnectedBeam> p) => p.Value.IsConnectionWeldBased());
			IConnectedBeam beam = beamRefKeyVal.Value;
			beamRefKeyVal = connection.ConnectedBeam.FirstOrDefault((KeyValuePair<int, IConnectedBeam> p) => p.Value != beam);
			IConnectedBeam beamRef2 = beamRefKeyVal.Value;
			// With no weld-based beam, empty size data is returned before any handler runs.
			if (beam == null)
			{
				return memberData;
			}
			memberData.RigidSupportMemberSize.BeamData = beam;
			memberData.RigidSupportMemberSize.MembersBeingSupported = beam.BeamRef.GetMembersBeingSupported();
			memberData.RigidSupportMemberSize.Clearance = DefaultClearance;
			List<Tuple<IPlate, double, double>> boltScrewFrameDatas = new List<Tuple<IPlate, double, double>>();
			List<IPoint3D> list = new List<IPoint3D>();
			memberData.HandleRigidSupport |= HandlePlatesForBolts(beam, memberData.BoundingBox, ref boltScrewFrameDatas, ref list);
			memberData.HandleRigidSupport |= CollectFastenerGridPoints(connection, beam, memberData.BoundingBox, list);
			memberData.HandleRigidSupport |= CollectPlateIntersectionPoints(connection, beam, memberData.BoundingBox, false, list);
			var beamAxis = GetBeamAxis(beam);
			foreach (Tuple<IPlate, double, double> boltScrewFrameData in boltScrewFrameDatas)
			{
				Extension.ForEach(boltScrewFrameData.Item1.Region.Outline.Segments, (ISegment3D segment) => AddSegment(memberData, beamAxis, segment));
			}
			if (beamRef2 != null)
			{
				// The other beam's section, height by web thickness and centred at zero, is moved
				// to the axis point expressed in that beam's local system; both corners widen the
				// box.
				IPoint3D origin = beamAxis.GetPointInLcs(beamRef2.Transform.Matrix);
				ICircumscribedBox circumscribedBox = beamRef2.GetCircumscribedBox();
				Conn3D.Point3D p2 = new Conn3D.Point3D((0.0 - circumscribedBox.Height) / 2.0, (0.0 - circumscribedBox.Tw) / 2.0, 0.0);
				Conn3D.Point3D p3 = new Conn3D.Point3D(circumscribedBox.Height / 2.0, circumscribedBox.Tw / 2.0, 0.0);
				IPoint3D p4 = p2.MoveAlongDirection(origin);
				IPoint3D p5 = p3.MoveAlongDirection(origin);
				memberData.BoundingBox.Add(p4);
				memberData.BoundingBox.Add(p5);
			}
			memberData.RigidSupportMemberSize.BoltScrewFrameData = boltScrewFrameDatas;
			memberData.RigidSupportMemberSize.Shift = list;
			HandleSec67(connection, memberData);
			HandleSec66(connection, memberData);
			return memberData;
		}
	}
}
