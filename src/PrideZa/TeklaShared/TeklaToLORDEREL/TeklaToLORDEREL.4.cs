/*
 * Maps a Tekla reinforcement onto a beam for the OpenModel export. GetRebarBeamMapping
 * triangulates the beam's solid with GetBeamTriangles and tests the start and end points of each
 * rebar geometry against that mesh through ClassifyRebarGeometry. On the first hit it imports the
 * bars, attaches a material and assigns ids. Each result tuple holds the beam, one imported bar
 * and the side code from the classification. The static helpers copy Tekla solid enumerators into
 * lists.
 */
namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
  #region usings

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;

  using SyneLin.OpenModel;
  using SyneLin.OpenModel.Model;

  using PrideZa.TeklaShared.TeklaToLORDEREL.ModelEvents;
  using PrideZa.TeklaShared.Translators;

  using global::Tekla.Structures.Catalogs;
  using global::Tekla.Structures.Model;
  using global::Tekla.Structures.Solid;

  using CI.Geometry3D;

  using Point = global::Tekla.Structures.Geometry3d.Point;
  using Vector = global::Tekla.Structures.Geometry3d.Vector;
  #endregion

  public partial class TeklaToLORDEREL
  {
    /// <summary>
    /// Returns null when either argument is null or when the reinforcement is among the beam's
    /// children. Otherwise it returns a list, which is empty when no geometry of the reinforcement
    /// matches the beam mesh. The first matching geometry sets the side code for all bars, and the
    /// import covers the whole reinforcement, not just that geometry.
    /// </summary>
    internal List<Tuple<global::Tekla.Structures.Model.Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>> GetRebarBeamMapping(OpenModel m, global::Tekla.Structures.Model.Reinforcement reinforcement, global::Tekla.Structures.Model.Beam beam)
    {
      if (beam == null)
        return null;

      if (reinforcement == null)
        return null;

      List<Tuple<global::Tekla.Structures.Model.Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>> rebarList = new List<Tuple<global::Tekla.Structures.Model.Beam, SyneLin.OpenModel.Model.RebarGeneral, byte>>();

      if (IsReinforcementInBeam(reinforcement, beam))
      {
        return null;
      }

      // Collect triangles for beam
      List<IVertexesTriangleMesh> trianglesList = GetBeamTriangles(beam);

      List<RebarGeneral> rebarCreated = null;
      byte sideOfBeam = 0;

      // The reinforcement's ID is combined with each bar's position j through GetRebarId, so bars
      // of one reinforcement differ only by j.
      int index = reinforcement.Identifier.ID;

      SingleRebar singleRebar = reinforcement as SingleRebar;
      if (singleRebar != null)
      {
        // The loop stops at the first geometry with a nonzero code. If there are no geometries or
        // none matches, rebarCreated stays null and the caller gets an empty list.
        ArrayList points = reinforcement.GetRebarGeometries(true);
        for (int i = 0; i < points.Count; i++)
        {
          RebarGeometry rebarGeometry = points[i] as RebarGeometry;
          sideOfBeam = ClassifyRebarGeometry(trianglesList, rebarGeometry);
          if (sideOfBeam != 0)
          {
            rebarCreated = ImportSingleRebar(singleRebar);
            break;
          }
        }
      }
      else
      {
        RebarGroup rebarGroup = reinforcement as RebarGroup;
        if (rebarGroup != null)
        {
          ArrayList points = reinforcement.GetRebarGeometries(true);

          for (int i = 0; i < points.Count; i++)
          {
            RebarGeometry rebarGeometry = points[i] as RebarGeometry;
            sideOfBeam = ClassifyRebarGeometry(trianglesList, rebarGeometry);

            if (sideOfBeam != 0)
            {
              rebarCreated = ImportRebarGroup(rebarGroup);
              int j = 0;
              // Every bar of the imported group is tagged with the group's model ID, so it can be
              // traced back to that RebarGroup.
              while (j < rebarCreated.Count)
              {
                rebarCreated[j].GroupId = rebarGroup.Identifier.ID;
                j++;
              }

              break;
            }
          }
        }
      }

      if (rebarCreated != null)
      {
        SyneLin.OpenModel.Material.Material materiaRebare = null;
        // Material lookup has two steps: first the item resolved by TypeMapping, then the
        // reinforcement's own Material. If both fail, the bars keep whatever Material the import
        // gave them.
        MaterialItem matItem = TypeMapping.GetMaterial(reinforcement);
        if (matItem != null)
        {
          materiaRebare = ModelEvents.ModelNodes.GetMaterial(this, m, matItem);
        }

        if (materiaRebare == null)
        {
          // Material of the bar not found, it is probably the same as the one of the reinforcement, let's try it
          materiaRebare = ModelNodes.GetMaterial(this, m, reinforcement.Material);
        }

        for (int j = 0; j < rebarCreated.Count; j++)
        {
          // Add material to rebar
          if (materiaRebare != null)
          {
            rebarCreated[j].Material = new ReferenceElement(materiaRebare);
          }

          rebarCreated[j].Id = GetRebarId(index, j);
        }

        // All tuples share the same beam and side code; only the bar differs.
        for (int k = 0; k < rebarCreated.Count; k++)
        {
          rebarList.Add(new Tuple<global::Tekla.Structures.Model.Beam, RebarGeneral, byte>(beam, rebarCreated[k], sideOfBeam));
        }
      }

      return rebarList;
    }

    /// <summary>
    /// Walks the beam's children from GetChildren and compares each Reinforcement with Equals.
    /// Returns false on null input or when nothing matches.
    /// </summary>
    internal bool IsReinforcementInBeam(global::Tekla.Structures.Model.Reinforcement reinforcement, global::Tekla.Structures.Model.Beam beam)
    {
      if (beam == null)
        return false;

      if (reinforcement == null) 
        return false;

      ModelObjectEnumerator children = beam.GetChildren();
      while (children.MoveNext())
      {
        if (children.Current is global::Tekla.Structures.Model.Reinforcement)
        {
          if ((children.Current as global::Tekla.Structures.Model.Reinforcement).Equals(reinforcement))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Returns 0 for null input or when neither mesh test accepts the rebar's start and end points.
    /// Returns 2 when IsPointInsideTrianglesMeshArray accepts them, and 3 when only the
    /// positive-approach test does. The first test runs first, so a rebar passing both tests gets
    /// 2.
    /// </summary>
    internal byte ClassifyRebarGeometry(List<IVertexesTriangleMesh> trianglesList, RebarGeometry rebarGeometry)
    {
      if (trianglesList == null)
        return 0;

      if (rebarGeometry == null)
        return 0;

      IList<IPoint3D> getRebarStarAndEndPoint = GetRebarStarAndEndPoint(rebarGeometry);
      if (Utils.GeometryOperations.IsPointInsideTrianglesMeshArray(trianglesList, getRebarStarAndEndPoint))
      {
        return 2;
      }
      else if (Utils.GeometryOperations.IsPointInsideTrianglesMeshArray_Positive_Approach(trianglesList, getRebarStarAndEndPoint))
      {
        return 3;
      }

      return 0;
    }

    internal List<IVertexesTriangleMesh> GetBeamTriangles(global::Tekla.Structures.Model.Beam beam)
    {
      List<IVertexesTriangleMesh> list = new List<IVertexesTriangleMesh>();

      if (beam == null)
        return list;

      // Only the first loop of each face is triangulated.
      FaceEnumerator faceEnumerator = beam.GetSolid().GetFaceEnumerator();

      while (faceEnumerator.MoveNext())
      {
        var loop = LoopToList(faceEnumerator.Current.GetLoopEnumerator()).FirstOrDefault();
        List<Point> points = PointToList(loop?.GetVertexEnumerator());

        if (points != null)
        {
          IVertexesTriangleMesh trianglesListToAdd = null;
          // Vertices are taken in reverse loop order. Faces with a vertex count other than three
          // or four add no triangles.
          if (points.Count == 3)
          {
            Point p1 = points[2];
            Point p2 = points[1];
            Point p3 = points[0];
            trianglesListToAdd = PrideZa.TeklaShared.TeklaToLORDEREL.Utils.GeometryOperations.CreateApproximateTriangleFormPoints(new CI.Geometry3D.Point3D(p1.X, p1.Y, p1.Z), new CI.Geometry3D.Point3D(p2.X, p2.Y, p2.Z), new CI.Geometry3D.Point3D(p3.X, p3.Y, p3.Z));
            list.Add(trianglesListToAdd);
          }
          else if (points.Count == 4)
          {
            Point p1 = points[2];
            Point p2 = points[1];
            Point p3 = points[0];
            trianglesListToAdd = PrideZa.TeklaShared.TeklaToLORDEREL.Utils.GeometryOperations.CreateApproximateTriangleFormPoints(new CI.Geometry3D.Point3D(p1.X, p1.Y, p1.Z), new CI.Geometry3D.Point3D(p2.X, p2.Y, p2.Z), new CI.Geometry3D.Point3D(p3.X, p3.Y, p3.Z));
            list.Add(trianglesListToAdd);

            // A quad v0..v3 is split along the v0–v2 diagonal into (v2,v1,v0) and this second
            // triangle (v3,v2,v0), both with the reversed winding.
            p1 = points[3];
            p2 = points[2];
            p3 = points[0];
            trianglesListToAdd = PrideZa.TeklaShared.TeklaToLORDEREL.Utils.GeometryOperations.CreateApproximateTriangleFormPoints(new CI.Geometry3D.Point3D(p1.X, p1.Y, p1.Z), new CI.Geometry3D.Point3D(p2.X, p2.Y, p2.Z), new CI.Geometry3D.Point3D(p3.X, p3.Y, p3.Z));
            list.Add(trianglesListToAdd);
          }
        }
      }

      return list;
    }

    /// <summary>
    /// Builds vectors from CenterPoint to each of the other two points and returns Tekla's
    /// Parallel.VectorToVector result for them.
    /// </summary>
    internal static bool IsSameDirection(Point CenterPoint, Point DotProduct1, Point DotProduct2)
    {
      var Vector1 = new Vector(DotProduct1.X - CenterPoint.X, DotProduct1.Y - CenterPoint.Y, DotProduct1.Z - CenterPoint.Z);
      var Vector2 = new Vector(DotProduct2.X - CenterPoint.X, DotProduct2.Y - CenterPoint.Y, DotProduct2.Z - CenterPoint.Z);

      return global::Tekla.Structures.Geometry3d.Parallel.VectorToVector(Vector1, Vector2);
    }

    /// <summary>
    /// Reads the enumerator to the end from its current position, so afterwards it is exhausted.
    /// </summary>
    public static List<Face> FaceToList(FaceEnumerator faceEnumerator)
    {
      var faceList = new List<Face>();

      while (faceEnumerator.MoveNext())
      {
        Face cntrPrp = faceEnumerator.Current;
        faceList.Add(cntrPrp);
      }

      return faceList;
    }

    /// <summary>
    /// Same draining pattern as FaceToList, for loops.
    /// </summary>
    public static List<Loop> LoopToList(LoopEnumerator loopEnumerator)
    {
      var faceList = new List<Loop>();

      while (loopEnumerator.MoveNext())
      {
        Loop cntrPrp = loopEnumerator.Current;
        faceList.Add(cntrPrp);
      }

      return faceList;
    }

    /// <summary>
    /// Same draining pattern, for the vertices of a loop, kept in loop order.
    /// </summary>
    public static List<Point> PointToList(VertexEnumerator vertexEnumerator)
    {
      var pointList = new List<Point>();

      while (vertexEnumerator.MoveNext())
      {
        Point cntrPrp = vertexEnumerator.Current;
        pointList.Add(cntrPrp);
      }

      return pointList;
    }
  }
}
