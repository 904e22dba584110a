/*
 * Finds two geometric references for connected beams: a diameter-weighted centre of the bolts on a
 * beam's plates, and a cut plane between two beams returned as a Matrix44.
 */
using CI;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public static partial class ConnectedBeamTools
	{
		public static Point3D CalculateCenterOfBolts(IConnectionModel model, IConnectedBeam beam)
		{
			List<int> plateIds = (from item in beam.SteelConnectedMembers.Plates
				select item.Id).ToList();
			// BinarySearch below only gives correct answers on a sorted list.
			plateIds.Sort();
			double sumX = 0.0;
			double sumY = 0.0;
			double sumZ = 0.0;
			double sumDiameter = 0.0;
			foreach (IFastenerGrid grid in model.First2DPart.FastenerGrids)
			{
				foreach (IConnectorGridPart part in grid.ConnectorGridParts)
				{
					// A grid counts when any of its parts sits on one of this beam's plates.
					if (plateIds.BinarySearch(part.MainPartId) < 0)
					{
						continue;
					}
					foreach (IConnector connector in grid.Connectors)
					{
						// Each connector centre is weighted by its diameter, e.g. x=0 with
						// diameter 20 and x=10 with diameter 10 give x = 100/30 ≈ 3.33.
						Point3D center = connector.Shape.Center();
						Point3D globalCenter = grid.Placement.Transform(center);
						double diameter = connector.ConnectorData.Category.Diameter();
						sumDiameter += diameter;
						sumX += globalCenter.X * diameter;
						sumY += globalCenter.Y * diameter;
						sumZ += globalCenter.Z * diameter;
					}
					// Stops after the first matching part so a grid's connectors are summed once.
					break;
				}
			}
			// With no matching connectors, returns the default point instead of dividing by zero.
			if (sumDiameter.IsZero(1E-09))
			{
				return default(Point3D);
			}
			return new Point3D(sumX / sumDiameter, sumY / sumDiameter, sumZ / sumDiameter);
		}

		public static Matrix44 GetMitrePlane(IConnectedBeam modifiedMember, IConnectedBeam cuttingBeam)
		{
			StraightLine cuttingStraightLine = cuttingBeam.CreateStraightLine();
			StraightLine modifiedStraightLine = modifiedMember.CreateStraightLine();
			// For parallel or opposite beams, the plane sits midway between the line points and
			// uses the cutting beam's Y and Z axes.
			if (System.Math.Abs(cuttingStraightLine.Direction.Dot(modifiedStraightLine.Direction)).IsEqual(1.0, 1E-06))
			{
				Point3D point = new Point3D(0.5 * (cuttingStraightLine.Point.X + modifiedStraightLine.Point.X), 0.5 * (cuttingStraightLine.Point.Y + modifiedStraightLine.Point.Y), 0.5 * (cuttingStraightLine.Point.Z + modifiedStraightLine.Point.Z));
				return new Matrix44((Vector3D)point, cuttingBeam.CoordinateSystem.AxisY, cuttingBeam.CoordinateSystem.AxisZ);
			}
			Vector3D normal = Vector3D.CrossProduct(cuttingStraightLine.Direction, modifiedStraightLine.Direction);
			Vector3D inPlane = Vector3D.CrossProduct(cuttingStraightLine.Direction, normal);
			Point3D intersection = new StraightLine(cuttingStraightLine.Point, inPlane).IntersectWithLocalCutPlane(ref modifiedStraightLine);
			double angle = Vector3D.AngleBetween(cuttingStraightLine.Direction, modifiedStraightLine.Direction);
			// Rotating the cutting direction by half the angle about the normal gives the
			// bisector, e.g. 45° for beams at 90°.
			Vector3D bisector = new RotateTransform3D(new AxisAngleRotation3D(normal, 0.5 * angle)).Transform(cuttingStraightLine.Direction);
			return new Matrix44((Vector3D)intersection, normal.Normalized(), bisector.Normalized());
		}
	}
}
