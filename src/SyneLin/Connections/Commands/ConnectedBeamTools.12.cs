/*
 * Builds the centre-line model of a connected beam's cross-section. Four section names, matched
 * case-insensitively, get geometry built by hand from the dimensions in param, and for them the
 * out crossSection stays null. Any other name is looked up through the script context; a
 * placeholder then gets a fixed rectangle, and any other result is converted by the model factory.
 * Each shape is a set of CenterLineSegment paths that carry a thickness, plus CenterLineLink
 * entries that join one segment to another, all collected on one CssCenterLine.
 */
using System;
using System.Windows;

using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.ServicesCommon;
using CI.Common;

namespace SyneLin.Connections.Commands
{
    public static partial class ConnectedBeamTools
    {
        /// <summary>
        /// Only the fall-through path assigns crossSection, so callers get null for the four
        /// hand-built names and also when the lookup finds nothing.
        /// </summary>
        internal static ICssCenterLine BuildConnectedBeamCenterLine(IScriptExecutionContext scriptContext, ICreateSegmentParam param, out ICrossSection crossSection)
        {
            var axis = new CssCenterLine();
            crossSection = null;
            // Coordinates put CssHeight along X and CssWidth along Y. For example, height 100 and
            // width 80 give flanges from X -50 to 50 at Y -40 and +40, and a web at X 0.
            if (string.Equals(param.Section, "HEA 100", StringComparison.OrdinalIgnoreCase))
            {
                var l1 = new PolyLine2D();
                l1.StartPoint = new Point(-0.5 * param.CssHeight, -0.5 * param.CssWidth);
                var seg = new LineSegment2D();
                seg.EndPoint = new Point(0.5 * param.CssHeight, -0.5 * param.CssWidth);
                l1.Segments.Add(seg);

                var part1 = new CenterLineSegment();
                part1.Thickness = param.FlangeThickness;
                part1.Type = CenterLineSegmentType.BottomFlange;
                part1.Path = l1;
                axis.Segments.Add(part1);

                var l2 = new PolyLine2D();
                l2.StartPoint = new Point(-0.5 * param.CssHeight, 0.5 * param.CssWidth);
                seg = new LineSegment2D();
                seg.EndPoint = new Point(0.5 * param.CssHeight, 0.5 * param.CssWidth);
                l2.Segments.Add(seg);

                var part2 = new CenterLineSegment();
                part2.Thickness = param.FlangeThickness;
                part2.Type = CenterLineSegmentType.TopFlange;
                part2.Path = l2;
                axis.Segments.Add(part2);

                var l3 = new PolyLine2D();
                // The web runs from the top edge (+CssWidth/2) down to the bottom edge.
                l3.StartPoint = new Point(0, 0.5 * param.CssWidth);
                seg = new LineSegment2D();
                seg.EndPoint = new Point(0, -0.5 * param.CssWidth);
                l3.Segments.Add(seg);

                var part3 = new CenterLineSegment();
                part3.Thickness = param.Thickness;
                part3.Type = CenterLineSegmentType.Web;
                part3.Path = l3;
                axis.Segments.Add(part3);

                // Both links attach the web as Segment1 with Coefficient 0.5. Only Factor2
                // differs: it is 1 for the bottom flange and 0 for the top one.
                var link = new CenterLineLink();
                link.Coefficient = 0.5;
                link.Segment2 = part1;
                link.Factor2 = 1;
                link.Segment1 = part3;
                axis.Links.Add(link);

                link = new CenterLineLink();
                link.Coefficient = 0.5;
                link.Segment2 = part2;
                link.Factor2 = 0;
                link.Segment1 = part3;
                axis.Links.Add(link);

                return axis;
            }

            if (string.Equals(param.Section, "IPE 100", StringComparison.OrdinalIgnoreCase))
            {
                var l1 = new PolyLine2D();
                l1.StartPoint = new Point(-0.5 * param.CssHeight, -0.5 * param.CssWidth);
                var seg = new LineSegment2D();
                seg.EndPoint = new Point(0.5 * param.CssHeight, -0.5 * param.CssWidth);
                l1.Segments.Add(seg);

                var part1 = new CenterLineSegment();
                part1.Thickness = param.FlangeThickness;
                part1.Type = CenterLineSegmentType.BottomFlange;
                part1.Path = l1;
                axis.Segments.Add(part1);

                var l2 = new PolyLine2D();
                l2.StartPoint = new Point(-0.5 * param.CssHeight, 0.5 * param.CssWidth);
                seg = new LineSegment2D();
                seg.EndPoint = new Point(0.5 * param.CssHeight, 0.5 * param.CssWidth);
                l2.Segments.Add(seg);

                var part2 = new CenterLineSegment();
                part2.Thickness = param.FlangeThickness;
                part2.Type = CenterLineSegmentType.TopFlange;
                part2.Path = l2;
                axis.Segments.Add(part2);

                var l3 = new PolyLine2D();
                // Unlike the HEA branch, the web sits at X = -CssHeight/2, the start end of both
                // flanges, and runs from bottom to top, so the shape is open on the +X side.
                l3.StartPoint = new Point(-0.5 * param.CssHeight, -0.5 * param.CssWidth);
                seg = new LineSegment2D();
                seg.EndPoint = new Point(-0.5 * param.CssHeight, 0.5 * param.CssWidth);
                l3.Segments.Add(seg);

                var part3 = new CenterLineSegment();
                part3.Thickness = param.Thickness;
                part3.Type = CenterLineSegmentType.Web;
                part3.Path = l3;
                axis.Segments.Add(part3);

                // Here Coefficient is 0.0, and Factor2 is 0 for the bottom flange and 1 for the
                // top one, the reverse of the HEA branch.
                var link = new CenterLineLink();
                link.Coefficient = 0.0;
                link.Segment2 = part1;
                link.Factor2 = 0;
                link.Segment1 = part3;
                axis.Links.Add(link);

                link = new CenterLineLink();
                link.Coefficient = 0.0;
                link.Segment2 = part2;
                link.Factor2 = 1;
                link.Segment1 = part3;
                axis.Links.Add(link);

                return axis;
            }

            // Builds only two straight parts, a top flange at Y = +CssWidth/2 and a web at X = 0
            // running from bottom to top, joined by a single link. No arc segments are created.
            if (string.Equals(param.Section, "Circle", StringComparison.OrdinalIgnoreCase))
            {
                var l1 = new PolyLine2D();
                l1.StartPoint = new Point(-0.5 * param.CssHeight, 0.5 * param.CssWidth);
                var seg = new LineSegment2D();
                seg.EndPoint = new Point(0.5 * param.CssHeight, 0.5 * param.CssWidth);
                l1.Segments.Add(seg);

                var part1 = new CenterLineSegment();
                part1.Thickness = param.FlangeThickness;
                part1.Type = CenterLineSegmentType.TopFlange;
                part1.Path = l1;
                axis.Segments.Add(part1);

                var l2 = new PolyLine2D();
                l2.StartPoint = new Point(0, -0.5 * param.CssWidth);
                seg = new LineSegment2D();
                seg.EndPoint = new Point(0, 0.5 * param.CssWidth);
                l2.Segments.Add(seg);

                var part2 = new CenterLineSegment();
                part2.Thickness = param.Thickness;
                part2.Type = CenterLineSegmentType.Web;
                part2.Path = l2;
                axis.Segments.Add(part2);

                var link = new CenterLineLink();
                link.Coefficient = 0.5;
                link.Segment2 = part1;
                link.Factor2 = 1;
                link.Segment1 = part2;
                axis.Links.Add(link);

                return axis;
            }

            if (string.Equals(param.Section, "Polygon", StringComparison.OrdinalIgnoreCase))
            {
                // Both semi-axes are reduced by half the wall thickness so the polygon sits
                // mid-wall. For example, CssHeight 200 and Thickness 10 give xx = 95.
                var xx = 0.5 * (param.CssHeight - param.Thickness);
                var yy = 0.5 * (param.CssWidth - param.Thickness);
                // The polygon has twelve chords of an ellipse, each spanning 30 degrees, so chord
                // i runs from angle 30·i to 30·(i+1) degrees.
                var n = 12;
                var fi = 2 * Math.PI / n;
                for (int i = 0; i < n; i++)
                {
                    var fi1 = fi * i;
                    var fi2 = fi * (i + 1);

                    var l1 = new PolyLine2D();
                    l1.StartPoint = new Point(xx * Math.Cos(fi1), yy * Math.Sin(fi1));
                    var seg = new LineSegment2D();
                    seg.EndPoint = new Point(xx * Math.Cos(fi2), yy * Math.Sin(fi2));
                    l1.Segments.Add(seg);

                    var part = new CenterLineSegment();
                    // Every chord is typed Web but takes FlangeThickness, while the offset above
                    // uses Thickness.
                    part.Thickness = param.FlangeThickness;
                    part.Type = CenterLineSegmentType.Web;
                    part.Path = l1;
                    axis.Segments.Add(part);

                    // Indexing axis.Segments by i works only because axis starts empty, so the
                    // list index equals the loop index. Chord 0 has no predecessor, so links start
                    // at i = 1.
                    if (i > 0)
                    {
                        var link = new CenterLineLink();
                        link.Coefficient = 1.0;
                        link.Segment2 = axis.Segments[i - 1];
                        link.Factor2 = 0;
                        link.Segment1 = axis.Segments[i];
                        axis.Links.Add(link);
                    }
                }

                // The closing link ties chord 0 to chord 11, giving 12 links for 12 chords. Chord
                // 11 ends at angle 2π, which matches the start of chord 0 only up to
                // floating-point rounding.
                var link2 = new CenterLineLink();
                link2.Coefficient = 1.0;
                link2.Segment2 = axis.Segments[n - 1];
                link2.Factor2 = 0;
                link2.Segment1 = axis.Segments[0];
                axis.Links.Add(link2);

                return axis;
            }

            // The lookup runs only for names not matched above. Its result is returned through the
            // out parameter even when a placeholder rectangle replaces the geometry.
            crossSection = scriptContext.GetCrossSection(param.Section, param.Material);
            if (param.IsPlaceholder)
            {
                // A placeholder gets a fixed rectangle that does not depend on param, added to the
                // still-empty axis.
                var rectangle = new Rectangle2D(20, 0.02, true);
                axis.AddRectangle(rectangle);
                return axis;
            }
            try
            {
                // A null lookup skips the conversion and falls through to return the empty axis,
                // with no warning logged.
                if (crossSection != null)
                return Connections.ModelFactory.CssCenterLine(crossSection);
            }
            catch (NotImplementedException)
            {
                // Only NotImplementedException from the factory is caught, and any other exception
                // propagates. crossSection is non-null here because the call is made only when it
                // is. The warning names both the section and param, and an empty centre line is
                // returned so the caller still gets a non-null result.
                scriptContext.Log.ScriptWarning(StringTable.GetParamsStrings(string.Format(StringTable.ParameterInterpolation, crossSection.Name, param.Name)));
                return new CssCenterLine();
            }
            return axis;
        }
    }
}
