/*
 * Turns surface load impulses on walls into nodal loads of a solver load case. ApplySurfaceLoads
 * handles each impulse on its own. It finds the wall that holds the impulse's first related part
 * and takes that wall's mesh from MemberPartResults. A FreeLoadMapper then spreads a uniform load
 * over one large triangle that covers the wall. In-plane X and Y components become forces, and a Z
 * component becomes nodal moments. ApplySurfaceLoadsLegacy instead builds one mapper over the
 * meshes of all walls and meshes each impulse region with TriangleNet before mapping.
 */
using AnalysisModel;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TriangleNet.Meshing;
using TriangleNet.Topology;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
  public partial class StructuralAnalysisDispatchDRD
  {
    #region SURFACE LOADS

    /// <summary>
    /// Creates the load.
    /// </summary>
    private void ApplySurfaceLoads(SolverLoadCase loadCase, IEnumerable<LoadImpulse2D> slImpulses)
    {
      // Impulses of any other LoadImpulse2D type are ignored.
      foreach (var impulse in slImpulses.OfType<SurfaceLoadImpulse2D>())
      {
        // Only the impulse's first related part is used for matching, and an impulse with no
        // matching wall adds nothing.
        var wall2D = drModel.ConvertDRDModel().OfType<Wall2D>().FirstOrDefault(ci => ci.RelatedParts.Contains(impulse.RelatedParts.FirstOrDefault()));
        if (wall2D != null)
        {
          var points = new List<IPoint3D>();
          var surfaces = new List<IFemElement2D>();
          // The wall's world-space bounds are the base for the covering triangle built below.
          Rect bnds = wall2D.ComputeWallWorldBounds();

          MeshInput2D fem;
          // Walls without mesh results are skipped before a mapper exists, so nothing needs
          // disposing on this path.
          if (!MemberPartResults.TryGetValue(wall2D, out fem)) continue;

          points.AddRange(fem.StructuralPoints);
          surfaces.AddRange(fem.SurfaceElements);
          // An empty mesh skips only this impulse, so later impulses are still applied.
          if (points == null || points.Count == 0 || surfaces == null || surfaces.Count == 0) continue;

          // The mapper is given only this wall's structural points and surface elements.
          var freeLoad = new FreeLoadMapper(points, surfaces, 2);

          bool isNegative = impulse.HasMembraneNonConformity(nonConformities);

          // The triangle built from these steps reaches 2.4 times the wall width and height from a
          // start point just outside the bounds, so it covers the whole wall. Example: a 5 x 3 wall
          // starting at (0,0) gives a triangle (-0.5,-0.3), (11.5,-0.3), (-0.5,6.9).
          double stepX = bnds.Width * 1.2;
          double stepY = bnds.Height * 1.2;

          Point startOfPoints = new Point(bnds.X - bnds.Width * 0.1, bnds.Y - bnds.Height * 0.1);

          Point p1 = startOfPoints + new Vector(2 * stepX, 0);
          Point p2 = startOfPoints + new Vector(0, 2 * stepY);

          var P = new Point3D(startOfPoints.X, startOfPoints.Y, 0);
          var P1 = new Point3D(p1.X, p1.Y, 0);
          var P2 = new Point3D(p2.X, p2.Y, 0);

          LoadDirection dir = impulse.LoadDirection;

          if (impulse.LoadType == LoadType.SurfaceLoad)
          {
            LoadImpulse impulseObj = impulse.Load as LoadImpulse;
            // Index 0 carries the X component and index 1 the Y component, and the same index is
            // passed to ComputeForces as the direction. Example: X = 0 and Y = 2.5 runs only the
            // pass with index 1.
            foreach (int i in new int[] { 0, 1 })
            {
              double load = 0;
              if (i == 0)
              {
                load = impulseObj.X;
              }
              else
              {
                load = impulseObj.Y;
              }
              // Components within 1e-05 of zero are skipped, so no mapping is done for them.
              if (!load.IsZero(1e-05))
              {
                // The load is uniform, with the same value at all three triangle corners.
                foreach (var force in freeLoad.ComputeForces(new FreeLoadMapper.TriangleLoad(P, P1, P2, load, load, load), i, 1e-05))
                {
                  // Forces below the tolerance are dropped, and each kept force is tagged with the
                  // load case id before it is added.
                  if (force.IsNonZero(1e-05))
                  {
                    force.LoadCase = loadCase.Id;
                    loadCase.Forces.Add(force);
                  }
                }
              }
            }

          }

          // This is a separate check and not an else branch. Because LoadType holds one value, at
          // most one of the two blocks runs for an impulse.
          if (impulse.LoadType == LoadType.SurfaceLoadZ)
          {
            LoadImpulse impulseObj = impulse.Load as LoadImpulse;
            double zValue = impulseObj.Z;
            if (!zValue.IsZero(1e-05))
            {
              // Direction index 2 maps the Z component.
              foreach (var force in freeLoad.ComputeForces(new FreeLoadMapper.TriangleLoad(P, P1, P2, zValue, zValue, zValue), 2, 1e-05))
              {
                if (force.IsNonZero(1e-05))
                {
                  // Each mapped Z result is stored as a moment on the same node, copying its
                  // description, direction and magnitude, instead of being stored as a force.
                  var moment = new MomentInNode();
                  moment.NodeId = force.NodeId;
                  moment.LoadCase = loadCase.Id;
                  moment.Desc = force.Desc;
                  moment.Direction = force.Direction;
                  moment.Value = force.ForceValue;
                  loadCase.Moments.Add(moment);
                }
              }
            }
          }

          // The mapper is disposed per wall, so each impulse releases its mapper before the next
          // one is built.
          if (freeLoad != null)
          {
            freeLoad.Dispose();
          }
        }
      }

    }

    [Obsolete("Z duvodu chyby na freeload nutno pouzit predchazejici metodu. Tato se bude moci vratit ay po oprave.")]
    private void ApplySurfaceLoadsLegacy(SolverLoadCase loadCase, IEnumerable<LoadImpulse2D> slImpulses)
    {
      // The mapper stays null when there are no surface impulses. In that case the loop below does
      // nothing and disposal is skipped.
      FreeLoadMapper triangleFace = null;

      if (slImpulses.OfType<SurfaceLoadImpulse2D>().Any())
      {
        var points = new List<IPoint3D>();
        var surfaces = new List<IFemElement2D>();
        foreach (var wall2D in drModel.ConvertDRDModel().OfType<Wall2D>())
        {
          MeshInput2D fem;
          if (!MemberPartResults.TryGetValue(wall2D, out fem)) continue;

          // Except drops points that were already collected, so a point shared by several walls
          // appears once. Surface elements are appended unchanged.
          points.AddRange(fem.StructuralPoints.Except(points));
          surfaces.AddRange(fem.SurfaceElements);
        }
        // If no wall has mesh data, the method returns before any impulse is meshed.
        if (points == null || points.Count == 0 || surfaces == null || surfaces.Count == 0) return;
        triangleFace = new FreeLoadMapper(points, surfaces, 2);
      }

      var meshControll = new TriangleController();

      foreach (var variableImpulse2D in slImpulses.OfType<SurfaceLoadImpulse2D>())
      {
        // Je prutovina negativní?
        bool isNegative = false;
        isNegative = variableImpulse2D.HasMembraneNonConformity(nonConformities);

        LoadDirection dir = variableImpulse2D.LoadDirection;
        // Each impulse region is meshed separately, and the resulting triangles become the load
        // patches.
        IMesh mesh = meshControll.GenerateMesh(variableImpulse2D);
        // Vertex IDs key the lookup of 3D corner points at z = 0. ToDictionary throws if two
        // vertices share an ID.
        var dicTriangleNetPoints = mesh.Vertices.ToDictionary(ci => ci.ID, ci => ci.ConvertToPoin3D(0));
        // Zde chci barycentrickými souřadnicemi vypočítat síly

        if (variableImpulse2D.LoadType == LoadType.SurfaceLoad)
        {
          LoadImpulse impulse = variableImpulse2D.Load as LoadImpulse;
          for (int i = 0; i < 2; i++)
          {
            double load = 0;
            if (i == 0)
            {
              load = impulse.X;
            }
            else
            {
              load = impulse.Y;
            }
            if (!load.IsZero(1e-05))
            {
              // One uniform TriangleLoad is made per mesh triangle, and all of them are mapped in
              // a single ComputeForces call.
              IList<FreeLoadMapper.TriangleLoad> triangles = new List<FreeLoadMapper.TriangleLoad>();
              foreach (Triangle triangle in mesh.Triangles)
              {
                triangles.Add(new FreeLoadMapper.TriangleLoad(
                  dicTriangleNetPoints[triangle.GetVertexID(0)],
                  dicTriangleNetPoints[triangle.GetVertexID(1)],
                  dicTriangleNetPoints[triangle.GetVertexID(2)],
                  load,
                  load,
                  load));
              }

              foreach (var force in triangleFace.ComputeForces(triangles, i, 1e-05))
              {
                if (force.IsNonZero(1e-05))
                {
                  force.LoadCase = loadCase.Id;
                  loadCase.Forces.Add(force);
                }
              }
            }
          }
        }


        if (variableImpulse2D.LoadType == LoadType.SurfaceLoadZ)
        {
          // Z is read straight from Load, while the in-plane branch casts Load to LoadImpulse
          // first.
          double zValue = variableImpulse2D.Load.Z;
          if (!zValue.IsZero(1e-05))
          {
            IList<FreeLoadMapper.TriangleLoad> triangles = new List<FreeLoadMapper.TriangleLoad>();
            foreach (Triangle triangle in mesh.Triangles)
            {
              triangles.Add(new FreeLoadMapper.TriangleLoad(
                dicTriangleNetPoints[triangle.GetVertexID(0)],
                dicTriangleNetPoints[triangle.GetVertexID(1)],
                dicTriangleNetPoints[triangle.GetVertexID(2)],
                zValue,
                zValue,
                zValue));
            }

            // As in ApplySurfaceLoads, the Z results are turned into nodal moments.
            foreach (var force in triangleFace.ComputeForces(triangles, 2, 1e-05))
            {
              if (force.IsNonZero(1e-05))
              {
                var moment = new MomentInNode();
                moment.NodeId = force.NodeId;
                moment.LoadCase = loadCase.Id;
                moment.Desc = force.Desc;
                moment.Direction = force.Direction;
                moment.Value = force.ForceValue;
                loadCase.Moments.Add(moment);
              }
            }
          }
        }
      }

      // One shared mapper serves every impulse, so it is disposed only once, after the loop.
      if (triangleFace != null)
      {
        triangleFace.Dispose();
      }
    }

    #endregion
  }
}
