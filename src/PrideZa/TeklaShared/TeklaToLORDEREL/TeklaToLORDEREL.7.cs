/*
 * Converts Tekla beam geometry into connection data for an OpenModel. AddBeamsToConnection
 * attaches members whose centre-line end meets the connection point, and AddBeamCutPlanes turns a
 * segment's cut planes into cuts on BeamData. Both cut paths end in AddCutFromPlane, which appends
 * a CutData to the beam.
 */
using System;
using System.Collections;
using System.Linq;
using App.Singletons;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.LinkTools;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Media3D = System.Windows.Media.Media3D;
using Plane3D = CI.Geometry3D.Plane3D;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		public void AddBeamsToConnection(OpenModel openModel, ConnectionPoint connection, ConnectionDescriptor conDescriptor)
		{
			foreach (SegmentData segment in conDescriptor.Segments)
			{
				Beam beam = segment.Beam;
				// The Tekla beam ID is mapped through ConversionMemberIdTable to find the matching
				// 1D member in the model.
				var memberId = ConversionMemberIdTable.GetModelId(beam.Identifier.ID.ToString());
				var member1D = openModel.Members1D.FirstOrDefault(m => m.Id == memberId);
				// Only the first and last centre-line points are used, so either end of the beam
				// can meet the connection.
				ArrayList extPoints = beam.GetCenterLine(false);
				var beamPointA = Point3Dnull(extPoints[0] as Point, openModel, 0);
				var beamPointB = Point3Dnull(extPoints[extPoints.Count - 1] as Point, openModel, 0);

				// is the connection side - consider both
				bool connectionSide = false;

				// Points are compared by Id, not by coordinates, so a match depends on Point3Dnull
				// returning the model point already registered for the connection.
				if (connection != null && beamPointA != null && connection.Point.Id == beamPointA.Id)
				{
					connectionSide = true;
				}
				else if (connection != null && beamPointB != null && connection.Point.Id == beamPointB.Id)
				{
					connectionSide = true;
				}

				if (connectionSide && connection != null)
				{
					ConnectedMember cm = new ConnectedMember();
					cm.Id = member1D.Id;
					cm.MemberId = new ReferenceElement(member1D);
					cm.IsContinuous = segment.IsContinuous;
					connection.ConnectedMembers.Add(cm);
				}
			}
		}

		private void AddBeamCutPlanes(BeamData beamData, SegmentData segment, ConnectionDescriptor conncectionDescriptor)
		{
			int badCuts = 0;

			foreach (GeometricPlane contourPlane in segment.CutPlanes)
			{
				// The counter rises once per plane, so a value of zero after the loop means the
				// segment had no cut planes.
				badCuts++;
				// The normal is normalized here, while the origin is scaled by 0.001 just below.
				var contourVector = new Media3D.Vector3D(((Point)contourPlane.Normal).X, ((Point)contourPlane.Normal).Y, ((Point)contourPlane.Normal).Z);
				contourVector.Normalize();

				Media3D.Point3D pnt = new Media3D.Point3D();
				pnt.X = contourPlane.Origin.X * 0.001;
				pnt.Y = contourPlane.Origin.Y * 0.001;
				pnt.Z = contourPlane.Origin.Z * 0.001;

				var contourPoint3D = pnt; 
				Plane3D cutPlane = new Plane3D();
				cutPlane.PointOnPlane = contourPoint3D;
				cutPlane.NormalVector = contourVector;

				AddCutFromPlane(cutPlane, beamData);
			}

			// no cut planes
			if (badCuts == 0 && Math.Abs(segment.Offset) > 1e-09)
			{
				// cut plane at the offset end of the segment
				Media3D.Point3D connectionPoint = TeklaExtensions.GetPoint3D(conncectionDescriptor.Point);
				// The connection point is moved along the segment direction by Offset; the sum is
				// scaled by 0.001 below.
				Media3D.Point3D offsetPoint = Media3D.Vector3D.Add(Media3D.Vector3D.Multiply(segment.Offset, segment.Direction), connectionPoint);

				Media3D.Point3D pointA = new Media3D.Point3D();
				pointA.X = offsetPoint.X * 0.001;
				pointA.Y = offsetPoint.Y * 0.001;
				pointA.Z = offsetPoint.Z * 0.001;

				var finishingPoint = pointA;

				var contourVector = new Media3D.Vector3D();
				contourVector.X = segment.Direction.X;
				contourVector.Y = segment.Direction.Y;
				contourVector.Z = segment.Direction.Z;

				var normalizedVectorNormal = contourVector;
				// The plane normal follows the segment direction, so the cut is perpendicular to
				// the beam axis.
				normalizedVectorNormal.Normalize();
				var contourPoint3D = finishingPoint;

				Plane3D cutPlane = new Plane3D();
				cutPlane.PointOnPlane = contourPoint3D;
				cutPlane.NormalVector = normalizedVectorNormal;

				AddCutFromPlane(cutPlane, beamData);
			}
		}

		private void AddCutFromPlane(Plane3D cutPlane, BeamData beamData)
		{
			CutData cutData = new CutData();

			Media3D.Vector3D axisCutPlane = cutPlane.NormalVector;
			Media3D.Point3D pointCutPlane = cutPlane.PointOnPlane;
			// cd and barev666 refer to the same cutData object, so the point and direction both
			// end up on the cut that is added.
			CutData cd = cutData;

			Point3D point3D = new Point3D();
			point3D.X = pointCutPlane.X;
			point3D.Y = pointCutPlane.Y;
			point3D.Z = pointCutPlane.Z;

			cd.Point = point3D;

			CutData barev666 = cutData;
			Vector3D p3 = new Vector3D();

			p3.X = axisCutPlane.X;
			p3.Y = axisCutPlane.Y;
			p3.Z = axisCutPlane.Z;
			barev666.Direction = p3;

			// The Cuts list is created on first use, so later calls append to the same list.
			if (beamData.Cuts == null)
			{
				beamData.Cuts = new System.Collections.Generic.List<CutData>();
			}

			beamData.Cuts.Add(cutData);
		}
	}
}
