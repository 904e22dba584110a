/*
 * Static helpers that turn four corner points into a two-triangle surface mesh and copy points
 * into WPF Media3D points.
 */
namespace SyneLin.DRDesign.Commands;

using System;
using System.Windows;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.ServicesCommon;
using Point3D = System.Windows.Media.Media3D.Point3D;

public sealed partial class CreatePointSupportDistributedCommand : DRDesignCommandBase {
    /// <summary>
    /// Points go in at indices 0–3 as p1–p4, and the quad is split along the p1–p3 diagonal into
    /// triangles (0,1,2) and (0,2,3).
    /// </summary>
    private static ISurfaceMesh CreateQuadSurfaceMesh(IPoint3D p1, IPoint3D p2, IPoint3D p3, IPoint3D p4) {
        SurfaceMesh mesh = new();
        mesh.Points.Add(p1);
        mesh.Points.Add(p2);
        mesh.Points.Add(p3);
        mesh.Points.Add(p4);
        IndexTriangle first = new();
        first.T1 = 0;
        first.T2 = 1;
        first.T3 = 2;
        IndexTriangle firstTriangle = first;
        IndexTriangle second = new();
        second.T1 = 0;
        second.T2 = 2;
        second.T3 = 3;
        IndexTriangle secondTriangle = second;
        mesh.IndexTriangles.Add(firstTriangle);
        mesh.IndexTriangles.Add(secondTriangle);
        return mesh;
    }

    /// <summary>
    /// Copies X, Y and Z into a new WPF point.
    /// </summary>
    private static Point3D ToMediaPoint3D(IPoint3D p) {
        return new Point3D(p.X, p.Y, p.Z);
    }

    private static Type GetEmptyType(bool containerOption) {
        return null;
    }
}
