/*
 * Decides whether a reinforcement passes through a beam and, if so, converts it for the open
 * model. The beam solid is turned into a triangle list by BeamToTriangleMeshes. The centre line of
 * each rebar geometry is tested against that list by ClassifyRebarAgainstMeshes. On the first hit,
 * the whole single rebar or group is imported, given material and cross sections, and paired with
 * the beam and the contact code. Reinforcement that belongs to the beam itself is skipped through
 * HasRebarOnBeam, and the list helpers drain Tekla enumerators into lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using CI.Geometry3D;
using System;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
		/// <summary>
		///     Collects the rebars of the reinforcement that pass through the beam,
		///     each paired with the beam and the kind of contact with its solid.
		/// </summary>
		internal List<Tuple<Beam,RebarGeneral,byte>> CollectRebarBeamAssignments(
			SyneLin.OpenModel.OpenModel openModel, Reinforcement reinforcement, Beam intersectingObject)
		{
			// A null result means a missing input or a reinforcement owned by the beam. An empty
			// list means the reinforcement was checked and no geometry met the beam, or it was
			// neither a single rebar nor a group.
			if (intersectingObject == null)
				return null;
			if (reinforcement == null)
				return null;

			var resultVertexes = new List<Tuple<Beam, RebarGeneral,byte>>();

			// Bars listed among the beam's own reinforcements are not reported as passing through
			// it.
			if (HasRebarOnBeam(reinforcement, intersectingObject))
				return null;

			// The beam is triangulated once, and the result is reused for every geometry tested
			// below.
			List<IVertexesTriangleMesh> solidToPlanarFaces = BeamToTriangleMeshes(intersectingObject);

			List<RebarGeneral> beamRebars = null;
			// Keeps the code of the geometry that triggered the import, and every returned tuple
			// carries that code.
			byte faceIdentification = 0;
			int reinforcementId = reinforcement.Identifier.ID;
			
			var singleRebarType = reinforcement as SingleRebar;
			if (singleRebarType != null)
			{
			    ArrayList retbar = reinforcement.GetRebarGeometries(true);
			    for (int i = 0; i < retbar.Count; i++)
			    {
					var rebarGeometry = retbar[i] as RebarGeometry;
					// Only the first geometry with a nonzero code matters. The whole rebar is then
					// imported once and the loop stops.
					faceIdentification = ClassifyRebarAgainstMeshes(solidToPlanarFaces, rebarGeometry);
					if (faceIdentification != 0)
					{
						beamRebars = ImportSingleRebar(singleRebarType);
						break;
					}
			    }
			}
			else
			{
				var multiRebarType = reinforcement as RebarGroup;
				if (multiRebarType != null)
				{
				    ArrayList rgs = reinforcement.GetRebarGeometries(true);
				    for (int i = 0; i < rgs.Count; i++)
				    {
						var rebarGeometry = rgs[i] as RebarGeometry;
						faceIdentification = ClassifyRebarAgainstMeshes(solidToPlanarFaces, rebarGeometry);
						if (faceIdentification != 0)
						{
							beamRebars = ImportRebarGroup(multiRebarType);
							// Every imported bar takes the group's identifier, so the bars of one
							// group share one Id.
							for (int j = 0; j < beamRebars.Count; j++)
								beamRebars[j].Id = multiRebarType.Identifier.ID;
						    break;
						}
				    }
				}
			}
			if (beamRebars != null)
			{
				SyneLin.OpenModel.Material.Material material = null;
				// If neither the material item nor the grade converts, this method sets no
				// material on the bars.
				MaterialItem materialItem = MaterialHelper.GetMatrialItem(reinforcement);
				if (materialItem != null)
				{
					material = GetOrConvertMaterial( openModel, materialItem);
				}
				if (material == null)
				{
					// Fall back to the material given by the grade
					material = GetOrConvertMaterial(openModel, reinforcement.Grade);
				}
				
				for (int i = 0; i < beamRebars.Count; i++)
				{
					if (material != null) beamRebars[i].Material = new SyneLin.OpenModel.ReferenceElement(material);
					// Each bar passes the reinforcement id and its own position in the list.
					beamRebars[i].CrossSection = ConvertCrossSection(reinforcementId, i);
				}

				for (int i = 0; i < beamRebars.Count; i++)
				{
					resultVertexes.Add(new Tuple<Beam, RebarGeneral, byte>(intersectingObject, beamRebars[i], faceIdentification));
				}
			}
			
			return resultVertexes;
		}

		internal bool HasRebarOnBeam(Reinforcement reinforcement, Beam intersectingObject)
		{
			if (intersectingObject == null)
				return false;
			if (reinforcement == null)
				return false;

			// Compares each reinforcement the beam reports with Equals. The first match ends the
			// search with true.
			ModelObjectEnumerator enumerator = intersectingObject.GetReinforcements();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current is Reinforcement)
					// inner reinforcement
					if ((enumerator.Current as Reinforcement).Equals(reinforcement))
					{
						return true;
					}
			}

			return false;
		}
		/// <summary>
		/// Classifies how the rebar centre line meets the meshes: 2 inside the solid, 3 on its faces, 0 none.
		/// </summary>
		internal byte ClassifyRebarAgainstMeshes(List<IVertexesTriangleMesh> solidToPlanarFaces, RebarGeometry rebarGeometry)
		{
			if (solidToPlanarFaces == null)
				return 0;
			if (rebarGeometry == null)
				return 0;
			IList<IPoint3D> rebarLine = GetCentreLineFromRebarGeometry (rebarGeometry);

			// The solid test runs first, so a line that is both inside the solid and on a face
			// yields 2.
			if (MeshHelper.IsIntersectingSolid(solidToPlanarFaces, rebarLine))
				return 2;
			if (MeshHelper.IsIntersectingSolidFaces(solidToPlanarFaces, rebarLine))
				return 3;
			return 0;
		}
		/// <summary>
		/// Function to return all faces from beam as triangles
		/// </summary>
		internal List<IVertexesTriangleMesh> BeamToTriangleMeshes(Beam beam)
		{
		
			List <IVertexesTriangleMesh>solidToPlanarFaces = new List<IVertexesTriangleMesh>();
			if (beam == null)
				return solidToPlanarFaces;
			// Find all faces to solid
			var faceEnumerator = beam.GetSolid().GetFaceEnumerator();
			while (faceEnumerator.MoveNext())
			{
				// Only the first loop of each face is used, and any further loops are ignored.
				Tekla.Structures.Solid.Loop loop = System.Linq.Enumerable.FirstOrDefault(faceEnumerator.Current.GetLoopEnumerator().ToList());
				VertexEnumerator vertices =loop?.GetVertexEnumerator();
				List<Point> pointsf = vertices.ToList();
				if (pointsf != null)
				{
					IVertexesTriangleMesh vertexes = null;

					Point point0, point1, point2;
					// Vertices are taken in reverse order, so each triangle winds opposite to the
					// loop.
					if (pointsf.Count == 3)
					{
						// Triangle face
						point0 = pointsf[2];
						point1 = pointsf[1];
						point2 = pointsf[0];
						
						vertexes = new VertexesTriangleMesh(new Vertex(point0.X, point0.Y, point0.Z),
							new Vertex(point1.X, point1.Y, point1.Z), new Vertex(point2.X, point2.Y, point2.Z));
						solidToPlanarFaces.Add(vertexes);
					}
					else if(pointsf.Count==4)
					{
						// Quad face, split into two triangles
						point0 = pointsf[2];
						point1 = pointsf[1];
						point2 = pointsf[0];
						
						vertexes = new VertexesTriangleMesh(new Vertex(point0.X, point0.Y, point0.Z),
							new Vertex(point1.X, point1.Y, point1.Z), new Vertex(point2.X, point2.Y, point2.Z));
						solidToPlanarFaces.Add(vertexes);
						
						// For a loop A,B,C,D the triangles are C,B,A and D,C,A, which splits the
						// quad along the diagonal A–C with the same reversed winding. Faces with
						// any other vertex count add nothing.
						point0 = pointsf[3];
						point1 = pointsf[2];
						point2 = pointsf[0];
						
						vertexes = new VertexesTriangleMesh(new Vertex(point0.X, point0.Y, point0.Z),
							new Vertex(point1.X, point1.Y, point1.Z), new Vertex(point2.X, point2.Y, point2.Z));
						solidToPlanarFaces.Add(vertexes);
					}
					
				}
			}

			return solidToPlanarFaces;
		}

		/// <summary>
		/// Returns true when the vectors from p to q and from p to r are parallel, meaning r lies
		/// on the line through p and q.
		/// </summary>
		internal static bool AreCollinear(Point p, Point q, Point r)
		{
			var pq = new Vector(q.X - p.X, q.Y - p.Y, q.Z - p.Z);
			var pr = new Vector(r.X - p.X, r.Y - p.Y, r.Z - p.Z);
			return Parallel.VectorToVector(pq, pr);
		}

		/// <summary>
		/// Collects faces from the enumerator's current position to its end, so the enumerator is
		/// used up afterwards.
		/// </summary>
		public static List<Face> FaceToList(FaceEnumerator faceEnumerator)
		{
			var faces = new List<Face>();
			while (faceEnumerator.MoveNext())
			{
				var face = faceEnumerator.Current;
				faces.Add(face);
			}
			return faces;
		}
		/// <summary>
		/// Same draining pattern as FaceToList, applied to the loops of a face.
		/// </summary>
		public static List<Loop> LoopToList(LoopEnumerator loopEnumerator)
		{
			var loops = new List<Loop>();
			while (loopEnumerator.MoveNext())
			{
				var loop = loopEnumerator.Current;
				loops.Add(loop);
			}
			return loops;
		}

		/// <summary>
		/// Same draining pattern, applied to the vertices of a loop, in the order they are
		/// enumerated.
		/// </summary>
		public static List<Point> PointToList(VertexEnumerator vertexEnumerator)
		{
			var points = new List<Point>();
			while (vertexEnumerator.MoveNext())
			{
				var point = vertexEnumerator.Current;
				points.Add(point);
			}
			return points;
		}
	}
}
