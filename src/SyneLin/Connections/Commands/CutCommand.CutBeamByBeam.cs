/*
 * Cuts each solid block of a parent beam with a child beam, either by one cutter plane found
 * against the child's cross-section (Cope) or by subtracting the child's solid meshes (Surface).
 * Execute picks the path from the parameter's Method. Both paths rebuild every parent block's
 * mesh, append planes built from the child solids to the parent's CutPlanes, and write the new
 * mesh back into the block with SetMesh.
 */
using CI.Velsadex.Helpers;
using CI.Geometry;
using CI.Geometry3D;
using SyneLin.Connections.Commands.Params;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using DxfCutHelper = CI.Velsadex.Helpers.DxfCutHelper;
namespace SyneLin.Connections.Commands
{
    public partial class CutCommand : ConnectionCommandBase
    {
        internal static void Execute(IConnectionModel connectionModel, IScriptExecutionContext context, ICutBeamByBeamParam cutBeamByBeamParam, IConnectedBeam parentBeam, IConnectedBeam childBeam)
        {
            CutMethod cutMethod = cutBeamByBeamParam.Method;

            switch (cutMethod)
            {
                case CutMethod.Cope:
                    CutByPlane(connectionModel, context, cutBeamByBeamParam, parentBeam, childBeam);
                    break;
                case CutMethod.Surface:
                    CutSurfaces(connectionModel, context, cutBeamByBeamParam, parentBeam, childBeam);
                    break;
               
                // Any other method value leaves both beams unchanged.
                default:
                    break;
            }
            
        }
        internal static void CutSurfaces(IConnectionModel connectionModel, IScriptExecutionContext context, ICutBeamByBeamParam cutBeamByBeamParam, IConnectedBeam parentBeam, IConnectedBeam childBeam)
        {

            // Each parent block is cut separately, and the child's blocks are subtracted one after
            // another from it.
            foreach (ISolidBlock solidBlock in parentBeam.Solids)
            {
                // solidBlockMesh carries forward, so each child block cuts the piece kept from the
                // previous subtraction.
                CI.GraphicModel.GraphicEntities.IMesh solidBlockMesh = new CI.GraphicModel.GraphicEntities.Mesh();
                DxfCutHelper.Meshify(solidBlockMesh, solidBlock.Mesh);
                var center = new Point3D(parentBeam.ReferenceLine[0].StartPoint);
                foreach (ISolidBlock solidBlockToCutDefinition in childBeam.Solids)
                {
                    CI.GraphicModel.GraphicEntities.IMesh solidBlockToCut = new CI.GraphicModel.GraphicEntities.Mesh();
                    DxfCutHelper.Meshify(solidBlockToCut, solidBlockToCutDefinition.Mesh);
                    CI.GraphicModel.GraphicEntities.IMesh[] separatedmeshes = DxfCutHelper.DifferentialMeshes(solidBlockMesh, solidBlockToCut, 0);
                    // A null or empty result keeps the current mesh for this child block.
                    if (separatedmeshes != null)
                    {
                        if (separatedmeshes.Any())
                        {
                            // Keeps the piece with the vertex farthest from the start of the
                            // parent's first reference segment. For example, if the farthest
                            // vertices of two pieces lie 0.3 and 2.0 away, index 1 wins. The
                            // comparison is strict, so on a tie the earlier piece is kept.
                            int meshUsedIndex = 0;
                            double maxValue = 0;
                            for (int i = 0; i < separatedmeshes.Count(); i++)
                            {
                                var vertices = DxfCutHelper.MeshToMesh4(separatedmeshes[i]).Vertices;
                                foreach (var v in vertices)
                                {
                                    var v3d = new CI.Geometry3D.Vector3D(center, v as Point3D);
                                    if (maxValue < v3d.Length())
                                    {
                                        maxValue = v3d.Length();
                                        meshUsedIndex = i;
                                    }
                                }
                            }

                            solidBlockMesh = separatedmeshes[meshUsedIndex];
                        }
                    }
                }
                // This runs once for every parent block, and each run appends the planes from all
                // of the child's solids.
                parentBeam.CutPlanes.AddRange(DxfCutHelper.GetPlanesFromSolidBlocks(childBeam.Solids.Select(sb => sb.Mesh).ToList(), '-', cutBeamByBeamParam.CutPlaneVisible, false));
                DxfCutHelper.SetMesh(solidBlock, DxfCutHelper.MeshToMesh4(solidBlockMesh));
            }

        }

        internal static void CutByPlane(IConnectionModel connectionModel, IScriptExecutionContext context, ICutBeamByBeamParam cutBeamByBeamParam, IConnectedBeam parentBeam, IConnectedBeam childBeam)
        {
            bool closer = cutBeamByBeamParam.PlaneOnCuttingObject == DistanceComparison.Closer;
            Plane3D planeChildRotated = null;
            ICollection<IPlate> plates=null;
            var exist = CmdUtilsChildBeam.GetCutterPlaneFacingCrossSection(childBeam, parentBeam, closer, true, out planeChildRotated, out plates);

            // If no cutter plane is found, no vertex, mesh or cut plane of the parent changes.
            if (planeChildRotated == null) return;

            var transformation = parentBeam.LCS;

            var closestPoint = parentBeam.ReferenceLine[0].StartPoint;

            // The reference start point is moved into the parent's local system, so vertices are
            // compared by their local X.
            closestPoint = transformation.Multiply(closestPoint);

            var direction = parentBeam.GetStraightLine().Direction;

            var origin = transformation.Origin;
            // The point one direction step from the LCS origin is mapped, its X is made absolute
            // and the result is multiplied by five. For example, a mapped X of -1 gives a length
            // of 5.
            double length = Math.Abs(transformation.Multiply(new Point3D(direction.X + origin.X, direction.Y + origin.Y,
            direction.Z + origin.Z)).X)*5;


            foreach (ISolidBlock solidBlock in parentBeam.Solids)
            {

                CI.GraphicModel.GraphicEntities.IMesh mesh = new CI.GraphicModel.GraphicEntities.Mesh();

                for (int i = 0; i < solidBlock.Mesh.Vertices.Count; i++)
                {
                    var vertex = solidBlock.Mesh.Vertices[i];
                    var l = transformation.Multiply(vertex);
                    // Vertices whose local X is within 0.0005 of the start point's X are moved by
                    // length along local X and mapped back to global coordinates. This edits
                    // solidBlock.Mesh in place before it is copied.
                    if (CmdUtilsChildBeam.AreApproximatelyEqual(l.X, closestPoint.X, 0.0005)){
                        solidBlock.Mesh.Vertices[i] = CmdUtilsChildBeam.InverseTransform(transformation, new Point3D(l.X + length , l.Y ,l.Z )); // modify x coordinates
                    }
                }

                DxfCutHelper.Meshify(mesh, solidBlock.Mesh);

                // With Closer, the plane's normal is reversed; otherwise it is used unchanged as
                // the cut direction.
                var cutDirection = closer ? CmdUtilsChildBeam.GetOppositeDirection(planeChildRotated.Normal.ToVector3D()) : planeChildRotated.Normal.ToVector3D();
                var plane = new CI.GraphicModel.GraphicEntities.Plane(CmdUtilsChildBeam.ConvertPoint(planeChildRotated.PointOnPlane), cutDirection);
                mesh = CmdUtilsChildBeam.AddMeshOtherBlock(mesh, plane);

                parentBeam.CutPlanes.AddRange(DxfCutHelper.GetPlanesFromSolidBlocks(childBeam.Solids.Select(sb => sb.Mesh).ToList(), '-', cutBeamByBeamParam.CutPlaneVisible, false));

                // apply mesh
                DxfCutHelper.SetMesh(solidBlock, DxfCutHelper.MeshToMesh4(mesh));
            }

        }
    }
}
