/*
 * Turns 2D design-model members into 3D attributes, and builds sample cross-sections. Each Export
 * method returns at once on a null member. It then re-attaches any attribute of the target type
 * that the member already carries through AttachOwnerForXmlOnly. Next it maps the member's 2D
 * geometry into 3D with the matrix from CreateAxisTransform, with points placed at z = 0. Finally
 * it stores a freshly built attribute with ReplaceAttribute. CreateCrossSection is separate and
 * returns a profile with fixed dimensions made from a standard material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesignDRModel2DClearSript;
using Point = System.Windows.Point;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        internal static ICrossSection CreateCrossSection(IScriptExecutionContext scriptExecutionContext, CrossSectionType crossSectionType)
        {
            // A new factory is built on every call, so each returned profile gets its own material
            // instance.
            var factory = new CssFactory(new CrossSectionFactory(null, null), null, null);
            // The standard material with index 2 is cast with "as", so concrete is null if that
            // material is not an IMatConcrete, and the null is passed on to the profile
            // constructors.
            var concrete = factory.MaterialFactory.CreateStandardMaterial(2) as IMatConcrete;
            ICrossSection profile = null;
            switch (crossSectionType)
            {
                // Every size below is fixed, so the profile does not depend on any model data.
                case CrossSectionType.SolidBeam:
                    profile = factory.CreateRectangle(0.4, 0.5, concrete, 0);
                    break;
                case CrossSectionType.SolidSlab:
                    profile = factory.CreateWallSection(0.8, 1.2, 0.4, 0.15, concrete);
                    break;
                case CrossSectionType.Wall:
                    profile = factory.CreateHomogeneousWallSection(0.5, 0.7, 0.2, 0.15, concrete);
                    break;
                case CrossSectionType.ProfileI:
                    profile = factory.CreateI(1, 0.7, 0.5, 0.2, 0.2, 0.2, 0.2, concrete);
                    break;
                // Clothoid, like any type not listed, leaves profile null, and callers must handle
                // a null result.
                case CrossSectionType.Clothoid:
                    break;
            }

            return profile;
        }

        internal static Matrix44 CreateAxisTransform()
        {
            // The same matrix comes from every exporter, so all exported attributes share one
            // 2D-to-3D mapping.
            var modelToDrd = new Matrix44(new Vector3D(1, 0, 0), new Vector3D(0, 0, 1));
            return modelToDrd;
        }

        internal static void ExportWall(Wall2D aMember)
        {
            if (aMember == null)
                return;
            // An attribute that already exists is attached as owner for XML before the new one
            // replaces it at the end of the method.
            if (aMember.HasAttribute<DRDRegion3D>())
            {
                var attribute = aMember.GetAttribute<DRDRegion3D>();
                if (attribute != null)
                    aMember.AttachOwnerForXmlOnly(attribute);
            }

            var modelToDrd = CreateAxisTransform();
            var region = new Region3D();
            // The outline and every opening go through the same transform, so openings stay in the
            // same frame as the outline.
            region.Outline = modelToDrd.TransformPolyline(aMember.Region.Outline);
            foreach (var polyline in aMember.Region.Openings)
            {
                region.AddOpening(modelToDrd.TransformPolyline(polyline));
            }

            // The wall's own Height is the first value of the region attribute.
            aMember.ReplaceAttribute(new DRDRegion3D(aMember.Height, region, aMember.HasModeling));
        }

        internal static void ExportBearingPlate(IDRModel2D aDrModel, BearingPlate2D aMember)
        {
            if (aMember == null)
                return;
            if (aMember.HasAttribute<DRDRegion3D>())
            {
                var attribute = aMember.GetAttribute<DRDRegion3D>();
                if (attribute != null)
                    aMember.AttachOwnerForXmlOnly(attribute);
            }

            var modelToDrd = CreateAxisTransform();
            var region = new Region3D();
            region.Outline = modelToDrd.TransformPolyline(aMember.Region.Outline);

            // This is the default value, used when there are no host parts or when every host part
            // is bearing.
            double s = 0.2;

            var hostMemberParts = aMember.GetHostMemberParts(aDrModel);
            if (hostMemberParts != null)
            {
                // The Any check is needed because Max on an empty sequence of doubles throws.
                // Example: non-bearing hosts of height 0.3 and 0.5 plus a bearing host of 0.8 give
                // s = 0.5.
                if (hostMemberParts.Any(m => !m.IsBearing))
                {
                    s = hostMemberParts.Where(m => !m.IsBearing).Max(m => m.Height);
                }
            }

            // Only the outline is exported; the plate's openings are not copied into the region.
            aMember.ReplaceAttribute(new DRDRegion3D(s, region, aMember.HasModeling));
        }

        internal static void ExportPointSupport(IDRModel2D aDrModel, PointSupport2D aMember)
        {
            if (aMember == null)
                return;

            if (aMember.HasAttribute<DRDPointSupport3D>())
            {
                var attribute = aMember.GetAttribute<DRDPointSupport3D>();
                if (attribute != null)
                    aMember.AttachOwnerForXmlOnly(attribute);
            }

            var modelToDrd = CreateAxisTransform();
            var drdPointSupport = aMember;
            var matrix = modelToDrd;
            // The X and Y of the 2D position form a 3D point at z = 0, which is then transformed
            // like the wall outlines.
            var point1 = aMember.Position.ToPoint();
            double x1 = point1.X;
            point1 = aMember.Position.ToPoint();
            var point3D1 = matrix.TransformPoint(new Point3D(x1, point1.Y, 0.0));
            // Direction, both sizes and the X/Y/Z values are copied unchanged; only the position
            // goes through the transform.
            drdPointSupport.ReplaceAttribute(new DRDPointSupport3D(point3D1, aMember.Direction, aMember.Size1, aMember.Size2, aMember.X, aMember.Y, aMember.Z, aMember.HasModeling));
        }

        internal static void ExportDistributedPointSupport(IDRModel2D aDrModel, DistributedPointSupport2D aMember)
        {
            if (aMember == null)
                return;

            if (aMember.HasAttribute<DRDDistributedPointSupport3D>())
            {
                var attribute = aMember.GetAttribute<DRDDistributedPointSupport3D>();
                if (attribute != null)
                    aMember.AttachOwnerForXmlOnly(attribute);
            }

            var modelToDrd = CreateAxisTransform();
            var atributeDrd = aMember;
            var matrix = modelToDrd;
            var point1 = aMember.Position.ToPoint();
            double x1 = point1.X;
            point1 = aMember.Position.ToPoint();
            // The position is mapped the same way as for a point support.
            var point3D1 = matrix.TransformPoint(new Point3D(x1, point1.Y, 0.0));
            // This differs from the point-support attribute only in that the member's Type and
            // Width are also passed.
            atributeDrd.ReplaceAttribute(new DRDDistributedPointSupport3D(point3D1, aMember.Type, aMember.Width, aMember.Direction, aMember.Size1, aMember.Size2, aMember.X, aMember.Y, aMember.Z, aMember.HasModeling));
        }

        internal static void ExportLineSupport(IDRModel2D aDrModel, LineSupport2D aMember)
        {
            if (aMember == null)
                return;

            if (aMember.HasAttribute<DRDLineSupport3D>())
            {
                var attribute = aMember.GetAttribute<DRDLineSupport3D>();
                if (attribute != null)
                    aMember.AttachOwnerForXmlOnly(attribute);
            }

            var modelToDrd = CreateAxisTransform();
            // The contact line is split into fractions, grouped per host segment of the model's
            // member parts.
            var hostSegmentToFractions = aMember.ContactLine.GetHostSegmentToFractions(aDrModel.MemberParts);
            if (hostSegmentToFractions != null)
            {
                if (hostSegmentToFractions.Count > 0)
                {
                    var polylines = new List<IPolyLine3D>();
                    foreach (var keyValuePair in hostSegmentToFractions)
                    {
                        // Host segments with no fractions add nothing.
                        if (keyValuePair.Value.Count <= 0)
                            continue;
                        foreach (var connectionLineSegment in keyValuePair.Value)
                        {
                            // Each fraction becomes a polyline made of one straight segment from
                            // its Start to its End.
                            var polyline2D = new PolyLine2D();
                            polyline2D.StartPoint = (Point)connectionLineSegment.Start;
                            IList<ISegment2D> segments = polyline2D.Segments;
                            var lineSegment2D = new LineSegment2D();
                            lineSegment2D.EndPoint = (Point)connectionLineSegment.End;
                            segments.Add(lineSegment2D);
                            // Fractions with a length within 0.001 of zero are dropped, so
                            // degenerate pieces never reach the attribute.
                            if (!polyline2D.Length.IsZero(0.001))
                                polylines.Add(modelToDrd.TransformPolyline(polyline2D));
                        }
                    }

                    // If the fractions are null or empty, or every piece was dropped, no new
                    // attribute is set, and any earlier attribute stays in place after being
                    // re-attached above.
                    if (polylines.Count > 0)
                        aMember.ReplaceAttribute(new DRDLineSupport3D(polylines, aMember.Direction, aMember.Size1, aMember.Size2, aMember.X, aMember.Y, aMember.Z, aMember.HasModeling));
                }
            }
        }

        internal static void ExportPointLoadImpulse(IDRModel2D aDrModel, PointLoadImpulse2D aMember)
        {
            if (aMember == null)
                return;

            if (aMember.HasAttribute<DRDPointLoadImpulse3D>())
            {
                var attribute = aMember.GetAttribute<DRDPointLoadImpulse3D>();
                if (attribute != null)
                    aMember.AttachOwnerForXmlOnly(attribute);
            }

            var modelToDrd = CreateAxisTransform();
            var point1 = aMember.Position.ToPoint();
            double x1 = point1.X;
            point1 = aMember.Position.ToPoint();
            var point3D1 = modelToDrd.TransformPoint(new Point3D(x1, point1.Y, 0.0));
            DRDPointLoadImpulse3D attribute1;
            // A non-moment load places the impulse in the last three values and zeros in the first
            // three. Example: impulse (1, 2, 3) gives (0, 0, 0, 1, 2, 3).
            if (aMember.LoadType != LoadType.Moment)
            {
                var loadDirection = aMember.LoadDirection;
                var point3D2 = point3D1;
                double nullable1 = 0.0;
                double nullable2 = 0.0;
                double nullable3 = 0.0;
                LoadImpulse loadImpulse = aMember.LoadImpulse;
                double x2 = loadImpulse.X;
                double y2 = aMember.LoadImpulse.Y;
                double z = aMember.LoadImpulse.Z;
                attribute1 = new DRDPointLoadImpulse3D(loadDirection, point3D2, nullable1, nullable2, nullable3, x2, y2, z, aMember.HasModeling);
            }
            else
            {
                // A moment load swaps the slots. Example: impulse (1, 2, 3) gives (1, 2, 3, 0, 0,
                // 0).
                var loadDirection = aMember.LoadDirection;
                var point3D2 = point3D1;
                LoadImpulse loadImpulse = aMember.LoadImpulse;
                double x2 = loadImpulse.X;
                double y2 = aMember.LoadImpulse.Y;
                loadImpulse = aMember.LoadImpulse;
                double z = loadImpulse.Z;
                attribute1 = new DRDPointLoadImpulse3D(loadDirection, point3D2, x2, y2, z, 0.0, 0.0, 0.0, aMember.HasModeling);
            }

            // Both branches assign attribute1, so it is always set before the replace.
            aMember.ReplaceAttribute(attribute1);
        }
    }
}
