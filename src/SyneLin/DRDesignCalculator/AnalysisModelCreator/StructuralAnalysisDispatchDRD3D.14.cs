/*
 * Prepares surface mesh data for structural analysis. BuildMeshData reads cached nodes and cells
 * for an item, part and activation state, and builds a local frame from the mesh's first triangle.
 * DispatchAnalysis finds the part nearest the mesh and passes its ids on to BuildFemMesh. Both
 * methods return the frame through an out matrix.
 */
using AnalysisModel;
using CI.Geometry3D;
using WelmeVan;
using SyneLin.DRDesign;
using static SyneLin.DRDesign.DRModel3DHelper;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD3D
    {
        #region private methods

        private void BuildMeshData(
            ISurfaceMesh surfaceMesh,
            int selectedItemId, int partId,
            ActivationState activationState,
            out IDictionary<int, Node> nodes,
            out IList<Cell> cells,
            out Matrix44 projectionMatrix)
        {
            // An empty point list sets all three outputs to null and skips the cache lookups.
            if (!surfaceMesh.Points.Any())
            {
                projectionMatrix = null;
                nodes = null;
                cells = null;
                return;
            }

            // Tuple compares by value, so a fresh key with the same three values finds the
            // existing entry.
            nodes = nodeCache[new Tuple<int, int, ActivationState>(selectedItemId, partId, activationState)];
            cells = cellCache[new Tuple<int, int, ActivationState>(selectedItemId, partId, activationState)];

            IIndexTriangle firstTriangle = surfaceMesh.IndexTriangles.FirstOrDefault();
            IPoint3D firstPoint = surfaceMesh.Points[firstTriangle.T1];
            IPoint3D secondPoint = surfaceMesh.Points[firstTriangle.T2];
            IPoint3D thirdPoint = surfaceMesh.Points[firstTriangle.T3];

            // The first edge gives the X axis, and the second edge fixes the plane. For (0,0,0),
            // (2,0,0), (2,1,0), axisX is (1,0,0), planeVector is (0,1,0) and the centroid is
            // (4/3,1/3,0).
            Vector3D direction = GeomOperation.Subtract(secondPoint, firstPoint);
            Vector3D axisX = direction.Normalize;
            direction = GeomOperation.Subtract(thirdPoint, secondPoint);
            Vector3D planeVector = direction.Normalize;

            Point3D centroid = new Point3D(
                (firstPoint.X + secondPoint.X + thirdPoint.X) / 3d,
                (firstPoint.Y + secondPoint.Y + thirdPoint.Y) / 3d,
                (firstPoint.Z + secondPoint.Z + thirdPoint.Z) / 3d);

            projectionMatrix = new Matrix44(centroid, axisX, planeVector);
        }


        private FreeLoadMapper DispatchAnalysis(ISurfaceMesh surfaceMesh, out Matrix44 projectionMatrix,
        TypeOfSelection selection, ActivationState activationState = ActivationState.Inactive
        )
        {
            var partVsSourceDescriptor = this.FindNearestPart(surfaceMesh, model, selection);
            // With no matching part, the caller gets a default matrix instead of null, plus a null
            // mapper.
            if (partVsSourceDescriptor == null)
            {
                projectionMatrix = new Matrix44();
                return null;
            }
            IDictionary<int, Node> nodes;
            IList<Cell> cells;
            // The nodes and cells are discarded here; only the mapper and the matrix reach the
            // caller.
            return this.BuildFemMesh(surfaceMesh, partVsSourceDescriptor.SelectedItemId, partVsSourceDescriptor.PartId,
                activationState, out nodes, out cells, out projectionMatrix);
        }
        #endregion
    }
}
