/*
 * Builds tetrahedral meshes around surface geometry using TetraMeshCM2, passing each surface's
 * triangles and points as a hole tagged with a part or support key, then adding a rectangular box
 * sized by three values with 45.0 and generating the mesh. Bearing plates clear the analysis model
 * first, then mesh each surface, add it to the model offset along the surface normal, and map its
 * cell nodes into the shared nodes collection. Line supports are handled in a fixed order: their
 * stored meshes are cleared, then each surface is meshed, converted to nodes and appended to the
 * support, and the nodes are deduplicated.
 */
using AnalysisModel;
using CI;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		/// <summary>
		/// Vertices are numbered 0, 1, 2… in the order of Geometry.Points, so each triangle's T1–T3
		/// refers to a position in that list. A null Geometry still reaches the mesher, but with an
		/// empty hole list.
		/// </summary>
		private TetraMeshData BuildTetraMesh(ISurfaceMesh Geometry, int VertexKey, double minSize, double midSize, double maxSize)
		{
			TetraMeshCM2 mesher = new TetraMeshCM2();
			List<Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>> holes = new List<Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>>();
			if (Geometry != null)
			{
				List<Tuple<int, int, int>> pt3d = new List<Tuple<int, int, int>>();
				foreach (IIndexTriangle current in Geometry.IndexTriangles)
				{
					pt3d.Add(new Tuple<int, int, int>(current.T1, current.T2, current.T3));
				}
				List<Tuple<int, double, double, double>> vertexes = new List<Tuple<int, double, double, double>>();
				int j = 0;
				foreach (IPoint3D current2 in Geometry.Points)
				{
					vertexes.Add(new Tuple<int, double, double, double>(j++, current2.X, current2.Y, current2.Z));
				}
				Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>> hole = new Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>(VertexKey, pt3d, vertexes);
				holes.Add(hole);
			}
			if (holes != null)
			{
				mesher.AddHoles(holes);
			}
			mesher.AddRectangularBox(minSize, midSize, maxSize, 45.0);
			TetraMeshData data = mesher.GenerateMesh();
			return data;
		}

		/// <summary>
		/// Works like BuildTetraMesh, but also passes every point in this.points as a fixed point
		/// and generates with GenerateMeshWithFixPoints. This means the resulting mesh depends on
		/// the shared points collection as well as the surface.
		/// </summary>
		private TetraMeshData BuildTetraMeshWithPoints(ISurfaceMesh Geometry, int VertexKey, double minSize, double midSize, double maxSize)
		{
			TetraMeshCM2 mesher = new TetraMeshCM2();
			List<Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>> holes = new List<Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>>();
			if (Geometry != null)
			{
				List<Tuple<int, int, int>> pt3d = new List<Tuple<int, int, int>>();
				foreach (IIndexTriangle current in Geometry.IndexTriangles)
				{
					pt3d.Add(new Tuple<int, int, int>(current.T1, current.T2, current.T3));
				}
				List<Tuple<int, double, double, double>> vertexes = new List<Tuple<int, double, double, double>>();
				int j = 0;
				foreach (IPoint3D current2 in Geometry.Points)
				{
					vertexes.Add(new Tuple<int, double, double, double>(j++, current2.X, current2.Y, current2.Z));
				}
				Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>> hole = new Tuple<int, IList<Tuple<int, int, int>>, IList<Tuple<int, double, double, double>>>(VertexKey, pt3d, vertexes);
				holes.Add(hole);
			}
			if (holes != null)
			{
				mesher.AddHoles(holes);
			}
			List<Tuple<double, double, double>> fixPts = new List<Tuple<double, double, double>>();
			foreach (IPoint3D current3 in this.points)
			{
				fixPts.Add(new Tuple<double, double, double>(current3.X, current3.Y, current3.Z));
			}
			mesher.AddFixPoints(fixPts);
			mesher.AddRectangularBox(minSize, midSize, maxSize, 45.0);
			TetraMeshData data = mesher.GenerateMeshWithFixPoints();
			return data;
		}

		/// <summary>
		/// Each factor is divided by three and used as the minimum, middle and maximum size. For
		/// example, factors 0.6, 0.9 and 1.2 give sizes 0.2, 0.3 and 0.4. Parts that are not
		/// BearingPlate3D, or that have no Geometry, are skipped.
		/// </summary>
		private void MeshBearingPlates(double ABearingSizeFactorX, double ABearingSizeFactorY, double ABearingSizeFactorZ)
		{
			// The model is cleared before any plate mesh is added, so repeated calls start from an
			// empty analysis model.
			this.analysisModel.Clear();
			foreach (MemberPart Part in this.model.Member.Parts)
			{
				MemberPart part3d = Part;
				BearingPlate3D bearingPart = part3d as BearingPlate3D;
				if (bearingPart != null)
				{
					int VertexKey = part3d.Key;
					IList<ISurfaceMesh> Geometry = bearingPart.Geometry;
					if (Geometry != null)
					{
						foreach (ISurfaceMesh Surface in Geometry)
						{
							TetraMeshData Tetra = this.BuildTetraMeshWithPoints(Surface, VertexKey, ABearingSizeFactorX * (1.0 / 3.0), ABearingSizeFactorY * (1.0 / 3.0), ABearingSizeFactorZ * (1.0 / 3.0));
							Vector3D offset = this.ComputeSurfaceNormal(Surface);
							this.AddMeshToModel(Tetra, offset);
							this.MapCellNodes(Tetra, ref this.nodes);
						}
					}
				}
			}
		}

		/// <summary>
		/// The normal comes from the first triangle only: the vectors from p0 to p and to p2 are
		/// crossed and then normalized. A null surface, or one with no triangles, throws
		/// NotSupportedException.
		/// </summary>
		private Vector3D ComputeSurfaceNormal(ISurfaceMesh Surface)
		{
			if (Surface != null)
			{
				if (Surface.IndexTriangles.Any<IIndexTriangle>())
				{
					IIndexTriangle first = Surface.IndexTriangles.FirstOrDefault<IIndexTriangle>();
					IPoint3D p0 = Surface.Points[first.T1];
					IPoint3D p = Surface.Points[first.T2];
					IPoint3D p2 = Surface.Points[first.T3];
					Vector3D v1 = new Vector3D(p, p0);
					Vector3D v2 = new Vector3D(p2, p0);
					Vector3D normal = v1.CrossProduct(v2);
					return normal.Normalize();
				}
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// An empty Geometry returns null rather than an empty list. Each surface is meshed with
		/// the same sizes and the support key as the hole tag.
		/// </summary>
		private IList<Node> MeshSurfacesToNodes(double minSize, double midSize, double maxSize, int supportKey, IList<ISurfaceMesh> Geometry)
		{
			if (!Geometry.Any<ISurfaceMesh>())
			{
				return null;
			}
			IList<Node> _Nodes = new List<Node>();
			// The support's old meshes are removed before meshing, so the loop below does not pile
			// onto results from an earlier run.
			this.ClearLineSupportMeshes(supportKey);
			foreach (ISurfaceMesh Surface in Geometry)
			{
				TetraMeshData Mesh = this.BuildTetraMeshWithPoints(Surface, supportKey, minSize, midSize, maxSize);
				IList<Node> Nodes = this.CreateNodes(Mesh);
				this.ApplyLineSupport(supportKey, Mesh);
				_Nodes.AddRange(Nodes);
			}
			// Nodes shared between surfaces are collapsed using Node's equality through a hash
			// set.
			return _Nodes.ToHashSet<Node>().ToList<Node>();
		}

		/// <summary>
		/// The mesh is appended only when the support with this key is a LineSupport3D and the mesh
		/// is non-null. Otherwise the call does nothing.
		/// </summary>
		private void ApplyLineSupport(int supportKey, TetraMeshData Mesh)
		{
			Support support = this.model.Member.Supports.FirstOrDefault((Support p) => p.Key == supportKey);
			if ((object)Mesh != null)
			{
				LineSupport3D line3d = support as LineSupport3D;
				if (line3d != null)
				{
					line3d.Mesh.Add(Mesh);
				}
			}
		}

		/// <summary>
		/// Nothing happens if the key matches no LineSupport3D or if its Mesh list is null.
		/// </summary>
		private void ClearLineSupportMeshes(int supportKey)
		{
			LineSupport3D support = this.model.Member.Supports.FirstOrDefault((Support p) => p.Key == supportKey) as LineSupport3D;
			if (support != null)
			{
				IList<TetraMeshData> List2 = support.Mesh;
				if (List2 == null)
				{
					return;
				}
				List2.Clear();
			}
		}
	}
}
