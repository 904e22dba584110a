/*
 * Turns a tetrahedral mesh into analysis-model data: each mesh cell becomes a four-node tetra
 * element, which is added to the model, to the assembler and to a per-material list, and each mesh
 * vertex becomes a node. Vertex numbers are shifted past the largest existing node Id. The shared
 * cellsByNode field gathers the materials touching each node. Surface triangles are then
 * translated through a vertex map that is filled only by the element loop, so that loop must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using WelmeVan;
using AnalysisModel;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Create the FEM mesh.
        /// </summary>
        /// <param name="tetraMeshData">TetraMeshData</param>
        private void CreateModelFromMesh(TetraMeshData tetraMeshData)
        {
            // An empty cell list leaves the model, cellsByNode and cells untouched, even when
            // vertices or surface cells exist.
            if (tetraMeshData.Cells.Count > 0)
            {
                int i;
                //increase of node counter by last analysis node
                int nodeInd0 = 0;

                if (analysisModel.Nodes.Count > 0)
                {
                    // Example: existing Ids up to 41 give an offset of 42, so mesh vertex 0
                    // becomes node 42; with no nodes the offset stays 0.
                    nodeInd0 = analysisModel.Nodes.Max(n => n.Id) + 1;
                }

                IDictionary<IFemElement3D, int> femElementsMap = new Dictionary<IFemElement3D, int>();
                HashSet<int> baseNodes = new HashSet<int>();
                // Keyed by unshifted mesh vertex number and holding the shifted node Id; a key is
                // set only the first time a tetra uses that vertex.
                Dictionary<int, int> globalNodeIndexToSawingNodeIndex = new Dictionary<int, int>();

                for (i = 0; i < tetraMeshData.Cells.Count; i++)
                {
                    Cell meshCell = tetraMeshData.Cells[i];
                    FemElement3DTetra tetra = new FemElement3DTetra();

                    femElementsMap.Add(tetra, i);
                    int iNode1 = meshCell.Sommets[0] + nodeInd0;
                    int iNode2 = meshCell.Sommets[1] + nodeInd0;
                    int iNode3 = meshCell.Sommets[2] + nodeInd0;
                    int iNode4 = meshCell.Sommets[3] + nodeInd0;

                    tetra.Node1 = iNode1;
                    tetra.Node2 = iNode2;
                    tetra.Node3 = iNode3;
                    tetra.Node4 = iNode4;

                    // The map returns the cell position i, so this reads the material of the
                    // current mesh cell.
                    int iMatFem = tetraMeshData.CellMaterials[femElementsMap[tetra]];

                    if (globalNodeIndexToSawingNodeIndex != null)
                    {
                        int[] aNodesOfMeshCell = new int[4] { iNode1, iNode2, iNode3, iNode4 };
                        for (int j = 0; j < 4; j++)
                        {
                            int c = meshCell.Sommets[j];
                            int n = aNodesOfMeshCell[j];
                            if (!globalNodeIndexToSawingNodeIndex.ContainsKey(c))
                            {
                                globalNodeIndexToSawingNodeIndex[c] = n;
                                // cellsByNode may already hold this node from earlier work, so the
                                // material is appended only if not yet listed, which keeps each
                                // list free of duplicates.
                                if (!cellsByNode.ContainsKey(n))
                                {
                                    List<int> cellIndexes = new List<int>();
                                    cellIndexes.Add(iMatFem);

                                    cellsByNode[n] = cellIndexes;
                                }
                                else if (!cellsByNode[n].Contains(iMatFem))
                                {
                                    cellsByNode[n].Add(iMatFem);
                                }
                            }
                            else
                            {
                                // An earlier tetra mapped this vertex and so already created this
                                // node's list; only a new material needs adding.
                                if (!cellsByNode[n].Contains(iMatFem))
                                {
                                    cellsByNode[n].Add(iMatFem);
                                }
                            }
                        }
                    }


                    tetra.MatIndex = iMatFem;
                    // The assembler gives the element a global Id, and the tetra is registered
                    // with it only after its nodes are set.
                    tetra.GlobalSubIndex = Assembler.GetFEId();

                    analysisModel.FeFems.Add(tetra);
                    Assembler.MapEachPartToIndexes(tetra, tetra.Nodes);

                    IList<IFemElement3D> elementsOfMaterial;
                    // Creates a material's list on first use, giving one list per material index
                    // in cell order.
                    if (!analysisModel.FemElements3DByMaterial.TryGetValue(iMatFem, out elementsOfMaterial))
                    {
                        elementsOfMaterial = new List<IFemElement3D>();
                        analysisModel.FemElements3DByMaterial.Add(iMatFem, elementsOfMaterial);
                    }

                    elementsOfMaterial.Add(tetra);
                }

                foreach (Vertice v in tetraMeshData.Vertices)
                {
                    Node node = new Node();
                    node.X = v.Point.X;
                    node.Y = v.Point.Y;
                    node.Z = v.Point.Z;
                    node.Id = v.Num + nodeInd0;
                    // HashSet.Add returns false for an Id already added in this call, so a
                    // repeated vertex number yields one node.
                    if (baseNodes.Add(node.Id))
                    {
                        analysisModel.Nodes.Add(node);
                    }
                }

                foreach (Cell tetraMeshCell in tetraMeshData.SurfaceCells)
                {
                    // A surface vertex that no tetra uses makes this lookup throw
                    // KeyNotFoundException.
                    int iNode0 = globalNodeIndexToSawingNodeIndex[tetraMeshCell.Sommets[0]];
                    int iNode1 = globalNodeIndexToSawingNodeIndex[tetraMeshCell.Sommets[1]];
                    int iNode2 = globalNodeIndexToSawingNodeIndex[tetraMeshCell.Sommets[2]];

                    cells.Add(new Cell(iNode0, iNode1, iNode2));
                }
            }
        }
    }
}
