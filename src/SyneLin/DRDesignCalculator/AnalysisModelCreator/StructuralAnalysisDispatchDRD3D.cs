/*
 * Writes the node and cell mesh to a surface mesh file, and stamps the analysis elements built
 * from each member part with that part's mapped id.
 */
using AnalysisModel;
using AnalysisModelCreator;
using AnalysisModelMesher;
using CI.DataModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.IO;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		private AnalysisModelK2 analysisModel;
		private readonly IDRModel3D model;
		private IDictionary<int, Node> nodes;
		private IList<WelmeVan.Cell> cells;
		private Dictionary<int, int> idMap;

		private void ExportSurfaceMesh(string folder, IDictionary<int, Node> nodes, IList<WelmeVan.Cell> cells)
		{
			var mesh = new SurfaceMesh(0);
			// Vertex slots follow keys 0 to Count-1, so a missing key still takes a slot (filled
			// with a fixed point) and later vertices keep the positions that cell indices expect.
			for (int i = 0; i <= (nodes.Count - 1); i++)
			{
				if (nodes.ContainsKey(i))
				{
					mesh.AddVertex(nodes[i].Coordinates);
				}
				else
				{
					mesh.AddVertex(new Point3D(999, 999, 999));
				}
			}

			foreach (var item in cells)
			{
				var tri = IndexTriangle.Create();
				// Only the first three vertices of each cell are used, as indices into the vertex
				// list built above.
				tri[0] = item.Vertices[0];
				tri[1] = item.Vertices[1];
				tri[2] = item.Vertices[2];
				mesh.AddTriangle(tri);
			}

			IOUtils.SaveToFile(mesh, folder, FileMode.Create);
		}

		private void CollectMemberElements()
		{
			foreach (var mp in model.GetModel().GetMemberParts())
			{
				// Member parts missing from idMap are skipped; mapped parts get Tag2 set on both
				// their 2D and 3D elements.
				if (idMap.ContainsKey(mp.Id))
				{
					if (analysisModel.Model.HasElement2DById(mp.Id))
					{
						foreach (var item in analysisModel.Model.GetAllElement2DFromMemberPart(mp.Id))
						{
							item.Tag2 = idMap[mp.Id];
						}
					}

					if (analysisModel.Model.HasElement3DById(mp.Id))
					{
						foreach (var item in analysisModel.Model.GetAllElement3DFromMemberPart(mp.Id))
						{
							item.Tag2 = idMap[mp.Id];
						}
					}
				}
			}
		}
	}
}
