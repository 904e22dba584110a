/*
 * Rebuilds the slave cross-section's first component as a parametric shape of the same type as the
 * master's first component geometry. The dimensions are measured from the slave's general outline
 * polygon. ConvertGeneralCss acts only when the slave geometry is exactly Region2D. It reads the
 * outline's bounding extremes, then tests the master geometry's type in a fixed order, and the
 * first match wins. Each branch filters the outline points by coordinate to get widths,
 * thicknesses, haunches or chamfers, assigns a new shape to the slave component and sets the
 * section type to constant.
 */
using CI;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Converts the general geometry of the slave cross-section to the parametric shape type of the master cross-section
        /// </summary>
        public static void ConvertGeneralCss(ICrossSection master, ICrossSection slave)
        {
            #region BIM
            // Only the first component is read. First throws if the slave has no components.
            IRegion2D slaveGeometry = slave.Components.First().Geometry;
            // The test is an exact type comparison, not an is test. A subclass of Region2D, or
            // geometry that is already parametric, skips the whole conversion and the slave stays
            // unchanged.
            if (slaveGeometry.GetType() == typeof(Region2D))
            {
                var masterGeometry = master.Components.First().Geometry;
                // Every branch below works only on the coordinates of this point set. A null
                // polygon returns before any change, and UpdateRectComponents is skipped too.
                IPolygon2D polygon = slaveGeometry.GetPolygons();
                if (polygon == null)
                    return;

                // The whole outline's extremes are shared by most branches: maxY - minY is the
                // depth passed to every profile, and the faces are measured inward from these
                // values. For example, an outline from X -0.15 to 0.15 and Y -0.3 to 0.3 gives a
                // depth of 0.6.
                double minX = polygon.MinBy(x => x.X).X;
                double maxX = polygon.MaxBy(x => x.X).X;
                double minY = polygon.MinBy(x => x.Y).Y;
                double maxY = polygon.MaxBy(x => x.Y).Y;

                // The is tests run top to bottom and stop at the first match. A type listed
                // earlier keeps its own branch even if it also matches a broader type listed
                // later.
                if (masterGeometry is ShapeOval)
                {
                    // These are the points on the bottom face within IsAlmostEqual tolerance.
                    // Their X span is the straight length, so bottom points at X -0.2 and 0.2 give
                    // 0.4. The full Y extent gives the height.
                    IEnumerable<Point> bottomPoints = polygon.Where(x => x.Y.IsAlmostEqual(minY));
                    var ovalComponent = slave.Components.First();
                    double straightLength = bottomPoints.MaxBy(x => x.X).X - bottomPoints.MinBy(x => x.X).X;
                    ovalComponent.Geometry = new ShapeOval(straightLength, Math.Abs(maxY - minY), true);
                    // Every branch that assigns a new shape also sets the section type to
                    // constant. A branch that skips the assignment leaves the type as it was.
                    slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                }
                else
                {
                    // bbox is filled separately inside each rectangle branch. Both reads come from
                    // the same polygon, so width and height describe one box.
                    Rect bbox;
                    // The slab and compression-member checks come before plain Rectangle2D, so
                    // each of these two types gets its own branch rather than the Rectangle2D
                    // branch further down.
                    if (masterGeometry is Rectangle2DSlab)
                    {
                        var slabComponent = slave.Components.First();
                        bbox = polygon.GetBBox();
                        double width = bbox.Width;
                        bbox = polygon.GetBBox();
                        // The bounding box alone sets the size. A box 0.3 wide and 0.5 high
                        // becomes a 0.3 by 0.5 slab.
                        slabComponent.Geometry = new Rectangle2DSlab(width, bbox.Height, true);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is Rectangle2DCompressionMember)
                    {
                        var compMemberComponent = slave.Components.First();
                        bbox = polygon.GetBBox();
                        double width = bbox.Width;
                        bbox = polygon.GetBBox();
                        compMemberComponent.Geometry = new Rectangle2DCompressionMember(width, bbox.Height, true);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is Rectangle2D)
                    {
                        var rectComponent = slave.Components.First();
                        bbox = polygon.GetBBox();
                        double width = bbox.Width;
                        bbox = polygon.GetBBox();
                        rectComponent.Geometry = new Rectangle2D(width, bbox.Height, true);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is Rectangle2DHollow)
                    {
                        // The hollow rectangle is built only from an outline of exactly 11 points.
                        // Any other count leaves both geometry and section type untouched.
                        if (polygon.Count() == 11)
                        {
                            // Each wall is the gap from an outer face to the next distinct
                            // coordinate inward, which is taken as the opening's edge. For
                            // example, minX -0.2 with next larger X -0.18 gives a left wall of
                            // 0.02. The walls are passed as bottom, top, left, right.
                            double left = Math.Abs(minX - polygon.Where(x => x.X > minX).MinBy(x => x.X).X);
                            double right = Math.Abs(maxX - polygon.Where(x => x.X < maxX).MaxBy(x => x.X).X);
                            double top = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                            double bottom = Math.Abs(minY - polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y);
                            var rectHollowComponent = slave.Components.First();
                            bbox = polygon.GetBBox();
                            double width = bbox.Width;
                            bbox = polygon.GetBBox();
                            rectHollowComponent.Geometry = new Rectangle2DHollow(width, bbox.Height, bottom, top, left, right);
                            slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                        }
                    }
                    else if (masterGeometry is ShapeI)
                    {
                        // The outline is split at Y = 0, so the origin has to lie between the
                        // flanges. Points above zero give the top flange width and points below
                        // give the bottom width. Top points from X -0.1 to 0.1 give 0.2.
                        double topWidth = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y > 0.0).MinBy(x => x.X).X);
                        double bottomWidth = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // Each flange thickness is the distance from the outer face to the next
                        // vertex level inward. For example, maxY 0.2 with the next highest Y at
                        // 0.185 gives a top flange of 0.015.
                        double topThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        double bottomThickness = Math.Abs(minY - polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y);
                        // yPosTw repeats that next-highest level. The points found on it are used
                        // for the web measurement.
                        double yPosTw = polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y;
                        IEnumerable<Point> webPoints = polygon.Where(x => x.Y.IsAlmostEqual(yPosTw));
                        double webThickness;
                        // If there are zero or one points at that level, there is no span to
                        // measure, so the top flange width is used instead.
                        if (webPoints == null || webPoints.Count() <= 1)
                        {
                            webThickness = topWidth;
                        }
                        else
                        {
                            // The X span of the points found at the level just below the top face.
                            webThickness = Math.Abs(webPoints.MaxBy(x => x.X).X - webPoints.MinBy(x => x.X).X);
                        }
                        var slaveShapeI = slave.Components.First();
                        // Arguments are top width, bottom width, depth, top thickness, bottom
                        // thickness, web thickness.
                        var shapeI = new ShapeI(topWidth, bottomWidth, Math.Abs(maxY - minY), topThickness, bottomThickness, webThickness);
                        slaveShapeI.Geometry = shapeI;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeIBase)
                    {
                        double topWidth = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y > 0.0).MinBy(x => x.X).X);
                        double bottomWidth = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double topThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        double bottomThickness = Math.Abs(minY - polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y);
                        // Web thickness starts as the narrower flange and both haunches start at
                        // 0.001. Only the four-point case below replaces these values.
                        double webThickness = Math.Min(topWidth, bottomWidth);
                        double topHaunch = 0.001;
                        double bottomHaunch = 0.001;
                        // yPosTwUp and yPosTwLo are the inner flange levels. The points strictly
                        // between them are the candidates for haunch ends on the web.
                        double yPosTwUp = polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y;
                        double yPosTwLo = polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y;
                        List<Point> list = polygon.Where(x => x.Y < yPosTwUp && x.Y > yPosTwLo).ToList();
                        if (list != null)
                        {
                            // Exactly four points between the flange levels are read as haunch
                            // ends. Each haunch height is the distance from a flange level to the
                            // nearest such point, and the web is their X span. For example, levels
                            // 0.18 and -0.18 with points at 0.15 and -0.15 give haunches of 0.03.
                            // Any other count keeps the defaults.
                            if (list.Count() == 4)
                            {
                                topHaunch = Math.Abs(yPosTwUp - list.MaxBy(x => x.Y).Y);
                                bottomHaunch = Math.Abs(yPosTwLo - list.MinBy(x => x.Y).Y);
                                webThickness = Math.Abs(list.MaxBy(x => x.X).X - list.MinBy(x => x.X).X);
                            }
                        }
                        var shapeIbaseComponent = slave.Components.First();
                        var shapeIbase = new ShapeIBase(topWidth, bottomWidth, Math.Abs(maxY - minY), topThickness, bottomThickness, webThickness, topHaunch, bottomHaunch);
                        shapeIbaseComponent.Geometry = shapeIbase;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeL)
                    {
                        // Width runs from the rightmost point above zero to the leftmost point
                        // below it. For example, 0.1 and -0.05 give 0.15.
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // Negating Y makes this the same filter as Y < 0. The X span of these
                        // lower points is passed as the thickness.
                        List<Point> list = polygon.Where(x => -x.Y > 0.0).ToList();
                        double thickness = Math.Abs(list.MaxBy(x => x.X).X - list.MinBy(x => x.X).X);
                        // This measures from the bottom face up to the lowest point with positive
                        // X.
                        double flangeThickness = Math.Abs(minY - polygon.Where(x => x.X > 0.0).MinBy(x => x.Y).Y);
                        var slaveShapeL = slave.Components.First();
                        // Arguments are depth, width, flange thickness, then the thickness taken
                        // from the lower points.
                        slaveShapeL.Geometry = new ShapeL(Math.Abs(maxY - minY), width, flangeThickness, thickness);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeLl)
                    {
                        // This matches the ShapeL branch except that the width's right end only
                        // uses points that have both positive Y and positive X.
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0 && x.X > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        List<Point> list = polygon.Where(x => -x.Y > 0.0).ToList();
                        double thickness = Math.Abs(list.MaxBy(x => x.X).X - list.MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(minY - polygon.Where(x => x.X > 0.0).MinBy(x => x.Y).Y);
                        var slaveShapeLl = slave.Components.First();
                        slaveShapeLl.Geometry = new ShapeLl(Math.Abs(maxY - minY), width, flangeThickness, thickness);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeT)
                    {
                        // Width runs from the rightmost point above zero to the leftmost below it,
                        // so the flange must sit above the origin.
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // MinBy selects by Y, but the X of the chosen points is
                        // subtracted. The web thickness is therefore the horizontal gap between
                        // the lowest point on the right and the lowest point on the left.
                        double webThickness = Math.Abs(polygon.Where(x => x.X > 0.0).MinBy(x => x.Y).X - polygon.Where(x => x.X < 0.0).MinBy(x => x.Y).X);
                        // The highest point below the outer top lies on the flange underside. Its
                        // distance below the outer top gives the flange thickness.
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        var slaveShapeT = slave.Components.First();
                        // Arguments are width, depth, flange thickness, web thickness.
                        ShapeT shapeT = new ShapeT(width, Math.Abs(maxY - minY), flangeThickness, webThickness);
                        slaveShapeT.Geometry = shapeT;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeT1)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // Web thickness is taken below zero: the rightmost point on the positive
                        // side minus the leftmost on the negative side. For example, 0.05 and
                        // -0.05 give 0.1.
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0 && x.X < 0.0).MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        // The haunch keeps 0.001 unless exactly two points lie strictly between
                        // the flange underside and the bottom face.
                        double haunch = 0.001;
                        double yPosTwUp = polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y;
                        List<Point> list = polygon.Where(x => x.Y < yPosTwUp && x.Y > minY).ToList();
                        if (list != null && list.Count() == 2)
                        {
                            // FirstOrDefault takes whichever of the two points comes first in the
                            // outline. The haunch is its drop below the underside, so an underside
                            // at 0.1 and a point at 0.07 give 0.03.
                            haunch = Math.Abs(yPosTwUp - list.FirstOrDefault().Y);
                        }
                        var slaveShapeT1 = slave.Components.First();
                        var shapeT1 = new ShapeT1(width, Math.Abs(maxY - minY), flangeThickness, webThickness, haunch);
                        slaveShapeT1.Geometry = shapeT1;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeT2)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        // The default chamfer is half the flange overhang beyond the web. Width
                        // 0.4 and web 0.1 give 0.15. Two points between the flange underside and
                        // the bottom face replace it.
                        double chamfer = Math.Abs(width - webThickness) / 2.0;
                        double yPosTwUp = polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y;
                        List<Point> list = polygon.Where(x => x.Y < yPosTwUp && x.Y > minY).ToList();
                        if (list != null)
                        {
                            if (list.Count() == 2)
                            {
                                Point point = list.MaxBy(x => x.X);
                                // The chamfer is the horizontal distance from the web face to the
                                // rightmost of the two points. A point at X 0.12 with a 0.1 web
                                // gives 0.12 - 0.05 = 0.07.
                                chamfer = Math.Abs(Math.Abs(point.X) - webThickness / 2.0);
                            }
                        }
                        var slaveShapeT2 = slave.Components.First();
                        ShapeT2 shapeT2 = new ShapeT2(width, Math.Abs(maxY - minY), flangeThickness, webThickness, chamfer);
                        slaveShapeT2.Geometry = shapeT2;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTrev)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // This pairs the rightmost point with positive X and negative Y against
                        // the leftmost point that has positive X or positive Y.
                        double webThickness = Math.Abs(polygon.Where(x => x.X > 0.0 && x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.X > 0.0 || x.Y > 0.0).MinBy(x => x.X).X);
                        // Here the flange is measured from the bottom face, minY, rather than from
                        // maxY as in the upright T branches.
                        double flangeThickness = Math.Abs(minY - polygon.Where(x => x.Y < 0.0 || x.X < 0.0).MinBy(x => x.Y).Y);
                        var slaveShapeTrev = slave.Components.First();
                        slaveShapeTrev.Geometry = new ShapeTrev(width, Math.Abs(maxY - minY), flangeThickness, webThickness);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTrev1)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y > 0.0).MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(minY - polygon.Where(x => x.Y < 0.0 || x.X < 0.0).MinBy(x => x.Y).Y);
                        // This mirrors ShapeT1 upside down. The haunch is measured upward from the
                        // level just above the bottom face, and keeps 0.001 unless exactly two
                        // points lie between that level and the top face.
                        double haunch = 0.001;
                        double yPosTwLo = polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y;
                        List<Point> list = polygon.Where(x => x.Y > yPosTwLo && x.Y < maxY).ToList();
                        if (list != null && list.Count() == 2)
                        {
                            // Whichever of the two points comes first in the outline is used. A
                            // flange top at -0.1 and a point at -0.07 give 0.03.
                            haunch = Math.Abs(list.FirstOrDefault().Y - yPosTwLo);
                        }
                        var slaveShapeTrev1 = slave.Components.First();
                        slaveShapeTrev1.Geometry = new ShapeTrev1(width, Math.Abs(maxY - minY), flangeThickness, webThickness, haunch);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTrev2)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // Web thickness is the X span of the points above zero, so the web must
                        // lie above the origin and the flange below it.
                        double webThickness = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y > 0.0).MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(minY - polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y);
                        // This is the upside-down counterpart of the ShapeT2 chamfer. It starts at
                        // half the overhang, and exactly two points above the flange top replace
                        // it with the rightmost point's distance from the web face.
                        double chamfer = Math.Abs(width - webThickness) / 2.0;
                        double yPosTwLo = polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y;
                        List<Point> list1 = polygon.Where(x => x.Y > yPosTwLo && x.Y < maxY).ToList();
                        if (list1 != null && list1.Count() == 2)
                        {
                            Point point = list1.MaxBy(x => x.X);
                            chamfer = Math.Abs(Math.Abs(point.X) - webThickness / 2.0);
                        }
                        var slaveShapeTrev2 = slave.Components.First();
                        var shapeTrev2 = new ShapeTrev2(width, Math.Abs(maxY - minY), flangeThickness, webThickness, chamfer);
                        slaveShapeTrev2.Geometry = shapeTrev2;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTChamfer1)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        // lowerPoints are the points on the level just above the bottom face.
                        // Their rightmost X is where the chamfer meets the web.
                        double yPosTwLo = polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y;
                        List<Point> lowerPoints = polygon.Where(x => x.Y.IsAlmostEqual(yPosTwLo)).ToList();
                        double yPosTwUp = polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y;
                        List<Point> list = polygon.Where(x => x.Y.IsAlmostEqual(yPosTwUp)).ToList();
                        // Chamfer height is the gap between the level just below the top face and
                        // the level just above the bottom face. For example, 0.15 and 0.05 give
                        // 0.1.
                        double chamferHeight = Math.Abs(yPosTwUp - yPosTwLo);
                        double chamferWidth = 0.001;
                        // With exactly two points on the upper level, the chamfer width is the X
                        // distance from the rightmost of them to the rightmost lower point.
                        // Otherwise it runs from the half-width edge, so width 0.4 and a lower X
                        // of 0.08 give 0.12.
                        if (list != null && list.Count() == 2)
                        {
                            chamferWidth = Math.Abs(list.MaxBy(x => x.X).X - lowerPoints.MaxBy(x => x.X).X);
                        }
                        else
                        {
                            chamferWidth = Math.Abs(width / 2.0 - lowerPoints.MaxBy(x => x.X).X);
                        }
                        var slaveShapeTChamfer1 = slave.Components.First();
                        var shapeTChamfer1 = new ShapeTChamfer1(width, Math.Abs(maxY - minY), flangeThickness, webThickness, chamferHeight, chamferWidth);
                        slaveShapeTChamfer1.Geometry = shapeTChamfer1;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTChamfer2)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y);
                        double yPosTwLo = polygon.Where(x => x.Y > minY).MinBy(x => x.Y).Y;
                        List<Point> lowerPoints = polygon.Where(x => x.Y.IsAlmostEqual(yPosTwLo)).ToList();
                        double yPosTwUp = polygon.Where(x => x.Y < maxY).MaxBy(x => x.Y).Y;
                        List<Point> list1 = polygon.Where(x => x.Y.IsAlmostEqual(yPosTwUp)).ToList();
                        double chamferHeight = Math.Abs(yPosTwUp - yPosTwLo);
                        // The lower chamfer width is the rightmost lower point's distance from the
                        // web face. A lower X of 0.08 with a 0.1 web gives 0.03.
                        double lowerX = Math.Abs(lowerPoints.MaxBy(x => x.X).X);
                        double lowerChamferWidth = Math.Abs(lowerX - webThickness / 2.0);
                        double upperChamferWidth = 0.001;
                        // The upper chamfer width follows the same two-point rule as
                        // ShapeTChamfer1, falling back to half the width minus the rightmost lower
                        // X.
                        if (list1 != null && list1.Count() == 2)
                        {
                            upperChamferWidth = Math.Abs(list1.MaxBy(x => x.X).X - lowerPoints.MaxBy(x => x.X).X);
                        }
                        else
                        {
                            upperChamferWidth = Math.Abs(width / 2.0 - lowerPoints.MaxBy(x => x.X).X);
                        }
                        var slaveShapeTChamfer2 = slave.Components.First();
                        ShapeTChamfer2 shapeTChamfer2 = new ShapeTChamfer2(width, Math.Abs(maxY - minY), flangeThickness, webThickness, chamferHeight, lowerChamferWidth, upperChamferWidth);
                        slaveShapeTChamfer2.Geometry = shapeTChamfer2;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTT)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        // Points below zero with positive X are taken as the right web. Their X
                        // span is the web thickness, and the gap from that web's inner face to the
                        // rightmost point of the left web is webDistance. For example, a right web
                        // from 0.2 to 0.3 and a left web ending at -0.2 give 0.1 and 0.4.
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MinBy(x => x.X).X);
                        double webDistance = Math.Abs(polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MinBy(x => x.X).X - polygon.Where(x => x.Y < 0.0 && x.X < 0.0).MaxBy(x => x.X).X);
                        // Flange thickness is measured from the top face down to the highest point
                        // below zero.
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < 0.0).MaxBy(x => x.Y).Y);
                        var slaveShapeTT = slave.Components.First();
                        ShapeTT shapeTT = new ShapeTT(width, Math.Abs(maxY - minY), flangeThickness, webThickness, webDistance);
                        slaveShapeTT.Geometry = shapeTT;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeTT1)
                    {
                        double width = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        double webThickness = Math.Abs(polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MinBy(x => x.X).X);
                        double webDistance = Math.Abs(polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MinBy(x => x.X).X - polygon.Where(x => x.Y < 0.0 && x.X < 0.0).MaxBy(x => x.X).X);
                        double flangeThickness = Math.Abs(maxY - polygon.Where(x => x.Y < 0.0).MaxBy(x => x.Y).Y);
                        double yPosTwUp = polygon.Where(x => x.Y < 0.0).MaxBy(x => x.Y).Y;
                        // maxXLo is the outer face of the right web. pointBwh is the leftmost
                        // point on that side that lies inside it, and its drop below yPosTwUp is
                        // the haunch height.
                        double maxXLo = polygon.Where(x => x.Y < 0.0 && x.X > 0.0).MaxBy(x => x.X).X;
                        Point pointBwh = polygon.Where(x => x.Y < 0.0 && x.X > 0.0 && x.X < maxXLo).MinBy(x => x.X);
                        double haunchHeight = Math.Abs(yPosTwUp - pointBwh.Y);
                        List<Point> list = polygon.Where(x => x.Y.IsAlmostEqual(pointBwh.Y)).ToList();
                        // The default haunch width is measured from the half-width edge to
                        // pointBwh.
                        double haunchWidth = Math.Abs(width / 2.0 - pointBwh.X);
                        if (list != null)
                        {
                            // When points share pointBwh's level, the haunch width is the distance
                            // from the leftmost of them, and webDistance is reduced by two haunch
                            // widths. For example, a webDistance of 0.4 with a 0.05 haunch leaves
                            // 0.3.
                            if (list.Count() > 0)
                            {
                                haunchWidth = Math.Abs(list.MinBy(x => x.X).X - pointBwh.X);
                                webDistance -= 2.0 * haunchWidth;
                            }
                        }
                        var slaveShapeTT1 = slave.Components.First();
                        slaveShapeTT1.Geometry = new ShapeTT1(width, Math.Abs(maxY - minY), flangeThickness, webThickness, haunchHeight, haunchWidth, webDistance);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeO)
                    {
                        var slaveShapeO = slave.Components.First();
                        // The full X extent is passed, so an outline from -0.15 to 0.15 gives 0.3.
                        slaveShapeO.Geometry = new ShapeO(maxX - minX);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeOHollow)
                    {
                        // An inner outline is used only when the region has exactly one. None or
                        // several leave the thickness at 0.01.
                        IPolyLine2D polyLine2D = slaveGeometry.InternalPolylines == null || slaveGeometry.InternalPolylines.Count() != 1 ? null : slaveGeometry.InternalPolylines.FirstOrDefault();
                        double thickness = 0.01;
                        if (polyLine2D != null && polyLine2D.Curves != null && polyLine2D.Curves.Count() > 0)
                        {
                            // The inner outline's length is treated as a circumference, and
                            // dividing by pi gives the inner diameter. With an outer extent of 0.3
                            // and an inner length of 0.8168, the inner diameter is about 0.26 and
                            // the thickness 0.02.
                            double innerDiameter = polyLine2D.Length() / 3.1415926535897931;
                            thickness = (maxX - minX - innerDiameter) / 2.0;
                        }
                        var slaveShapeOt = slave.Components.First();
                        // Half the outer X extent is passed, for example 0.15 for an extent of
                        // 0.3.
                        slaveShapeOt.Geometry = new ShapeOHollow((maxX - minX) / 2.0, thickness);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeU)
                    {
                        // Width runs from the rightmost point with positive X to the leftmost with
                        // negative X.
                        double width = Math.Abs(polygon.Where(x => x.X > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.X < 0.0).MinBy(x => x.X).X);
                        // The points above zero, other than the outer faces, include the inner
                        // faces of both side walls. The distance from each outer extreme to the
                        // nearest inner face gives that wall's thickness.
                        List<Point> list = polygon.Where(x => x.Y > 0.0 && !x.X.IsAlmostEqual(minX) && !x.X.IsAlmostEqual(maxX)).ToList();
                        double leftThickness = Math.Abs(minX - list.MinBy(x => x.X).X);
                        double rightThickness = Math.Abs(maxX - list.MaxBy(x => x.X).X);
                        // Bottom thickness is measured from the bottom face up to the lowest point
                        // with positive X.
                        double bottomThickness = Math.Abs(minY - polygon.Where(x => x.X > 0.0).MinBy(x => x.Y).Y);
                        var slaveShapeU = slave.Components.First();
                        // Arguments are width, depth, bottom thickness, left thickness, right
                        // thickness.
                        ShapeU shapeU = new ShapeU(width, Math.Abs(maxY - minY), bottomThickness, leftThickness, rightThickness);
                        slaveShapeU.Geometry = shapeU;
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeZ)
                    {
                        // yUp and yLo are the top and bottom levels among points right of zero. p1
                        // and p2 are the first outline points on those levels, and all five
                        // dimensions below come from them. For example, p1 at (0.05, 0.2) with
                        // minX -0.1 gives a top width of 0.15.
                        double yUp = polygon.Where(x => x.X > 0.0).Max(x => x.Y);
                        double yLo = polygon.Where(x => x.X > 0.0).Min(x => x.Y);
                        Point p1 = polygon.Where(x => x.Y.IsAlmostEqual(yUp)).FirstOrDefault();
                        Point p2 = polygon.Where(x => x.Y.IsAlmostEqual(yLo)).FirstOrDefault();
                        // The web is the horizontal gap between p1 and p2. The top flange runs
                        // leftward from p1 and the bottom flange runs rightward from p2.
                        double webThickness = Math.Abs(p2.X - p1.X);
                        double topWidth = Math.Abs(p1.X - minX);
                        double bottomWidth = Math.Abs(maxX - p2.X);
                        double topThickness = Math.Abs(maxY - p1.Y);
                        double bottomThickness = Math.Abs(p2.Y - minY);
                        var slaveShapeZ = slave.Components.First();
                        slaveShapeZ.Geometry = new ShapeZ(Math.Abs(maxY - minY), topWidth, bottomWidth, webThickness, topThickness, bottomThickness);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is ShapeS)
                    {
                        // This matches the ShapeZ branch with the sides swapped. The top width
                        // runs from p1 to the right face, and the bottom width runs from the left
                        // face to p2.
                        double yUp = polygon.Where(x => x.X > 0.0).Max(x => x.Y);
                        double yLo = polygon.Where(x => x.X > 0.0).Min(x => x.Y);
                        Point p1 = polygon.Where(x => x.Y.IsAlmostEqual(yUp)).FirstOrDefault();
                        Point p2 = polygon.Where(x => x.Y.IsAlmostEqual(yLo)).FirstOrDefault();
                        double webThickness = Math.Abs(p1.X - p2.X);
                        double bottomWidth = Math.Abs(p2.X - minX);
                        double topWidth = Math.Abs(maxX - p1.X);
                        double topThickness = Math.Abs(maxY - p1.Y);
                        double bottomThickness = Math.Abs(p2.Y - minY);
                        var slaveShapeS = slave.Components.First();
                        slaveShapeS.Geometry = new ShapeS(Math.Abs(maxY - minY), topWidth, bottomWidth, webThickness, topThickness, bottomThickness);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                    else if (masterGeometry is Trapezoid1)
                    {
                        // The two widths are the X spans of the points above and below zero. The
                        // constructor takes depth first, then the top and bottom widths.
                        double topWidth = Math.Abs(polygon.Where(x => x.Y > 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y > 0.0).MinBy(x => x.X).X);
                        double bottomWidth = Math.Abs(polygon.Where(x => x.Y < 0.0).MaxBy(x => x.X).X - polygon.Where(x => x.Y < 0.0).MinBy(x => x.X).X);
                        var slaveT1 = slave.Components.First();
                        slaveT1.Geometry = new Trapezoid1(Math.Abs(maxY - minY), topWidth, bottomWidth);
                        slave.SetCrossSectionType(CrossSectionType.ConstantSection);
                    }
                }
                // This runs once after whichever branch was taken, including when no master type
                // matched or the hollow rectangle was skipped. It then sees the slave's final
                // geometry.
                slave.UpdateRectComponents();
            }
            #endregion
        }
    }
}
