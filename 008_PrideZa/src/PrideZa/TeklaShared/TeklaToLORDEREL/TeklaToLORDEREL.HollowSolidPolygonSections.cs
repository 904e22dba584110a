/*
 * Converts Tekla library profile parameters into cross-section objects for hollow round, solid
 * round, rectangular polygon and parameter-list profiles. Each builder reads the profile's
 * parameter array by position or by property name and scales each value by 0.001. It writes the
 * resulting web and flange thicknesses back through the ref arguments for the caller and takes its
 * Id from the shared nextParameterId counter. Three builders return a parametric
 * CrossSectionParameter set up through a shape setter, while the polygon builder assembles a
 * closed rectangular outline inside a CrossSectionComponent.
 */
using System;
using System.Collections;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using PrideZa.TeklaShared.Geometry;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    /// <summary>
    /// Contains methods for converting Tekla open api into Lorderel.
    /// </summary>
    public partial class TeklaToLORDEREL
    {
        /// <summary>
        /// Subtype value that selects the four-parameter layout in the hollow builder; every other
        /// subtype is read as a two-parameter profile.
        /// </summary>
        private const int FourParameterHollowSubType = 8002;

        /// <summary>
        /// Derives two thicknesses, a width and a height from the profile parameters and passes
        /// them to SetCircleShape, with the height given twice and a final argument of 0.
        /// </summary>
        private CrossSection BuildHollowSectionCrossSection(LibraryProfileItem profileEntry, Hashtable properties, Material material, ParametricProfileItem profParameters, ProfileItem.ProfileItemSubTypeEnum profileSubType, ref double webThickness, ref double flangeThickness)
        {
            var csp = new CrossSectionParameter();
            csp.Id = nextParameterId++;
            csp.Material = new ReferenceElement(material);
            csp.Name = profileEntry.ProfileName;
            double webHeight = 0, flangeWidth = 0;
            // With subtype 8002 the four parameters map by position: first to flangeThickness,
            // second to webThickness, third to flangeWidth and fourth to webHeight.
            if ((int)profileSubType == FourParameterHollowSubType)
            {
                var h = profParameters.aProfileItemParameters[0] as ProfileItemParameter;
                var b = profParameters.aProfileItemParameters[1] as ProfileItemParameter;
                var tw = profParameters.aProfileItemParameters[2] as ProfileItemParameter;
                var tf = profParameters.aProfileItemParameters[3] as ProfileItemParameter;

                flangeThickness = h.Value * 0.001;
                webThickness = b.Value * 0.001;
                flangeWidth = tw.Value * 0.001;
                webHeight = tf.Value * 0.001;
            }
            else
            {
                // The two-parameter case uses one wall value for both thicknesses and a height of
                // twice the second value. For example, 100 and 5 give thicknesses 0.1, flangeWidth
                // 0.005 and webHeight 0.01.
                double d = 0;
                var p = profParameters.aProfileItemParameters[0] as ProfileItemParameter;
                var tf = profParameters.aProfileItemParameters[1] as ProfileItemParameter;
                d = p.Value * 0.001;
                flangeWidth = tf.Value * 0.001;
                webHeight = 2 * flangeWidth;

                webThickness = d;
                flangeThickness = d;
            }
            csp.SetCircleShape(flangeThickness, webThickness, flangeWidth, webHeight, webHeight, 0);
            return csp;
        }

        /// <summary>
        /// Reads only the first parameter and uses it for both thicknesses and as the single
        /// SetElipticalShape argument. For example, 60 becomes 0.06 for both.
        /// </summary>
        private CrossSection BuildSolidSectionCrossSection(LibraryProfileItem profileEntry, Hashtable properties, Material material, ParametricProfileItem profParameters, ProfileItem.ProfileItemSubTypeEnum profileSubType, ref double webThickness, ref double flangeThickness)
        {
            var csp = new CrossSectionParameter();
            csp.Id = nextParameterId++;
            csp.Material = new ReferenceElement(material);
            csp.Name = profileEntry.ProfileName;
            var netHeight = profParameters.aProfileItemParameters[0] as ProfileItemParameter;
            webThickness = netHeight.Value * 0.001;
            flangeThickness = webThickness;
            csp.SetElipticalShape(flangeThickness);
            return csp;
        }

        /// <summary>
        /// Builds a rectangle centred on the origin, with its width taken from webThickness and its
        /// height from flangeThickness, rather than a parametric shape.
        /// </summary>
        private CrossSection BuildPolygonCrossSection(LibraryProfileItem profileEntry, Hashtable properties, Material material, ParametricProfileItem profParameters, ProfileItem.ProfileItemSubTypeEnum profileSubType, ref double webThickness, ref double flangeThickness)
        {
            var d = profParameters.aProfileItemParameters[0] as ProfileItemParameter;
            var b = profParameters.aProfileItemParameters[1] as ProfileItemParameter;
            // Each of the first two parameters is routed by its property name. If both land on the
            // same thickness, the other one keeps the value the caller passed in.
            if (d.Property == HeightKey)
            {
                flangeThickness = d.Value * 0.001;
            }
            else
            {
                webThickness = d.Value * 0.001;
            }
            if (b.Property == GradeAttributeName)
            {
                webThickness = b.Value * 0.001;
            }
            else
            {
                flangeThickness = b.Value * 0.001;
            }
            SyneLin.OpenModel.Geometry2D.Region2D reg2d = new SyneLin.OpenModel.Geometry2D.Region2D();
            SyneLin.OpenModel.Geometry2D.PolyLine2D pl2d = new SyneLin.OpenModel.Geometry2D.PolyLine2D();
            reg2d.Outline = pl2d;

            // Half-dimensions place the corners symmetrically. For example, web 0.2 and flange 0.3
            // put the corners at x = ±0.1 and y = ±0.15.
            double width = webThickness * 0.5;
            double height = flangeThickness * 0.5;
            //outer contour
            SyneLin.OpenModel.Geometry2D.PolyLine2D outerContour = pl2d;
            // Corners are visited from bottom-left to top-left to top-right to bottom-right, so
            // the outline runs clockwise.
            SyneLin.OpenModel.Geometry2D.Point2D p2d = new SyneLin.OpenModel.Geometry2D.Point2D() { X = -width, Y = -height };
            outerContour.StartPoint = p2d;

            SyneLin.OpenModel.Geometry2D.LineSegment2D seg2d1 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
            SyneLin.OpenModel.Geometry2D.Point2D p2dNext = new SyneLin.OpenModel.Geometry2D.Point2D() { X = -width, Y = height };
            seg2d1.EndPoint = p2dNext;
            pl2d.Segments.Add(seg2d1);

            SyneLin.OpenModel.Geometry2D.LineSegment2D seg2d2 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
            p2dNext = new SyneLin.OpenModel.Geometry2D.Point2D() { X = width, Y = height };
            seg2d2.EndPoint = p2dNext;
            pl2d.Segments.Add(seg2d2);

            SyneLin.OpenModel.Geometry2D.LineSegment2D seg2d3 = new SyneLin.OpenModel.Geometry2D.LineSegment2D();
            p2dNext = new SyneLin.OpenModel.Geometry2D.Point2D() { X = width, Y = -height };
            seg2d3.EndPoint = p2dNext;
            pl2d.Segments.Add(seg2d3);

            // ReferenceEquals compares object identity, not coordinates. The last endpoint is a
            // separate Point2D object, so the segment back to the start point is added here to
            // close the rectangle into four sides.
            if (pl2d.Segments.Count > 0)
            {
                //close outer contour
                if (!ReferenceEquals(pl2d.StartPoint, pl2d.Segments[pl2d.Segments.Count - 1].EndPoint))
                {
                    var lastToFirstSeg = new LineSegment2D();
                    lastToFirstSeg.EndPoint = pl2d.StartPoint;
                    pl2d.Segments.Add(lastToFirstSeg);
                }
            }

            // The outline becomes the single component of the section, at phase 0 and with
            // ThickIfRolled set to 1. The section takes an Id from the same counter used by the
            // parametric builders.
            CssComponent outerRegion = new CssComponent();
            outerRegion.Material = new ReferenceElement(material);
            outerRegion.Phase = 0;
            outerRegion.Geometry = reg2d;
            outerRegion.ThickIfRolled = 1;
            var cssComponent = new CrossSectionComponent();
            cssComponent.Id = nextParameterId++;
            cssComponent.Components.Add(outerRegion);
            cssComponent.Name = profileEntry.ProfileName;

            return cssComponent;
        }

        /// <summary>
        /// Picks dimensions by property name instead of position, so the order of the parameters
        /// does not matter.
        /// </summary>
        private CrossSection BuildParameterListCrossSection(LibraryProfileItem profileEntry, Hashtable properties, Material material, ParametricProfileItem profParameters, ProfileItem.ProfileItemSubTypeEnum profileSubType, ref double webThickness, ref double flangeThickness)
        {
            var csp = new CrossSectionParameter();
            csp.Id = nextParameterId++;
            csp.Material = new ReferenceElement(material);
            csp.Name = profileEntry.ProfileName;

            double dimensionD = 0;
            double dimensionC = 0;
            // Both thicknesses are reset to 0 so that a property the profile lacks yields 0 rather
            // than the caller's earlier value. A repeated property overwrites the earlier one, and
            // unrecognised properties are ignored.
            webThickness = 0;
            flangeThickness = 0;
            foreach (ProfileItemParameter parameter in profParameters.aProfileItemParameters)
            {
                if (parameter.Property == PolyBeam.PolyBeamAttributes.T)
                {
                    flangeThickness = parameter.Value * 0.001;
                    continue;
                }
                if (parameter.Property == PolyBeam.PolyBeamAttributes.W)
                {
                    webThickness = parameter.Value * 0.001;
                    continue;
                }
                if (parameter.Property == "PARAMETER_C")
                {
                    dimensionC = parameter.Value * 0.001;
                    continue;
                }
                if (parameter.Property == "PARAMETER_D")
                {
                    dimensionD = parameter.Value * 0.001;
                    continue;
                }
            }
            // The section is rotated by π radians (180 degrees) before SetPShape receives W, T, C
            // and D in that order.
            csp.CrossSectionRotation = Math.PI;
            csp.SetPShape(webThickness, flangeThickness, dimensionC, dimensionD);
            return csp;
        }
    }
}
