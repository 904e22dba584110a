using CI.Geometry3D;

namespace CI.GraphicModel.GraphicEntities
{
	/// <summary>A triangle mesh of a solid that can be cut by planes.</summary>
	public interface IMesh
	{
		/// <summary>Adds the points and triangles of the surface mesh.</summary>
		void Merge(ISurfaceMesh surfaceMesh);

		/// <summary>The part of the mesh behind the plane (on the side opposite its normal).</summary>
		IMesh CutByPlane(IPlane plane);

		/// <summary>The mesh with its open boundaries (left by cuts) closed by cap triangles.</summary>
		ISurfaceMesh ToClosedMesh();

		/// <summary>The mesh as it is.</summary>
		ISurfaceMesh GetSurfaceMesh();
	}
}
