/*
 * Turns a triangle mesh into analysis-model nodes and 2D finite elements, numbering nodes past the
 * highest node id already in the model. AddMeshToModel adds the points and the PointsById lookup,
 * builds elements grouped by part, and fills the shared cellsByNode and cells collections, which
 * MapCellNodes later reads back through PointsById. AddMemberProperties gives each solid or
 * bearing-plate member that has a material a solid or shell property, and records the
 * member-to-property id pair in idMap. CreateNodes only adds the nodes and returns them.
 */
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD3D
	{
		#region public

		private void AddMeshToModel(TetraMeshData meshData, Vector3D orientation)
		{
			// compute node index start (can be different if Bands were added to the model
			int nodeIdOffset = 0;

			if (analysisModel.Points.Count > 0)
			{
				// Example: if the existing ids run from 0 to 41, the offset is 42, so mesh vertex
				// 5 becomes node 47.
				nodeIdOffset = analysisModel.Points.Max(point => point.Id) + 1;
			}

			int nodeex = 0;
			bool isFirstVertex = true;
			foreach (Vertice vertex in meshData.Vertices)
			{
				Node node = new Node();
				node.X = vertex.Position.X;
				node.Y = vertex.Position.Y;
				node.Z = vertex.Position.Z;
				node.Id = vertex.Index + nodeIdOffset;

				// Only the first vertex gets a separate copy that is oriented and registered. Its
				// returned id is then used as the orientation node of every element. With no
				// vertices, nodeex stays 0.
				if (isFirstVertex)
				{
					Node orientationNode = new Node();
					orientationNode.X = vertex.Position.X;
					orientationNode.Y = vertex.Position.Y;
					orientationNode.Z = vertex.Position.Z;
					nodeex = OrientNodeAndGetId(orientationNode, orientation);

					isFirstVertex = false;
				}

				analysisModel.Points.Add(node);
				// The indexer assignment replaces any earlier entry with the same id instead of
				// throwing.
				analysisModel.PointsById[node.Id] = node;
			}

			int cellIndex = 0;
			IDictionary<IFemElement2D, int> elementIndexes = new Dictionary<IFemElement2D, int>();
			Dictionary<int, int> vertexToNode = new Dictionary<int, int>();
			IList<IFemElement2D> partElements;
			foreach (var cell in meshData.Cells)
			{
				FemElement2D element = new FemElement2D();
				// The element-to-index map exists only to find this cell's position, so
				// CellPartIds needs one entry per cell in the same order.
				elementIndexes[element] = cellIndex;
				int nodeId1 = cell.Vertices[0] + nodeIdOffset;
				int nodeId2 = cell.Vertices[1] + nodeIdOffset;
				int nodeId3 = cell.Vertices[2] + nodeIdOffset;

				element.Point1 = nodeId1;
				element.Point2 = nodeId2;
				element.Point3 = nodeId3;
				element.OrientationNode = nodeex;

				int partId = meshData.CellPartIds[elementIndexes[element]];
				if (vertexToNode != null)
				{
					// Each mesh vertex is recorded once. A node's cellsByNode list gets only the
					// part id of the first cell that reaches it here, and only if the node has no
					// list yet. Cells that come later add nothing.
					if (!vertexToNode.ContainsKey(cell.Vertices[0]))
					{
						vertexToNode.Add(cell.Vertices[0], nodeId1);
						if (!cellsByNode.ContainsKey(nodeId1))
						{
							var l = new List<int>();
							l.Add(partId);
							cellsByNode.Add(nodeId1, l);
						}
					}
					if (!vertexToNode.ContainsKey(cell.Vertices[1]))
					{
						vertexToNode.Add(cell.Vertices[1], nodeId2);
						if (!cellsByNode.ContainsKey(nodeId2))
						{
							var l = new List<int>();
							l.Add(partId);
							cellsByNode.Add(nodeId2, l);
						}
					}
					if (!vertexToNode.ContainsKey(cell.Vertices[2]))
					{
						vertexToNode.Add(cell.Vertices[2], nodeId3);
						if (!cellsByNode.ContainsKey(nodeId3))
						{
							var l = new List<int>();
							l.Add(partId);
							cellsByNode.Add(nodeId3, l);
						}
					}
				}

				element.PartId = partId;
				// Element ids come from Assembler's own counter, separate from the node ids.
				element.Id = Assembler.GetNextId();
				analysisModel.Elements2D.Add(element);
				Assembler.Register(element, element.Id);

				// Creates the part's list when the first element of that part appears.
				if (!analysisModel.ElementsByPart.TryGetValue(partId, out partElements))
				{
					partElements = new List<IFemElement2D>();
					analysisModel.ElementsByPart.Add(partId, partElements);
				}

				partElements.Add(element);
				cellIndex++;
			}

			// After the first loop every cell vertex is in vertexToNode, so these lookups cannot
			// miss. Cells store the offset node ids, not raw vertex indices.
			foreach (var meshCell in meshData.Cells)
			{
				int nodeIndex1 = vertexToNode[meshCell.Vertices[0]];
				int nodeIndex2 = vertexToNode[meshCell.Vertices[1]];
				int nodeIndex3 = vertexToNode[meshCell.Vertices[2]];
				cells.Add(new Cell(nodeIndex1, nodeIndex2, nodeIndex3));
			}
		}

		/// <summary>
		/// Same numbering as AddMeshToModel, but the max id comes from GetMaxNodeId, and PointsById
		/// is not filled.
		/// </summary>
		private IList<Node> CreateNodes(TetraMeshData meshData)
		{
			// compute node index start (can be different if Bands were added to the model
			int nodeIdOffset = 0;
			if (analysisModel.Points.Count > 0)
			{
				nodeIdOffset = GetMaxNodeId(analysisModel) + 1;
			}

			IList<Node> nodes = new List<Node>();
			foreach (Vertice vertex in meshData.Vertices)
			{
				Node node = new Node();
				node.X = vertex.Position.X;
				node.Y = vertex.Position.Y;
				node.Z = vertex.Position.Z;
				node.Id = vertex.Index + nodeIdOffset;
				analysisModel.Points.Add(node);

				nodes.Add(node);
			}
			return nodes;
		}

		private void AddMemberProperties()
		{
			foreach (var memberPart in model.MemberParts.Values)
			{
				if (memberPart is Solid3D)
				{
					var material = memberPart.Material;
					// Members without a material, or any member when the model has no material
					// table, get no property and no idMap entry.
					if (material != null)
					{
						if (analysisModel.Materials != null)
						{
							var solid = new PSolid();
							solid.Id = Calculator.GetNextId();
							// The member's material must already be a key in the model's material
							// table.
							solid.Material = analysisModel.Materials[material];
							analysisModel.PSolids.Add(solid);

							Calculator.Register(solid, solid.Id);
							idMap.Add(memberPart.Id, solid.Id);
						}
					}
				}

				//Check bearing plates in the model
				if (memberPart is BearingPlate3D)
				{
					var material = memberPart.Material;
					if (material != null)
					{
						if (analysisModel.Materials != null)
						{
							var ideaBearingPlateElement = new Pshell();
							ideaBearingPlateElement.Id = Calculator.GetNextId();
							ideaBearingPlateElement.Material = analysisModel.Materials[material];
							ideaBearingPlateElement.MaterialMembrane = analysisModel.Materials[material];
							ideaBearingPlateElement.Thickness = (memberPart as BearingPlate3D).Thickness;
							ideaBearingPlateElement.StiffnessCorrectionCoef = 1.0;
							ideaBearingPlateElement.ShearFactor = 0.8333;
							analysisModel.PShells.Add(ideaBearingPlateElement);
							Calculator.Register(ideaBearingPlateElement, ideaBearingPlateElement.Id);
							idMap.Add(memberPart.Id, ideaBearingPlateElement.Id);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gathers the distinct nodes behind the entries of cells, keyed by node id. Entries that
		/// are not Node objects are skipped, and nodes already in the map are kept.
		/// </summary>
		private void MapCellNodes(TetraMeshData meshData, ref IDictionary<int, Node> nodeMap)
		{
			foreach (var cell in cells)
			{
				foreach (int vertexIndex in cell.Vertices)
				{
					Node node = analysisModel.PointsById[vertexIndex] as Node;

					if (node != null)
					{
						if (!nodeMap.ContainsKey(node.Id))
						{
							nodeMap[node.Id] = node;
						}
					}
				}
			}
		}
		#endregion
	}
}
