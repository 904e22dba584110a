/*
 * Creates and looks up the model items that belong to line supports, bearing plates, walls and
 * swept solids in a 3D design model. The public methods turn a support's input into a 3D polyline
 * and find a node's rectangular bearing-plate parameter. The internal Build methods copy a wall or
 * swept solid onto a new region through the Create methods, which get a blank instance from the
 * model's 3D factory and fill it in. CreateSweptSolidMeshes turns a swept solid into a surface
 * mesh, and FindOrCreateCalcCase3D returns the model's first 3D calculation case or makes one.
 */
using System.Collections.Generic;
using System.Linq;

using CI.BasicTypes;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using CI.Math;
using CI.Math.Extensions;
using CI.StructuralElements;

using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        #region Public methods

        /// <summary>
        /// Picks the first usable source in a fixed order: the generated input base line, then a
        /// non-empty polyline, then a polygon with at least two vertices.
        /// </summary>
        public static IPolyLine3D GetLineSupportInputPolyline(IDRModel3D model, ILineSupportParam supportParam, bool checkOutsidePoints)
        {
            IPolyLine2D inputBaseLine2D = null;

            if (supportParam.IsInputBaseLine)
            {
                // The base line is built by the model from the support's item, base node,
                // nonconformity index, origin and rotation, and checkOutsidePoints is passed
                // straight through.
                inputBaseLine2D = model.CreateInputBaseLine(supportParam.Item,
                    supportParam.BaseNodeIndex,
                    supportParam.BaseNonConformityIndex,
                    supportParam.OriginX,
                    supportParam.OriginY,
                    supportParam.Rotation,
                    checkOutsidePoints);
            }
            // Vagy Polyline
            else if (supportParam.Polyline != null && supportParam.Polyline.Points.Count > 0)
            {
                inputBaseLine2D = supportParam.Polyline.ToPolyLine2D(false);
            }
            else if (supportParam.Polygon != null && supportParam.Polygon.VertexCount >= 2)
            {
                inputBaseLine2D = supportParam.Polygon.ToPolyLine2D(false);
            }

            // Lifts the chosen 2D line to 3D with the default projection, passing the support's
            // eccentricity as the second argument.
            return inputBaseLine2D.To3D(default(Projection2D), supportParam.Eccentricity);
        }

        /// <summary>
        /// Returns null when the node has no parameter of its own and no matching group attribute
        /// is found.
        /// </summary>
        public static IRectBearingPlateParam GetRectBearingPlateParam(IDRModel3D model, int actualItem)
        {
            // Lekérjük az aktuális csomópont support paraméterét.
            IRectBearingPlateParam bearingPlateParam = model.Model3D.GetRectBearingPlateParamOfNode(actualItem);

            // Ha nincs, megnézzük, hogy vajon van-e nem megfelelősége
            if (bearingPlateParam == null)
            {
                // Model groups are searched only when a node nonconformity refers to this node
                // index.
                if (model.DRNonconformityManager.DRModelNonconformities.Any(x => x.Node && x.Index1 == actualItem))
                {
                    // Only groups that carry the post-front element modifier attribute are
                    // checked.
                    foreach (var modelGroup in model.Model3D.Model3DGroups.Where(mG => mG.FindAttributeOfType<DRBearingPlatePostFrontElementModiferAttribute>() != null))
                    {
                        IEnumerable<IRectBearingPlateParam> rectBearingPlateParams = modelGroup.GetAttributesOfType<IRectBearingPlateParam>();
                        if (rectBearingPlateParams != null)
                        {
                            if (rectBearingPlateParams.Any(bP => bP.Node && bP.NodeIndex == actualItem))
                            {
                                // The loop keeps running after a match, so when several groups
                                // match, the last one found wins.
                                bearingPlateParam = rectBearingPlateParams.FirstOrDefault(bP => bP.Node && bP.NodeIndex == actualItem);
                            }
                        }
                    }
                }
            }

            return bearingPlateParam;
        }

        #endregion

        #region Internal methods

        #region Création

        internal static Wall2D BuildWall2D(IScriptExecutionContext context, IDRModel3D model, Wall2D wall, IRegion2D region, bool supplementToFEMNode)
        {
            Model3DGroup model3DGroup = model.Model3D.Model3DGroups.FirstOrDefault(mG => mG.Name == wall.Model3DGroupName);

            // The new wall gets only the region's outline here; the full region is set afterwards.
            Wall2D newWall = CreateWallElement(context, model, model3DGroup, wall.DRMaterial as DRMaterialConcrete, region.Outline,
                wall.Thickness, wall.Thickness, wall.Model3DGroupName, null, supplementToFEMNode);
            newWall.Kind = wall.Kind;
            // Replaces the outline-only region built in CreateWallElement, so the openings of the
            // given region are kept. Kind is likewise taken from the source wall instead of the
            // group.
            newWall.Region = region;

            return newWall;
        }

        internal static SweptSolid3DConstant BuildSweptSolid3D(IScriptExecutionContext context, IDRModel3D model, SweptSolid3DConstant sweptSolid, IRegion2D region, bool supplementToFEMNode)
        {
            Model3DGroup model3DGroup = model.Model3D.Model3DGroups.FirstOrDefault(mG => mG.Name == sweptSolid.Model3DGroupName);

            // Same pattern as BuildWall2D, with the source solid's height passed on as well.
            SweptSolid3DConstant newSweptSolid = CreateSweptSolidElement(context, model, model3DGroup, sweptSolid.DRMaterial as DRMaterialConcrete, region.Outline,
                sweptSolid.Height, sweptSolid.Thickness, sweptSolid.Thickness, sweptSolid.Model3DGroupName, null, supplementToFEMNode);
            newSweptSolid.Kind = sweptSolid.Kind;
            newSweptSolid.Region = region;

            return newSweptSolid;
        }

        internal static IList<ISurfaceMesh> CreateSweptSolidMeshes(SweptSolid3DConstant model3DGroup)
        {
            // The matrix maps the solid's local coordinate system, placed at its origin point, to
            // global coordinates.
            Matrix44 matrix44 = new Matrix44(model3DGroup.OriginPoint3D, model3DGroup.LocalCoordinateSystem.AxisX, model3DGroup.LocalCoordinateSystem.AxisY, model3DGroup.LocalCoordinateSystem.AxisZ);

            Region3D neutralPlane = new Region3D();
            // Outline and openings are placed at local z = -Thickness/2 before transforming, so
            // the solid starts half a thickness below the local plane.
            IPolyLine3D polyLine3D = model3DGroup.Region.Outline.To3D(default(Projection2D), -model3DGroup.Thickness / 2.0);
            matrix44.Transform(polyLine3D);
            neutralPlane.Outline = polyLine3D;
            foreach (IPolyLine2D polyLine2D in model3DGroup.Region.Openings)
            {
                polyLine3D = polyLine2D.To3D(default(Projection2D), -model3DGroup.Thickness / 2.0);
                matrix44.Transform(polyLine3D);
                neutralPlane.AddOpening(polyLine3D);
            }

            // Only the difference of these two points is used, so the Height term cancels. For
            // example, Height 3 and Thickness 0.2 give local z 2.9 and 3.1, an extrusion of 0.2
            // along the local Z axis.
            IPoint3D pMin = matrix44.Transform(new Point3D(0, 0, model3DGroup.Height - model3DGroup.Thickness / 2.0));
            IPoint3D pMax = matrix44.Transform(new Point3D(0, 0, model3DGroup.Height + model3DGroup.Thickness / 2.0));
            // Extruding by that vector makes a slab from -Thickness/2 to +Thickness/2 about the
            // local plane.
            ISolid solid = neutralPlane.Extrude(GeomOperation.Subtract(pMax, pMin), 0);
            if (solid != null)
            {
                // The result list holds exactly one surface mesh, taken from the compact mesh of
                // the solid.
                IMesh mesh = solid.CreateCompactMesh();
                List<ISurfaceMesh> retVal = new List<ISurfaceMesh>();
                retVal.Add(mesh.GetSurfaceMesh());
                return retVal;
            }

            // Callers get null, not an empty list, when extrusion yields no solid.
            return null;
        }

        internal static Wall2D CreateWallElement(IScriptExecutionContext context, IDRModel3D model, Model3DGroup model3DGroup, DRMaterialConcrete materialConcrete, IPolyLine2D polyline2D,
            double modelingRoundingRules, double meshSize, string material2DNameOfModel3DGroup, string material2DName, bool supplementToFEMNode = false)
        {
            // Returns null when the factory gives nothing or gives an object that is not a Wall2D.
            Wall2D wall = ((model.DRModelFactory as IDRModelFactory3D).CreateWallInstance(context, model3DGroup) as Wall2D);

            if (wall == null)
            {
                return null;
            }
            
            // Ha nincs anyaga. akkor megnézzük, hogy van-e a model3D ban lévő modelgroupban
            if (materialConcrete == null)
            {
                // The created material is cast with 'as', so a material that is not concrete
                // leaves the wall with a null material.
                materialConcrete = (MaterialHelper.CreateDRMaterialInstance(context, model, material2DName) as DRMaterialConcrete);
            }

            // The group name stored on the wall is the material2DNameOfModel3DGroup argument.
            wall.Model3DGroupName = material2DNameOfModel3DGroup;
            wall.ModelingRoundingRules = modelingRoundingRules;
            wall.MeshSize = meshSize;
            wall.SupplementToFEMNode = supplementToFEMNode;
            wall.Kind = model3DGroup.Kind;
            wall.Region = new Region2D(polyline2D);
            wall.DRMaterial = materialConcrete;
            // Runs after the material is assigned, on every successful creation.
            MaterialHelper.SetDRMaterialLib(model);

            return wall;
        }

        internal static SweptSolid3DConstant CreateSweptSolidElement(IScriptExecutionContext context, IDRModel3D model, Model3DGroup model3DGroup, DRMaterial materialConcrete,
            IPolyLine2D referenceAlignmentCurve, double height, double modelingRoundingRules, double meshSize, string material2DNameOfModel3DGroup, string material2DName, bool supplementToFEMNode = false)
        {
            // Returns null when the factory result is not a SweptSolid3DConstant.
            SweptSolid3DConstant found3DFront = (model.DRModelFactory as IDRModelFactory3D).CreateSweptSolidInstance(context, model3DGroup) as SweptSolid3DConstant;

            if (found3DFront == null)
            {
                return null;
            }

            // Ha nincs anyaga. akkor megnézzük, hogy van-e a model3D ban lévő modelgroupban
            if (materialConcrete == null)
            {
                // Although the parameter is typed DRMaterial, a newly created material is cast to
                // DRMaterialConcrete, so a non-concrete result becomes null.
                materialConcrete = (MaterialHelper.CreateDRMaterialInstance(context, model, material2DName) as DRMaterialConcrete);
            }

            found3DFront.Model3DGroupName = material2DNameOfModel3DGroup;
            found3DFront.ModelingRoundingRules = modelingRoundingRules;
            found3DFront.MeshSize = meshSize;
            found3DFront.SupplementToFEMNode = supplementToFEMNode;
            found3DFront.Kind = model3DGroup.Kind;
            found3DFront.Region = new Region2D(referenceAlignmentCurve);
            found3DFront.DRMaterial = materialConcrete;
            // Height is the only field that the wall counterpart does not set.
            found3DFront.Height = height;
            MaterialHelper.SetDRMaterialLib(model);

            return found3DFront;
        }

        internal static IDRCalcCase3D FindOrCreateCalcCase3D(IScriptExecutionContext context, IDRModel3D model)
        {
            // Takes the first 3D calculation case, or null when the model has none.
            IDRCalcCase3D calcCase3D = (model.CalcCases.OfType<IDRCalcCase3D>().Any() ? model.CalcCases.OfType<IDRCalcCase3D>().FirstOrDefault() : null);
            if (calcCase3D == null)
            {
                // A null result from CreateLoadCaseCalc is returned to the caller as null.
                calcCase3D = CreateLoadCaseCalc(context, model, null);
                if (calcCase3D == null)
                {
                    return null;
                }
            }

            return calcCase3D;
        }

        #endregion

        #endregion
    }
}
