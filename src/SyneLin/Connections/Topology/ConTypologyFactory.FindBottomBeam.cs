/*
 * Selects the bottom beam of a connection relative to a base beam. Each candidate's direction is
 * projected onto the plane normal to the base beam's local Z axis. It is then classified by which
 * of the base beam's local +X, -X, +Y or -Y axes it makes an angle of QuarterPi with, within
 * 1e-10. The beam whose class sorts lowest is returned, with ties broken by the smaller angle.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using Plane3D = CI.Geometry3D.Plane3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using StraightLine = CI.Geometry3D.StraightLine;
using Vector3D = CI.Geometry3D.Vector3D;

namespace SyneLin.Connections.Topology
{
  public partial class ConTypologyFactory : IConTypologyFactory
  {
    /// <summary>
    /// beamsCol must be non-empty, because with no candidates First throws
    /// InvalidOperationException; baseBeam supplies only the reference frame.
    /// </summary>
    private ClassifiedBeam FindBottomBeam(
      List<ClassifiedBeam> beamsCol,
      ClassifiedBeam baseBeam)
    {
      IMatrix44 transf = baseBeam.GetLocalCoordinateSystem().GetTransformationMatrix();
      // The plane passes through the origin, so a direction vector treated as a point projects
      // straight onto its in-plane component.
      Plane3D plane3D = new Plane3D()
      {
        PointOnPlane = new Point3D(0.0, 0.0, 0.0),
        NormalVector = VectorExtensions.ToUnitVector(transf.AxisZ)
      };
      List<(AngleCase Typology, double angle, ClassifiedBeam Beam)> classifiedBeams = new List<(AngleCase, double, ClassifiedBeam)>();
      for (int i = 0; i < beamsCol.Count<ClassifiedBeam>(); ++i)
      {
        ClassifiedBeam classifiedBeam = beamsCol[i];
        StraightLine line3D = classifiedBeam.GetLine3D();
        Point3D anyPtOnLine = PointExtensions.ToPoint3D(VectorExtensions.ToVector3D(line3D.Direction));
        StraightLine line = new StraightLine()
        {
          Point = anyPtOnLine,
          Direction = plane3D.NormalVector
        };
        // Intersecting a line along the normal through that point is an orthogonal projection onto
        // the plane; subtracting the origin turns it back into a vector.
        Vector3D dirInPlane = VectorExtensions.ToVector3D(plane3D.GetIntersection(ref line) - plane3D.PointOnPlane);
        Vector3D unitDir = dirInPlane.GetUnitVector();
        double angle;
        // Tests run in the order +X, -X, +Y, -Y and the first match wins; angle keeps the value
        // from the matching test.
        if (RealExtensions.EqualsTo(angle = Math.Acos(unitDir | transf.AxisX), QuarterPi, 1E-10))
          classifiedBeams.Add((AngleCase.T1, angle, classifiedBeam));
        else if (RealExtensions.EqualsTo(angle = Math.Acos(unitDir | (transf.AxisX * -1.0)), QuarterPi, 1E-10))
          classifiedBeams.Add((AngleCase.T12, angle, classifiedBeam));
        else if (RealExtensions.EqualsTo(angle = Math.Acos(unitDir | transf.AxisY), QuarterPi, 1E-10))
          classifiedBeams.Add((AngleCase.T2, angle, classifiedBeam));
        else if (RealExtensions.EqualsTo(angle = Math.Acos(unitDir | (transf.AxisY * -1.0)), QuarterPi, 1E-10))
          classifiedBeams.Add((AngleCase.T22, angle, classifiedBeam));
        else
        {
          // Beams that match no axis are kept with a NaN angle rather than dropped, so they still
          // compete in the selection below.
          logger.LogWarning(MessageResources.GetString(12943), null);
          classifiedBeams.Add((AngleCase.ErrorTypology, double.NaN, classifiedBeam));
        }
      }
      IOrderedEnumerable<(AngleCase Typology, double angle, ClassifiedBeam Beam)> source1 = classifiedBeams.OrderBy(x => x.Typology);
      (AngleCase Typology, double angle, ClassifiedBeam Beam) valueType = source1.First();
      // Ties within the winning class are broken by angle. In the error class every angle is NaN
      // and compares equal, so the stable OrderBy keeps the first such input beam.
      IEnumerable<(AngleCase Typology, double angle, ClassifiedBeam Beam)> source2 = source1.Where(x => x.Typology == valueType.Typology);
      if (source2.Count() > 1)
      {
        IOrderedEnumerable<(AngleCase Typology, double angle, ClassifiedBeam Beam)> source3 = source2.OrderBy(x => x.angle);
        valueType = source3.First();
      }
      return valueType.Beam;
    }
  }
}
