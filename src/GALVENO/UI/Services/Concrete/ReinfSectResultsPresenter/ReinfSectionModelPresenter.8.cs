/*
 * Draws bar and stirrup annotations into a 2D scene for a reinforced section result view. The bar
 * part collects distinct bar levels for bars tied to model components. For each level it draws
 * lines from x=0 out to a curve from BuildCurvePoints, and GetIntersectionX finds where the curve
 * crosses each height. The stirrup part merges the extents of matched stirrups into one rectangle
 * template from BuildStirrupScene. It copies that template along X at the stirrup spacing within
 * zRb_, then dimensions one spacing.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Media;
  using CI.Geometry2D;
  using CI.SceneDrw2D;
  using IOneStirrup = GALVENO.Services.Concrete.ReinforcedSection.IOneStirrup;
  using IReinfBarBase = GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase;
  using IReinfBarsGroupBase = GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase;
  using IReinforcedSection = GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection;
  using IReinforcedSectModel = GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel;
  using Rect2D = GALVENO.GiCL2D.Rect2D;
  using SetupPresenter = GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter;

  public static partial class ReinfSectionModelPresenter
  {
    static void DrawBarDimensions(IReinforcedSectModel ismc, IReinforcedSection isa, Scene2D scene, SetupPresenter setupPresenter, double zHw_, double zRb_)
    {
      IList<ResultEntry> listPmPos = new List<ResultEntry>();
      Rect2D boundingBox = isa.GetOutlinePolygon().Bounds(0d, -1);
      double hSection = boundingBox.Top - boundingBox.Bottom;
      foreach (IReinfBarsGroupBase groupBase in isa.Reinforcement.ReinfBarsGroups())
      {
        IReinfBarsGroupBase re = groupBase;
        foreach (IReinfBarBase reinfBarBase in re.ReinfBars())
        {
          // A bar is used only when some model component's Comments() equals the bar's Position;
          // bars without a match add nothing.
          var comp = ismc.Components().FirstOrDefault(x => x.Comments() == reinfBarBase.Position);
          if (comp != null)
          {
            double diameter = reinfBarBase.Diameter;
            IdaComPoint2D barPoint = reinfBarBase.Coordinate;
            ResultEntry coupledItem = new ResultEntry(diameter, string.Empty, 1, barPoint.Y, 0d);
            // Entries are deduplicated by exact equality of ZPos and Radius, so repeated bars of
            // one level and size draw their lines once.
            if (listPmPos.FirstOrDefault(x => x.ZPos == coupledItem.ZPos && x.Radius == coupledItem.Radius) == null) listPmPos.Add(coupledItem);
          }
        }
      }
      Scene2D.Pen pen = new Scene2D.Pen(Colors.Black, 0) { Width = -0.001d };
      var pts_1 = BuildCurvePoints(boundingBox.Bottom, boundingBox.Top, hSection, hSection, zRb_, zHw_);
      double pressureMulti = 1.2d * zHw_;
      var pointWithZ = pts_1.OrderBy(x => x.X).LastOrDefault();
      // Every band ends at the same X: the larger of 1.2 times zHw_ and the largest curve X. For
      // example, zHw_=10 with a largest curve X of 9 gives 12.
      double maxX_ = System.Math.Max(pressureMulti, pointWithZ.X);
      foreach (ResultEntry componentModel in listPmPos)
      {
        // Each entry gets two thin edge lines at ZPos plus and minus half Radius, each running
        // from x=0 to where the curve crosses that height.
        double yMult2 = componentModel.ZPos + componentModel.Radius / 2d;
        var yMult2_ = pts_1 != null ? GetIntersectionX(pts_1, yMult2, zHw_) : zHw_;
        scene.Line(new Point(0d, yMult2), new Point(yMult2_, yMult2), pen, null);
        yMult2 = componentModel.ZPos - componentModel.Radius / 2d;
        var yMult2__ = pts_1 != null ? GetIntersectionX(pts_1, yMult2, zHw_) : zHw_;
        ISceneItem vl1 = scene.Line(new Point(0d, yMult2), new Point(yMult2__, yMult2), pen, null);
        // The pen width equals Radius, so this line draws a band as thick as Radius. It runs from
        // the lower edge's crossing out to maxX_.
        ISceneItem vl2 = scene.Line(new Point(yMult2__, componentModel.ZPos), new Point(maxX_, componentModel.ZPos), new Scene2D.Pen(Colors.Black, componentModel.Radius), null);
      }
    }

    static void DrawStirrupDimensions(IReinforcedSectModel ismc, IReinforcedSection isa, Scene2D scene, SetupPresenter setupPresenter, double zRb_)
    {
      // NaN means not yet set. The X extents widen over every matched stirrup that has an outline,
      // while spacing and diameter keep the first such stirrup's values.
      double xLeft = double.NaN, xRight = double.NaN, spacing = double.NaN, diameter = double.NaN;
      foreach (IOneStirrup stirrup in isa.StirrupsLayout.Stirrups())
      {
        if (HasStirrupComponent(stirrup, ismc))
        {
          GALVENO.Geometry2D.IPolyLine2D stirrupBounds = isa.StirrupsLayout.StirrupInnerOutline(stirrup, true);
          if (stirrupBounds != null)
          {
            if (!double.IsNaN(xLeft))
              xLeft = System.Math.Min(xLeft, stirrupBounds.Bounds().Left - stirrup.Diameter / 2d);
            else
              xLeft = stirrupBounds.Bounds().Left - stirrup.Diameter / 2d;
            if (!double.IsNaN(xRight))
              xRight = System.Math.Max(xRight, stirrupBounds.Bounds().Right + stirrup.Diameter / 2d);
            else
              xRight = stirrupBounds.Bounds().Right + stirrup.Diameter / 2d;
            spacing = double.IsNaN(spacing) ? stirrup.Spacing : spacing;
            diameter = double.IsNaN(diameter) ? stirrup.Diameter : diameter;
          }
        }
      }
      // Nothing is drawn if no stirrup qualified or the spacing is about zero; a zero spacing
      // would also stop the loops below from advancing.
      if (double.IsNaN(xLeft) || double.IsNaN(xRight) || double.IsNaN(spacing) || double.IsNaN(diameter) || System.Math.Abs(spacing) < 1e-9) return;
      Scene2D boundaryRectScene = BuildStirrupScene(xLeft, xRight, diameter);
      int copiesNumbers = (int)(zRb_ / spacing);
      // Copies are centred on zRb_/2. If zRb_ is not a whole multiple of spacing, they are offset
      // by half a spacing. For example, zRb_=1, spacing=0.3 and diameter=0.01 give copies at 0.05,
      // 0.35, 0.65 and 0.95.
      double x = (System.Math.Abs(copiesNumbers * spacing - zRb_) < 1e-10) ? zRb_ / 2d : zRb_ / 2d - spacing / 2d;
      var maxX = x;
      while (x > diameter / 2d + 1e-10)
      {
        ISceneItem si = scene.Copy(boundaryRectScene, 1d, 0d, new Point(x, 0d), "", null, "");
        x -= spacing;
      }
      // The second loop walks right from the centre and records the largest placed X in maxX.
      x = (System.Math.Abs(copiesNumbers * spacing - zRb_) < 1e-10) ? zRb_ / 2d : zRb_ / 2d + spacing / 2d;
      while (x < zRb_ - diameter / 2d - 1e-10)
      {
        maxX = System.Math.Max(maxX, x);
        ISceneItem si = scene.Copy(boundaryRectScene, 1d, 0d, new Point(x, 0d), "", null, "");
        x += spacing;
      }
      // One spacing is dimensioned, ending at the rightmost copy and placed at height xLeft.
      if (copiesNumbers > 1)
        DimensionPresenter.DrawDimension(new Point(maxX - spacing, xLeft), new Point(maxX, xLeft), false, scene, setupPresenter.Settings.DimensionPen, System.Math.Max(zRb_, xRight - xLeft), 0d, Scene2D.DimAlign.Horizontal);
    }

    /// <summary>
    /// Builds a rectangle in its own scene so it can be copied, width wide around x=0, spanning
    /// from xLeft to xRight on the Y axis.
    /// </summary>
    static Scene2D BuildStirrupScene(double xLeft,
      double xRight,
      double width)
    {
      Scene2D scene = new Scene2D();
      Scene2D.Pen pen = new Scene2D.Pen(Colors.Black, 0) { Width = -0.001d };
      ISceneItem vl_ = scene.Line(new Point(-width / 2d, xRight), new Point(-width / 2d, xLeft), pen, null);
      ISceneItem hl_ = scene.Line(new Point(-width / 2d, xLeft), new Point(width / 2d, xLeft), pen, null);
      ISceneItem vr_ = scene.Line(new Point(width / 2d, xLeft), new Point(width / 2d, xRight), pen, null);
      ISceneItem hr_ = scene.Line(new Point(width / 2d, xRight), new Point(-width / 2d, xRight), pen, null);
      return scene;
    }

    static double GetIntersectionX(IList<Point> pts, double dist, double mult)
    {
      // The horizontal line y=dist is intersected with a polyline made from the curve points.
      List<Point> pts_ = GeometryTools.IntersectWithLine(GeometryTools.CreatePolyline(pts as List<Point>), false, new Point(0d, dist), new Vector(1d, 0d));
      if (pts_ != null)
      {
        if (pts_.Count > 0)
        {
          // This returns the first crossing with X at most mult. If no crossing qualifies, Find
          // yields a default Point and 0 is returned, while mult is returned only when there are
          // no crossings at all.
          Point pointIn = pts_.Find(x => x.X <= mult);
          return pointIn.X;
        }
      }
      return mult;
    }
  }
}
