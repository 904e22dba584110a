/*
 * Builds analysis-model nodes and 2D finite elements for a 3D design model, using the fields
 * model, analysisModel and PointNodes that this partial class shares. CreateSupportNodeMap walks
 * the model's supports and maps each one to its nodes: evenly spaced nodes for fixed point
 * supports, a single node for free point supports, and surface-meshed nodes for line supports. New
 * node IDs continue from the highest ID already in analysisModel. So that collection must hold at
 * least one node before CreateLineNodes runs. BuildFemMesh turns a surface mesh into consistently
 * wound elements and wraps them with the transformed node points in a FreeLoadMapper.
 */
using AnalysisModel;
using CI.Common.Types;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using WelmeVan;
using SyneLin.DRDesign;
using PrideZa.DocGen.Interop;
using PrideZa.Spreadsheets.Abstractions;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
	{
        #region Privat Methods


        /// <summary>
        /// Returns null when the model is null, when no solid has the descriptor's SolidIdx or the
        /// match is not a Solid3D, or when that solid has no surface mesh with the descriptor's
        /// SurfaceId.
        /// </summary>
        private ISurfaceMesh FindPartSurfaceMesh(DRModel3DHelper.PartVsSurfaceDescriptor partDesc, IDRModel3D model3D)
        {
            if (model3D != null)
            {
                var part = model3D.Solid3D().FirstOrDefault(x => x.Id == partDesc.SolidIdx) as Solid3D;
                if (part != null)
                {
                    return part.SurfaceMeshes().FirstOrDefault(s => s.ID == partDesc.SurfaceId);
                }
            }

            return null;
        }


        private IList<Node> CreateLineNodes(IAnalysisModel analysisModel, IPolyLine3D path, double maxEdgeLength, int direction = 0)
		{
			double polyLineLength = path.Length();
			
			IList<Node> nodes = new List<Node>();
			// A spacing within 1e-9 of zero creates no nodes and returns the empty list without
			// touching the model.
			if (!MathF.IsZero(maxEdgeLength, 1e-09))
			{
				// Convert.ToInt32 rounds to the nearest integer, with ties going to even. A length
				// of 10 with spacing 3 gives 3 segments at parameters 0, 0.3, 0.6 and 0.9, so the
				// end is not sampled. Spacing 3.5 also gives 3 segments, but the last parameter,
				// 1.05, is clamped to 1.
				int numSegments = Convert.ToInt32(polyLineLength / maxEdgeLength);
				IList<IPoint3D> points = new List<IPoint3D>();
				IPoint3D pt;
				for (int i = 0; i <= numSegments; i++)
				{
					var maxLength = (maxEdgeLength * i) / polyLineLength;
					if (maxLength > 1)
					{
						maxLength = 1;
					}
					pt = path.PointAt(maxLength);
					if (pt != null) points.Add(pt);
				}
				// If PointAt returns nothing, the start of the first segment is used so that at
				// least one node is made.
				if (points.Count() < 1)
				{
					var p1 = path.Segments().FirstOrDefault().Point1;
					points.Add(p1);
				}

				// Each new node gets the next ID after the current maximum (max+1, max+2, and so
				// on) and is added both to the returned list and to analysisModel.
				int id = GetMaxNodeId(analysisModel);
				foreach (var point in points)
				{
					var nodeI = new Node();
					nodeI.ID = ++id;
					nodeI.X = point.X;
					nodeI.Y = point.Y;
					nodeI.Z = point.Z;

					nodeI.Direction = direction;
                    nodes.Add(nodeI);
                    analysisModel.Nodes.Add(nodeI);
				}
			}

			return nodes;
		}



		private int GetMaxNodeId(IAnalysisModel analysisModel)
        {
			var keys = analysisModel.Nodes;
			// ToDictionary throws on duplicate IDs and Last throws on an empty collection, so this
			// needs a non-empty node list with unique IDs.
			var maxkey = (keys.ToDictionary(p => p.ID, p => p)).OrderBy(p => p.Key).Last();
			return maxkey.Key;
		}

		private IDictionary<Support, IList<Node>> CreateSupportNodeMap(double maxPointSupportEdgeLength, double maxLineSupportEdgeLength)
		{
            var supportPointNodesDictionary = new Dictionary<Support, IList<Node>>();

            foreach (var drSupport in model.Supports().ToList())
            {
                if (drSupport is PointSupport3D pointSupport)
                {
                    if (pointSupport != null)
                    {
                        if (!pointSupport.IsFree())
                        {
                            var point3d = pointSupport.Location();
							var path = point3d.Coordinate;
                            var pathLength = path.Length();

                            // Point-support nodes are spaced at three quarters of the given
                            // maximum edge length.
                            var distEdge = maxPointSupportEdgeLength * 0.75;

							var nodes = CreateLineNodes(analysisModel, path, distEdge, 0);

							// If a support appears twice, only its first node list is kept.
							if (!supportPointNodesDictionary.ContainsKey(pointSupport))
							{
								supportPointNodesDictionary.Add(pointSupport, nodes);
							}
						}

                       if (pointSupport.IsFree())
                        {
							// A free point support gets one node at its point, and that node is
							// also recorded in PointNodes under the point's position.
							var nodeN = AddNodeAt(pointSupport.Point().Position());
							PointNodes.Add(pointSupport.Point().Position(), nodeN);
							if (!supportPointNodesDictionary.ContainsKey(pointSupport))
							{
								supportPointNodesDictionary.Add(pointSupport, new List<Node> { nodeN });
							}
						}  
 
					}
					
                }
                
                if (drSupport is LineSupport3D lineSupport)
                {
                    if (lineSupport != null)
                    {
                        var maxDist = maxLineSupportEdgeLength * 0.75;
						// The same three-quarter spacing is passed for all three edge-length
						// arguments.
						var nodes = MeshSurfacesToNodes(maxDist, maxDist, maxDist, lineSupport.Direction(), lineSupport.Surfaces());
						if (!supportPointNodesDictionary.ContainsKey(lineSupport))
						{
							supportPointNodesDictionary.Add(lineSupport, nodes);
						}
                    }
                    
                }

                
            }

            return supportPointNodesDictionary;
		}

		private Node AddNodeAt(IPoint3D point)
        {
			var id = 0;

			// With an empty model id stays 0 and the node gets ID 1. With a highest ID of 5, id
			// becomes 6 and the increment below makes it 7.
			if (analysisModel.Nodes.Count() > 0)
            {
				id = GetMaxNodeId(analysisModel) + 1;
				
			}
			var nodeN = new Node();

			nodeN.X = point.X;
			nodeN.Y = point.Y;
			nodeN.Z = point.Z;
			nodeN.ID = id += 1;

			analysisModel.Nodes.Add(nodeN);

			return nodeN;

		}

		/// <summary>
		/// True when the first three vertices wind counter-clockwise in the local XY plane, so the
		/// cross product points along positive Z. Zero-area cells return false.
		/// </summary>
		private bool IsCellNormalPositive(IDictionary<int, Node> nodesDict, Cell cell)
		{
			var nA = nodesDict[cell.Vertices[0]];
			var nB = nodesDict[cell.Vertices[1]];
			var nC = nodesDict[cell.Vertices[2]];

			var vEdge1 = nB.Vector3D(nA);
			var vEdge2 = nC.Vector3D(nA);

			var cross = vEdge1.CrossProduct(vEdge2);

			// The cell's first three vertex IDs must be keys in nodesDict. Example: A(0,0),
			// B(1,0), C(0,1) gives 1·1 − 0·0 = 1, so the result is true. Swapping B and C gives
			// −1, so it is false.
			return cross.Length() > 0.0 && ((nB.X - nA.X) * (nC.Y - nA.Y) - (nB.Y - nA.Y) * (nC.X - nA.X)) > 0.0;
		}

		private FreeLoadMapper BuildFemMesh(ISurfaceMesh mesh, int discretizationOrder, int mappingOrder, ActivationState activationState, out IDictionary<int, Node> nodesDict, out IList<Cell> cells, out Matrix44 invertedMatrix)
		{

			// An empty mesh sets all out values to null and returns null.
			if (!mesh.Points().Any())
			{
				invertedMatrix = null;
				nodesDict = null;
				cells = null;
				return null;
			}

			var transformedNodes = new Dictionary<int, Node>();
			List<IFemElement2D> elements2D = new List<IFemElement2D>();


			// BuildMeshData fills the out nodes, cells and matrix. The caller receives nodesDict
			// with its own coordinates, while the transformed copies below stay inside this
			// method.
			BuildMeshData(mesh, discretizationOrder, mappingOrder, activationState, out nodesDict, out cells, out invertedMatrix);

			
			foreach (var pair in nodesDict)
            {
                // Each node is mapped through invertedMatrix into a new node with the same ID, so
                // the winding test runs in that frame.
                var nodeC = invertedMatrix.Transform(pair.Value);
                var nodeI = new Node();
                nodeI.ID = pair.Key;
                nodeI.X = nodeC.X;
                nodeI.Y = nodeC.Y;
                nodeI.Z = nodeC.Z;

                if (!transformedNodes.ContainsKey(nodeI.ID))
                {
                    transformedNodes.Add(nodeI.ID, nodeI);
                }

                
            }

			foreach (var cell in cells)
            {
				var isDistorted = IsCellNormalPositive(transformedNodes, cell);
				IFemElement2D element2D = new FemElement2D();
				var cellLength = cell.Vertices.Length;
                if (cellLength == 3 || cellLength == 4)
                {
					// Positively wound cells keep vertex order 0, 1, 2. All others, including
					// zero-area cells, are reversed to 2, 1, 0.
					if (isDistorted)
					{
						element2D.Node1 = cell.Vertices[0];
						element2D.Node2 = cell.Vertices[1];
						element2D.Node3 = cell.Vertices[2];
                    }
                    else
                    {
						element2D.Node1 = cell.Vertices[2];
						element2D.Node2 = cell.Vertices[1];
						element2D.Node3 = cell.Vertices[0];

					}

				}

				// A quad takes vertex 3 as Node4 unchanged and is flagged TypeAnalytical.
				if (cellLength == 4)
                {
					element2D.Node4 = cell.Vertices[3];
					element2D.TypeAnalytical = true;

				}

				// Cells with fewer than three vertices are dropped.
				if (cellLength >= 3)
                {
					elements2D.Add(element2D);
				}


			}

			// If there are no nodes or no elements, the method returns null instead of a mapper.
			if (transformedNodes == null || transformedNodes.Count == 0 || elements2D == null || elements2D.Count == 0)
			{
				return null;
			}

			List<IPoint3D> convexHullPoints = new List<IPoint3D>();

			foreach (var node in transformedNodes)
            {
				convexHullPoints.Add(node.Value);
            }
			return new FreeLoadMapper(convexHullPoints, elements2D, 2);
		}

        #endregion Privat Methods
    }
}
