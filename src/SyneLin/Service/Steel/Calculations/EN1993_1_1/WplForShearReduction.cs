/*
 * Reduces the plastic section moduli Wpl1 and Wpl2 of a steel cross-section by the shear ratios
 * ro1 and ro2. The entry point picks an overload first by the concrete compound or welded section
 * type, then by the geometry of the first component, and returns zeros for anything else. Each
 * overload uses one of three methods: it subtracts flange and web shares of the stored CssCharact
 * moduli weighted by the ratios, or it rebuilds the section from rectangles scaled by (1 - ro) for
 * SectionModulusCalculator.CalculateWpl, or it applies one shear-area-weighted factor. Many
 * overloads swap the ratios and the axes when CssCharact.Alpha is not within 0.1 of zero.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
	/// <summary>
	/// Every member is static and reads only its arguments, so the overloads share no data and need
	/// no call order.
	/// </summary>
	internal class WplForShearReduction
	{
    /// <summary>
    /// Reduced effective plastic section modulus 
    /// </summary>
    /// <param name="css">Cross-Section</param>
    /// <param name="ro1">Required plastic shear resistance to available </param>
    /// <param name="ro2">Required plastic shear resistance to available </param>
    internal static void GetReducedWpl(ICrossSection css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      if (css is CrossSection2Lt)
      {
        GetReducedWpl(css as CrossSection2Lt, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSection2Lu)
      {
        GetReducedWpl(css as CrossSection2Lu, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSection2Uc)
      {
        GetReducedWpl(css as CrossSection2Uc, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSection2Uo)
      {
        GetReducedWpl(css as CrossSection2Uo, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSection2I)
      {
        GetReducedWpl(css as CrossSection2I, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionBox2I)
      {
        GetReducedWpl(css as CrossSectionBox2I, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionBoxFl)
      {
        GetReducedWpl(css as CrossSectionBoxFl, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionBoxWeb)
      {
        GetReducedWpl(css as CrossSectionBoxWeb, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionWeldedI)
      {
        GetReducedWpl(css as CrossSectionWeldedI, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionWeldedIAsym)
      {
        GetReducedWpl(css as CrossSectionWeldedIAsym, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionWeldedT)
      {
        GetReducedWpl(css as CrossSectionWeldedT, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }

      if (css is CrossSectionBox2L)
      {
        GetReducedWpl(css as CrossSectionBox2L, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionBox2U)
      {
        GetReducedWpl(css as CrossSectionBox2U, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css is CrossSectionBox4L)
      {
        GetReducedWpl(css as CrossSectionBox4L, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      // Reached only by sections not matched above, so Components.Items must hold at least one
      // entry here. Its geometry alone decides the formula.
      var css1 = css.Components.Items[0].Geometry;
      if (css1 is CssSteelShapeIrec)
      {
        GetReducedWpl(css, css1 as CssSteelShapeIrec, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is CssSteelChannel)
      {
        GetReducedWpl(css, css1 as CssSteelChannel, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is CssSteelAngle)
      {
        GetReducedWpl(css, css1 as CssSteelAngle, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is CssSteelCircularHollow)
      {
        GetReducedWpl(css, css1 as CssSteelCircularHollow, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is CssSteelRectangularHollow)
      {
        GetReducedWpl(css, css1 as CssSteelRectangularHollow, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is CssSteelShapeTrec)
      {
        GetReducedWpl(css, css1 as CssSteelShapeTrec, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is Rectangle2D)
      {
        GetReducedWpl(css, css1 as Rectangle2D, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      if (css1 is ShapeO)
      {
        GetReducedWpl(css, css1 as ShapeO, ro1, ro2, out Wpl1, out Wpl2);
        return;
      }
      // Unrecognised geometry gives zero for both moduli rather than the unreduced CssCharact
      // values.
      Wpl1 = 0;
      Wpl2 = 0;
    }

    /// <summary>
    /// The flange share of Wpl1 is both flanges' first moment, FlangeThickness * Width * (Height -
    /// FlangeThickness): two areas at lever arm (Height - FlangeThickness) / 2. It is clamped into
    /// [1e-8, Wpl1], and the web takes the remainder. ro1 scales the flange share and ro2 the web
    /// share on both axes. Example: Width 200, FlangeThickness 10 and Height 300 give a flange
    /// share of 580000. With Wpl1 = 700000 the web share is 120000, so ro1 = 0 and ro2 = 0.5 give
    /// w1 = 640000.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, CssSteelShapeIrec shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      var Wypl_flange = Math.Max(Math.Min(shape.FlangeThickness * shape.Width * (shape.Height - shape.FlangeThickness), css.CssCharact.Wpl1), 1e-8);
      var Wypl_web = Math.Max(css.CssCharact.Wpl1 - Wypl_flange, 1e-8);
      w1 = Math.Max(css.CssCharact.Wpl1 - Wypl_flange * ro1 - Wypl_web * ro2, 1e-10);

      // About the second axis each flange counts Width² * FlangeThickness / 4, giving
      // FlangeThickness * Width * Width / 2 for both. The web keeps whatever of Wpl2 remains,
      // floored at 1e-8.
      var Wzpl_flange = Math.Max(Math.Min(shape.FlangeThickness * shape.Width * (shape.Width / 2), css.CssCharact.Wpl2), 1e-8);
      var Wzpl_web = Math.Max(css.CssCharact.Wpl2 - Wzpl_flange, 1e-8);
      w2 = Math.Max(css.CssCharact.Wpl2 - Wzpl_flange * ro1 - Wzpl_web * ro2, 1e-10);
      Wpl1 = w1;
      Wpl2 = w2;
    }

    /// <summary>
    /// The strong-axis flange share uses only the outstands, Tf * (Width - Tw) * (Depth - Tf), and
    /// the web share is the remainder clamped to zero. The weak-axis modulus is rebuilt from two
    /// rectangles. One is the web, with Depth scaled by 1 - ro2. The other merges both flanges, 2 *
    /// Tf scaled by 1 - ro1, by Width - Tw. Both results are capped so neither exceeds the
    /// unreduced CssCharact value.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, CssSteelChannel shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      List<Rectangle2D> shapes = new List<Rectangle2D>();
      double w1;
      double w2;
      var Wypl_flange = Math.Max(Math.Min(shape.Tf * (shape.Width - shape.Tw) * (shape.Depth - shape.Tf), css.CssCharact.Wpl1), 1e-8);
      var Wypl_web = css.CssCharact.Wpl1 - Wypl_flange;
      if (Wypl_web < 0)
      {
        Wypl_web = 0;
      }
      w1 = Math.Max(css.CssCharact.Wpl1 - Wypl_flange * ro1 - Wypl_web * ro2, 1e-10);
      shapes.Add(new Rectangle2D(shape.Depth * (1 - ro2), shape.Tw, orientationHorizintal: true));
      shapes.Add(new Rectangle2D(shape.Tf * 2 * (1 - ro1), shape.Width - shape.Tw, orientationHorizintal: true));
      w2 = Math.Max(SectionModulusCalculator.CalculateWpl(shapes, out _), 1e-10);
      Wpl1 = Math.Min(w1, css.CssCharact.Wpl1);
      Wpl2 = Math.Min(w2, css.CssCharact.Wpl2);
    }

    /// <summary>
    /// A single factor a, the mean of ro1 and ro2 weighted by the shear areas Av1 and Av2, scales
    /// both moduli. Example: Av1 = Av2 gives a = (ro1 + ro2) / 2, so ro1 = 0.2 and ro2 = 0.4 leave
    /// 70 % of each modulus. If Av1 and Av2 are both zero the division is 0/0, so both outputs are
    /// NaN.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, CssSteelAngle shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      double a =
        (css.CssCharact.Av1 * ro1 + css.CssCharact.Av2 * ro2) / (css.CssCharact.Av1 + css.CssCharact.Av2);
      w1 = css.CssCharact.Wpl1 * (1 - a);
      w2 = css.CssCharact.Wpl2 * (1 - a);
      Wpl1 = w1;
      Wpl2 = w2;
    }

    /// <summary>
    /// Same shear-area-weighted reduction as the angle overload, with no floor or cap.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, CssSteelCircularHollow shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      double a =
        (css.CssCharact.Av1 * ro1 + css.CssCharact.Av2 * ro2) / (css.CssCharact.Av1 + css.CssCharact.Av2);
      w1 = css.CssCharact.Wpl1 * (1 - a);
      w2 = css.CssCharact.Wpl2 * (1 - a);
      Wpl1 = w1;
      Wpl2 = w2;
    }

    /// <summary>
    /// The first share of Wpl1 is two walls of length Width - Thickness at lever arm (Depth -
    /// Thickness) / 2, and it takes ro1. The rest of Wpl1 takes ro2. About the other axis the walls
    /// of length Depth - Thickness form the first share and take ro2, so each pair of walls keeps
    /// the same ratio on both axes. The remainders are not clamped, but each result is floored at
    /// 1e-8.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, CssSteelRectangularHollow shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      var Wypl_first = Math.Max(Math.Min((shape.Width - shape.Thickness) * shape.Thickness * (shape.Depth - shape.Thickness), css.CssCharact.Wpl1), 1e-8);
      var Wypl_second = css.CssCharact.Wpl1 - Wypl_first;

      w1 = Math.Max(css.CssCharact.Wpl1 - Wypl_first * ro1 - Wypl_second * ro2, 1e-8);

      var Wzpl_first = Math.Max(Math.Min((shape.Depth - shape.Thickness) * shape.Thickness * (shape.Width - shape.Thickness), css.CssCharact.Wpl2), 1e-8);
      var Wzpl_second = css.CssCharact.Wpl2 - Wzpl_first;

      w2 = Math.Max(css.CssCharact.Wpl2 - Wzpl_first * ro2 - Wzpl_second * ro1, 1e-8);

      Wpl1 = w1;
      Wpl2 = w2;
    }

    /// <summary>
    /// When Alpha is within 0.1 of zero, Wpl1 is rebuilt from the flange (Width scaled by 1 - ro1)
    /// and the stem (Tw scaled by 1 - ro2, height Height - Tf). Wpl2 is the stored value less ro1
    /// times the flange's own modulus Width² * Tf / 4. Otherwise the ratios trade places, the
    /// rebuilt value feeds Wpl2 and the subtracted one feeds Wpl1. Both are capped at the stored
    /// values and floored at 1e-8.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, CssSteelShapeTrec shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double wplconservative;
      double wplUnconservative;
      IList<Rectangle2D> Rectangle2Ds = new List<Rectangle2D>();
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        Rectangle2Ds.Add(new Rectangle2D(shape.Width * (1 - ro1), shape.Tf, true));
        Rectangle2Ds.Add(new Rectangle2D(shape.Tw * (1 - ro2), shape.Height - shape.Tf, true));

        wplconservative = Math.Max(SectionModulusCalculator.CalculateWpl(Rectangle2Ds, out _), 1e-8);
        wplUnconservative = Math.Max(css.CssCharact.Wpl2 - shape.Width * shape.Tf * shape.Width / 4 * ro1, 1e-8);
        Wpl1 = Math.Min(wplconservative, css.CssCharact.Wpl1);
        Wpl2 = Math.Min(wplUnconservative, css.CssCharact.Wpl2);
      }
      else
      {
        Rectangle2Ds.Add(new Rectangle2D(shape.Width * (1 - ro2), shape.Tf, true));
        Rectangle2Ds.Add(new Rectangle2D(shape.Tw * (1 - ro1), shape.Height - shape.Tf, true));

        wplUnconservative = Math.Max(SectionModulusCalculator.CalculateWpl(Rectangle2Ds, out _), 1e-8);
        wplconservative = Math.Max(css.CssCharact.Wpl1 - shape.Width * shape.Tf * shape.Width / 4 * ro2, 1e-8);
        Wpl1 = Math.Min(wplconservative, css.CssCharact.Wpl1);
        Wpl2 = Math.Min(wplUnconservative, css.CssCharact.Wpl2);
      }
    }

    /// <summary>
    /// The first component is read with an as-cast, so it must be an angle or profile is null. Wpl1
    /// comes from two rectangles. One is 2 * Thickness, scaled by 1 - ro2, by Depth - Thickness.
    /// The other is 2 * Width, scaled by 1 - ro1, by Thickness. Wpl2 is the stored value less the
    /// outstands' first moment a weighted by ro1, less the clamped remainder weighted by ro2.
    /// </summary>
    private static void GetReducedWpl(CrossSection2Lt css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelAngle;
      IList<Rectangle2D> shapes = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        shapes.Add(new Rectangle2D(2 * profile.Thickness * (1 - ro2), profile.Depth - profile.Thickness, true));
        shapes.Add(new Rectangle2D(profile.Width * 2 * (1 - ro1), profile.Thickness, true));
        w1 = SectionModulusCalculator.CalculateWpl(shapes, out var wypl_strong);

        // a is the area of both outstands, (Width - Thickness) * Thickness * 2, times the lever
        // arm DistaceBetweenProfiles / 2 + (Width - Thickness) / 2 + Thickness. Example: Width
        // 100, Thickness 10 and DistaceBetweenProfiles 10 give 1800 * 60 = 108000. With Wpl2 =
        // 150000, ro1 = 0.5 and ro2 = 0, the result is 150000 - 54000 = 96000.
        double a =
          (profile.Width - profile.Thickness) * profile.Thickness * 2 *
          (css.DistaceBetweenProfiles / 2 +
           (profile.Width - profile.Thickness) /
           2 +
           profile.Thickness);
        double w1Weak =
          css.CssCharact.Wpl2 - a;
        // The remainder is clamped to zero so that, when a exceeds the stored modulus, the ro2
        // term cannot turn into an increase.
        if (w1Weak < 0)
        {
          w1Weak = 0;
        }

        w2 =
          css.CssCharact.Wpl2 - a * ro1 - w1Weak * ro2;
      }
      else
      {
        // Alpha not near zero: ro1 and ro2 trade places. The rectangle model gives Wpl2, and the
        // subtraction with the same a gives Wpl1.
        shapes.Add(new Rectangle2D(2 * profile.Thickness * (1 - ro1), profile.Depth - profile.Thickness, true));
        shapes.Add(new Rectangle2D(profile.Width * 2 * (1 - ro2), profile.Thickness, true));
        w2 = SectionModulusCalculator.CalculateWpl(shapes, out _);

        double a =
          (profile.Width - profile.Thickness) * profile.Thickness * 2 *
          (css.DistaceBetweenProfiles / 2 +
           (profile.Width - profile.Thickness) /
           2 +
           profile.Thickness);
        double w1s =
          css.CssCharact.Wpl1 - a;
        if (w1s < 0)
        {
          w1s = 0;
        }

        w1 =
          css.CssCharact.Wpl1 - a * ro2 - w1s * ro1;
      }

      // Only the 1e-8 floor applies here. Unlike in the CrossSection2Lu overload, the
      // rectangle-model value is not capped at the stored modulus.
      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Same scheme as the CrossSection2Lt overload, except that the lever arm in a has no +
    /// Thickness term and the rectangle-model value is capped at the stored modulus.
    /// </summary>
    private static void GetReducedWpl(CrossSection2Lu css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelAngle;
      IList<Rectangle2D> shapes = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        shapes.Add(new Rectangle2D(2 * profile.Thickness * (1 - ro2), profile.Depth - profile.Thickness, true));
        shapes.Add(new Rectangle2D(profile.Width * 2 * (1 - ro1), profile.Thickness, true));
        w1 = SectionModulusCalculator.CalculateWpl(shapes, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
        double a =
          (profile.Width - profile.Thickness) * profile.Thickness * 2 *
          (css.DistaceBetweenProfiles / 2 +
           (profile.Width - profile.Thickness) /
           2);
        double w12 =
          css.CssCharact.Wpl2 - a;
        if (w12 < 0)
        {
          w12 = 0;
        }

        w2 =
          css.CssCharact.Wpl2 - a * ro1 - w12 * ro2;
      }
      else
      {
        shapes.Add(new Rectangle2D(2 * profile.Thickness * (1 - ro1), profile.Depth - profile.Thickness, true));
        shapes.Add(new Rectangle2D(profile.Width * 2 * (1 - ro2), profile.Thickness, true));
        w2 = SectionModulusCalculator.CalculateWpl(shapes, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
        double a =
          (profile.Width - profile.Thickness) * profile.Thickness * 2 *
          (css.DistaceBetweenProfiles / 2 +
           (profile.Width - profile.Thickness) /
           2);
        double w1s =
          css.CssCharact.Wpl1 - a;
        if (w1s < 0)
        {
          w1s = 0;
        }

        w1 =
          css.CssCharact.Wpl1 - a * ro2 - w1s * ro1;
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Two channels give four flange outstands, each Tf * (Width - Tw) at lever arm (Depth - Tf) /
    /// 2, so a = 2 * Tf * (Width - Tw) * (Depth - Tf). a takes ro1, and the clamped rest of Wpl1
    /// takes ro2.
    /// </summary>
    private static void GetReducedWpl(CrossSection2Uc css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelChannel;
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        double a =
          profile.Tf * (profile.Width - profile.Tw) * (profile.Depth - profile.Tf) / 2 * 4;

        var Wypl_web = css.CssCharact.Wpl1 - a;
        if (Wypl_web < 0)
        {
          Wypl_web = 0;
        }


        w1 = css.CssCharact.Wpl1 - a * ro1 - Wypl_web * ro2;

        // c is the same four outstands' first moment about the other axis, with lever arm (Width -
        // Tw) / 2 + DistaceBetweenProfiles / 2 + Tw. Example: Width 80, Tw 6, Tf 10 and
        // DistaceBetweenProfiles 20 give an area of 740 each and an arm of 37 + 10 + 6 = 53, so c
        // = 4 * 740 * 53 = 156880.
        double c =
          (profile.Width - profile.Tw) * profile.Tf *
          ((profile.Width - profile.Tw) / 2 + css.DistaceBetweenProfiles / 2 + profile.Tw) * 4;
        double w2w =
          css.CssCharact.Wpl2 - c;
        if (w2w < 0)
        {
          w2w = 0;
        }

        w2 =
          css.CssCharact.Wpl2 - c * ro1 - w2w * ro2;
      }
      else
      {
        // Alpha not near zero: the two first moments are used with the axes exchanged. The
        // Depth-based one reduces Wpl2 with ro2, the Width-based one reduces Wpl1 with ro2, and
        // the clamped remainders take ro1.
        double c =
          profile.Tf * (profile.Width - profile.Tw) * (profile.Depth - profile.Tf) / 2 * 4;

        var w2s = css.CssCharact.Wpl2 - c;
        if (w2s < 0)
        {
          w2s = 0;
        }


        w2 = css.CssCharact.Wpl2 - c * ro2 - w2s * ro1;
        double a =
          (profile.Width - profile.Tw) * profile.Tf *
          ((profile.Width - profile.Tw) / 2 + css.DistaceBetweenProfiles / 2 + profile.Tw) * 4;
        var Wypl_web = css.CssCharact.Wpl1 - a;
        if (Wypl_web < 0)
        {
          Wypl_web = 0;
        }

        w1 = css.CssCharact.Wpl1 - a * ro2 - Wypl_web * ro1;
      }

      // Only the floor applies; neither result of this overload is capped at the stored moduli.
      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Same structure as the CrossSection2Uc overload, but the strong-axis flange term uses the
    /// full Width and the weak-axis lever arm has no + Tw term.
    /// </summary>
    private static void GetReducedWpl(CrossSection2Uo css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelChannel;
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        double a =
          profile.Tf * profile.Width * (profile.Depth - profile.Tf) / 2 * 4;

        var Wypl_web = css.CssCharact.Wpl1 - a;
        if (Wypl_web < 0)
        {
          Wypl_web = 0;
        }

        w1 = css.CssCharact.Wpl1 - a * ro1 - Wypl_web * ro2;

        double c =
          (profile.Width - profile.Tw) * profile.Tf *
          ((profile.Width - profile.Tw) / 2 + css.DistaceBetweenProfiles / 2) * 4;
        double w2w =
          css.CssCharact.Wpl2 - c;
        if (w2w < 0)
        {
          w2w = 0;
        }

        w2 =
          css.CssCharact.Wpl2 - c * ro1 - w2w * ro2;
      }
      else
      {
        double c =
          profile.Tf * profile.Width * (profile.Depth - profile.Tf) / 2 * 4;

        var w2s = css.CssCharact.Wpl2 - c;
        if (w2s < 0)
        {
          w2s = 0;
        }


        w2 = css.CssCharact.Wpl2 - c * ro2 - w2s * ro1;
        double a =
          (profile.Width - profile.Tw) * profile.Tf *
          ((profile.Width - profile.Tw) / 2 + css.DistaceBetweenProfiles / 2) * 4;
        var Wypl_web = css.CssCharact.Wpl1 - a;
        if (Wypl_web < 0)
        {
          Wypl_web = 0;
        }

        w1 = css.CssCharact.Wpl1 - a * ro2 - Wypl_web * ro1;
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Same share-subtraction scheme as for two channels. The flange first moment a counts four
    /// outstands of width Width - WebThickness, and A2 uses the lever arm Width / 2 +
    /// DistaceBetweenProfiles / 2. Remainders are clamped to zero so they never add back.
    /// </summary>
    private static void GetReducedWpl(CrossSection2I css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelShapeIrec;
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        double a =
          profile.FlangeThickness * (profile.Width - profile.WebThickness) * (profile.Height - profile.FlangeThickness) / 2 * 4;

        double w1w = css.CssCharact.Wpl1 - a;
        if (w1w < 0)
        {
          w1w = 0;
        }

        w1 = css.CssCharact.Wpl1 - a * ro1 - w1w * ro2;

        double A2 =
          (profile.Width - profile.WebThickness) * profile.FlangeThickness *
          (profile.Width / 2 + css.DistaceBetweenProfiles / 2) * 4;
        double w2E =
          css.CssCharact.Wpl2 - A2;
        if (w2E < 0)
        {
          w2E = 0;
        }

        w2 =
          css.CssCharact.Wpl2 - A2 * ro1 - w2E * ro2;
      }
      else
      {
        // Alpha not near zero: A1 reduces Wpl2 with ro2 and a reduces Wpl1 with ro2, while the
        // clamped remainders take ro1.
        double A1 =
          profile.FlangeThickness * (profile.Width - profile.WebThickness) * (profile.Height - profile.FlangeThickness) / 2 * 4;
        double w2w = css.CssCharact.Wpl2 - A1;
        if (w2w < 0)
        {
          w2w = 0;
        }

        w2 = css.CssCharact.Wpl2 - A1 * ro2 - w2w * ro1;
        double a =
          (profile.Width - profile.WebThickness) * profile.FlangeThickness *
          (profile.Width / 2 + css.DistaceBetweenProfiles / 2) * 4;

        double w1s =
          css.CssCharact.Wpl1 - a;
        if (w1s < 0)
        {
          w1s = 0;
        }

        w1 =
          css.CssCharact.Wpl1 - a * ro2 - w1s * ro1;
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Wpl1 comes from two rectangles 2 * Width (scaled by 1 - ro1) by FlangeThickness. Between
    /// them is one rectangle for both webs: 2 * WebThickness, scaled by 1 - ro2, by Height - 2 *
    /// FlangeThickness. The result is capped at the stored Wpl1.
    /// </summary>
    private static void GetReducedWpl(CrossSectionBox2I css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelShapeIrec;
      IList<Rectangle2D> rect2Ds = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro1), profile.FlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.WebThickness * (1 - ro2), profile.Height - 2 * profile.FlangeThickness,
          true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro1), profile.FlangeThickness, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
        // The list is cleared so the weak-axis model does not also contain the three strong-axis
        // rectangles.
        rect2Ds.Clear();
        // Six pieces in list order: outstand, web, two outstands, web, outstand. Each outstand is
        // (Width - WebThickness) / 2 wide with both flanges merged (2 * FlangeThickness, scaled by
        // 1 - ro1). Each web is Height, scaled by 1 - ro2, by WebThickness.
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro1), (profile.Width - profile.WebThickness) / 2,true));
        rect2Ds.Add(new Rectangle2D(profile.Height * (1 - ro2), profile.WebThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro1), (profile.Width - profile.WebThickness) / 2,true));
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro1), (profile.Width - profile.WebThickness) / 2,true));
        rect2Ds.Add(new Rectangle2D(profile.Height * (1 - ro2), profile.WebThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro1), (profile.Width - profile.WebThickness) / 2,true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
      }
      else
      {
        // Alpha not near zero: the same rectangles with ro1 and ro2 exchanged. The three-piece
        // model now gives Wpl2 and the six-piece model gives Wpl1.
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro2), profile.FlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.WebThickness * (1 - ro1), profile.Height - 2 * profile.FlangeThickness,
          true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro2), profile.FlangeThickness, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
        rect2Ds.Clear();
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro2), (profile.Width - profile.WebThickness) / 2, true));
        rect2Ds.Add(new Rectangle2D(profile.Height * (1 - ro1), profile.WebThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro2), (profile.Width - profile.WebThickness) / 2,true));
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro2), (profile.Width - profile.WebThickness) / 2,true));
        rect2Ds.Add(new Rectangle2D(profile.Height * (1 - ro1), profile.WebThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.FlangeThickness * (1 - ro2), (profile.Width - profile.WebThickness) / 2,true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// There is no Alpha test, so ro1 always scales the pieces sized by Width and ro2 those sized
    /// by Depth, on both axes. Both results are capped at the stored moduli.
    /// </summary>
    private static void GetReducedWpl(CrossSectionBox2L css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelAngle;
      List<Rectangle2D> rect2Ds = new List<Rectangle2D>();
      rect2Ds.Add(new Rectangle2D(profile.Width * (1 - ro1), profile.Thickness, true));
      rect2Ds.Add(new Rectangle2D(2 * profile.Thickness * (1 - ro2), profile.Depth - profile.Thickness, true));
      rect2Ds.Add(new Rectangle2D(profile.Width * (1 - ro1), profile.Thickness, true));
      double w1;
      double w2;
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
      rect2Ds.Clear();
      // The second model uses Depth + Thickness for its two outer pieces and Width - 2 * Thickness
      // for the middle one.
      rect2Ds.Add(new Rectangle2D((profile.Depth + profile.Thickness) * (1 - ro2), profile.Thickness, true));
      rect2Ds.Add(new Rectangle2D(2 * profile.Thickness * (1 - ro1), profile.Width - 2 * profile.Thickness, true));
      rect2Ds.Add(new Rectangle2D((profile.Depth + profile.Thickness) * (1 - ro2), profile.Thickness, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);

        Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// A three-piece model gives one modulus: two 2 * Width by Tf rectangles around both webs
    /// merged. A second three-piece model gives the other: a web, the merged flanges 2 * Tf by
    /// (Width - Tw) * 2, and a web. Alpha near zero decides which ratio scales which piece and
    /// which model feeds Wpl1.
    /// </summary>
    private static void GetReducedWpl(CrossSectionBox2U css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[0].Geometry as CssSteelChannel;
      IList<Rectangle2D> rect2Ds = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro1), profile.Tf, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Tw * (1 - ro2), profile.Depth - 2 * profile.Tf, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro1), profile.Tf, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
        rect2Ds.Clear();
        rect2Ds.Add(new Rectangle2D(profile.Depth * (1 - ro2), profile.Tw, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Tf * (1 - ro1), (profile.Width - profile.Tw) * 2, true));
        rect2Ds.Add(new Rectangle2D(profile.Depth * (1 - ro2), profile.Tw, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
      }
      else
      {
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro2), profile.Tf, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Tw * (1 - ro1), profile.Depth - 2 * profile.Tf, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Width * (1 - ro2), profile.Tf, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
        rect2Ds.Clear();
        rect2Ds.Add(new Rectangle2D(profile.Depth * (1 - ro1), profile.Tw, true));
        rect2Ds.Add(new Rectangle2D(2 * profile.Tf * (1 - ro2), (profile.Width - profile.Tw) * 2, true));
        rect2Ds.Add(new Rectangle2D(profile.Depth * (1 - ro1), profile.Tw, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// The angle geometry comes from the third component, so Components must hold at least three
    /// items. Wpl1 loses a1 * ro2 + b1 * ro1, and Wpl2 mirrors this with Width and Depth, and the
    /// ratios, exchanged. There is no Alpha test and no cap, only the 1e-8 floor. Example: Width =
    /// Depth = 100 and Thickness = 10 give a1 = 2 * 10 * 95² = 180500 and b1 = 190 * 10 * 190 =
    /// 361000.
    /// </summary>
    private static void GetReducedWpl(CrossSectionBox4L css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      var profile = css.Components.Items[2].Geometry as CssSteelAngle;



      double a1 = 2 * ((profile.Thickness * (profile.Depth - profile.Thickness / 2) * (profile.Depth - profile.Thickness / 2)));
      double b1 = (2 * profile.Width - profile.Thickness) * profile.Thickness * (profile.Depth * 2 - profile.Thickness);
      double w1 = (css.CssCharact.Wpl1 - a1 * ro2 - b1 * ro1);

      double a2 = 2 * ((profile.Thickness * (profile.Width - profile.Thickness / 2) * (profile.Width - profile.Thickness / 2)));
      double b2 = (2 * profile.Depth - profile.Thickness) * profile.Thickness * (profile.Width * 2 - profile.Thickness);
      double w2 = (css.CssCharact.Wpl2 - a2 * ro1 - b2 * ro2);

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// With Alpha near zero, Wpl1 is modelled from the upper flange, both webs merged (2 *
    /// WebThickness by WebHeight) and the bottom flange. Flanges scale by 1 - ro1 and webs by 1 -
    /// ro2, and the result is capped at the stored Wpl1.
    /// </summary>
    private static void GetReducedWpl(CrossSectionBoxFl css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      IList<Rectangle2D> reccts = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        reccts.Add(new Rectangle2D(css.UpperFlangeWidth * (1 - ro1), css.UpperFlangeThickness, orientationHorizintal: true));
        reccts.Add(new Rectangle2D(2 * css.WebThickness * (1 - ro2), css.WebHeight, true));
        reccts.Add(new Rectangle2D(css.BottomFlangeWidth * (1 - ro1), css.BottomFlangeThickness,orientationHorizintal: true));
        w1 = SectionModulusCalculator.CalculateWpl(reccts, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
        reccts.Clear();
        // a is the overhang of the wider flange past the narrower one on each side. When its size
        // exceeds 0.001, an extra piece is added at each end with the wider flange's thickness:
        // the upper flange if a > 0, the bottom flange if a < 0.
        double a = (css.UpperFlangeWidth - css.BottomFlangeWidth) / 2;

        if (!Extension.IsZero(a, 0.001))
        {
          if (a > 0)
          {
            reccts.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro1), a, orientationHorizintal: true));
          }
          else
          {
            reccts.Add(new Rectangle2D(css.BottomFlangeThickness * (1 - ro1), -a,
              orientationHorizintal: true));
          }
        }
        // temp is the width left on each side after the overhang, a web and half of WebDistance
        // are taken from the narrower flange, so its pieces use both flange thicknesses. Example:
        // flange widths 300 and 260, WebDistance 150 and WebThickness 10 give a = 20 and temp =
        // 45. The pieces 20 + 45 + 10 + 150 + 10 + 45 + 20 sum to 300.
        var temp = (Math.Min(css.UpperFlangeWidth, css.BottomFlangeWidth) - css.WebDistance) / 2 - css.WebThickness;

        reccts.Add(new Rectangle2D((css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro1), temp,
          orientationHorizintal: true));

        // Each web piece spans WebHeight plus both flange thicknesses, all scaled by the web
        // ratio.
        reccts.Add(new Rectangle2D((css.WebHeight + css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro2),
          css.WebThickness, orientationHorizintal: true));
        reccts.Add(new Rectangle2D((css.BottomFlangeThickness + css.UpperFlangeThickness) * (1 - ro1),
          css.WebDistance, orientationHorizintal: true));
        reccts.Add(new Rectangle2D((css.WebHeight + css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro2),
          css.WebThickness, orientationHorizintal: true));
        reccts.Add(new Rectangle2D((css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro1), temp,
          orientationHorizintal: true));
        if (!Extension.IsZero(a, 0.001))
        {
          if (a > 0)
          {
              reccts.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro1), Math.Abs(a),
                  orientationHorizintal: true));
            }
          else
          {
              reccts.Add(new Rectangle2D(css.BottomFlangeThickness * (1 - ro1), Math.Abs(-a),
                  orientationHorizintal: true));
            }
        }

        w2 = SectionModulusCalculator.CalculateWpl(reccts, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
      }
      else
      {
        // Alpha not near zero: the same models with ro1 and ro2 exchanged. The three-piece model
        // now gives Wpl2 and the piece-by-piece model across the width gives Wpl1.
        reccts.Add(new Rectangle2D(css.UpperFlangeWidth * (1 - ro2), css.UpperFlangeThickness,
          orientationHorizintal: true));
        reccts.Add(new Rectangle2D(2 * css.WebThickness * (1 - ro1), css.WebHeight, true));
        reccts.Add(new Rectangle2D(css.BottomFlangeWidth * (1 - ro2), css.BottomFlangeThickness,
          orientationHorizintal: true));
        w2 = SectionModulusCalculator.CalculateWpl(reccts, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
        reccts.Clear();
        double a = (css.UpperFlangeWidth - css.BottomFlangeWidth) / 2;

        if (!Extension.IsZero(a, 0.001))
        {
          if (a > 0)
          {
            reccts.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro2), a, orientationHorizintal: true));
          }
          else
          {
            reccts.Add(new Rectangle2D(css.BottomFlangeThickness * (1 - ro2), -a,
              orientationHorizintal: true));
          }
        }
        var temp = (Math.Min(css.UpperFlangeWidth, css.BottomFlangeWidth) - css.WebDistance) / 2 - css.WebThickness;

        reccts.Add(new Rectangle2D((css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro2), temp,
          orientationHorizintal: true));

        reccts.Add(new Rectangle2D((css.WebHeight + css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro1),
          css.WebThickness, orientationHorizintal: true));
        reccts.Add(new Rectangle2D((css.BottomFlangeThickness + css.UpperFlangeThickness) * (1 - ro2),
          css.WebDistance, orientationHorizintal: true));
        reccts.Add(new Rectangle2D((css.WebHeight + css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro1),
          css.WebThickness, orientationHorizintal: true));
        reccts.Add(new Rectangle2D((css.UpperFlangeThickness + css.BottomFlangeThickness) * (1 - ro2), temp,
          orientationHorizintal: true));
        if (!Extension.IsZero(a, 0.001))
        {
          if (a > 0)
          {
              reccts.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro2), Math.Abs(a),
                  orientationHorizintal: true));
            }
          else
          {
              reccts.Add(new Rectangle2D(css.BottomFlangeThickness * (1 - ro2), Math.Abs(-a),
                  orientationHorizintal: true));
            }
        }

        w1 = SectionModulusCalculator.CalculateWpl(reccts, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Wpl1 is modelled, in list order, from five parts: the upper flange, both webs over
    /// FlangeDistance, the bottom flange widened by both web thicknesses, and both webs over
    /// WebHeight - FlangeDistance - BottomFlangeThickness. Flange pieces scale by 1 - ro1 and web
    /// pieces by 1 - ro2 when Alpha is near zero.
    /// </summary>
    private static void GetReducedWpl(CrossSectionBoxWeb css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      IList<Rectangle2D> rect2Ds = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeWidth * (1 - ro1), css.UpperFlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * css.WebThickness * (1 - ro2), css.FlangeDistance, true));
        rect2Ds.Add(
          new Rectangle2D(css.BottomFlangeWidth * (1 - ro1) + css.WebThickness * (1 - ro1) * 2, css.BottomFlangeThickness,
            true));
        rect2Ds.Add(new Rectangle2D(css.WebThickness * 2 * (1 - ro2),
          css.WebHeight - css.FlangeDistance - css.BottomFlangeThickness, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
        rect2Ds.Clear();

        // The weak-axis model runs across the width. It starts with an upper-flange outstand of
        // (UpperFlangeWidth - BottomFlangeWidth) / 2 - WebThickness. Next is a web column, whose
        // WebHeight and UpperFlangeThickness are each scaled by their own ratio. Then come
        // BottomFlangeWidth with both flange thicknesses and the mirror pieces. Example: flanges
        // 400 and 300 wide with webs 10 thick give outstands of 40, and 40 + 10 + 300 + 10 + 40 =
        // 400.
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro1),
          (css.UpperFlangeWidth - css.BottomFlangeWidth) / 2 - css.WebThickness,
          true));
        rect2Ds.Add(new Rectangle2D(css.WebHeight * (1 - ro2) + css.UpperFlangeThickness * (1 - ro1),
          css.WebThickness, true));
        rect2Ds.Add(new Rectangle2D((css.BottomFlangeThickness + css.UpperFlangeThickness) * (1 - ro1),
          css.BottomFlangeWidth, true));
        rect2Ds.Add(new Rectangle2D(css.WebHeight * (1 - ro2) + css.UpperFlangeThickness * (1 - ro1),
          css.WebThickness, true));
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro1),
          (css.UpperFlangeWidth - css.BottomFlangeWidth) / 2 - css.WebThickness, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);
      }
      else
      {
        // Alpha not near zero: the ratios are exchanged, the first model feeds Wpl2 and the second
        // feeds Wpl1.
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeWidth * (1 - ro2), css.UpperFlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(2 * css.WebThickness * (1 - ro1), css.FlangeDistance, true));
        rect2Ds.Add(
          new Rectangle2D(css.BottomFlangeWidth * (1 - ro2) + css.WebThickness * (1 - ro2) * 2, css.BottomFlangeThickness,
            true));
        rect2Ds.Add(new Rectangle2D(css.WebThickness * 2 * (1 - ro1),
          css.WebHeight - css.FlangeDistance - css.BottomFlangeThickness,
          true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = Math.Min(w2, css.CssCharact.Wpl2);

        rect2Ds.Clear();
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro2),
          (css.UpperFlangeWidth - css.BottomFlangeWidth) / 2 - css.WebThickness,
          true));
        rect2Ds.Add(new Rectangle2D(css.WebHeight * (1 - ro1) + css.UpperFlangeThickness * (1 - ro2),
          css.WebThickness, true));
        rect2Ds.Add(new Rectangle2D((css.BottomFlangeThickness + css.UpperFlangeThickness) * (1 - ro2),
          css.BottomFlangeWidth, true));
        rect2Ds.Add(new Rectangle2D(css.WebHeight * (1 - ro1) + css.UpperFlangeThickness * (1 - ro2),
          css.WebThickness, true));
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeThickness * (1 - ro2),
          (css.UpperFlangeWidth - css.BottomFlangeWidth) / 2 - css.WebThickness, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = Math.Min(w1, css.CssCharact.Wpl1);
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Closed-form moduli replace any reduction of the stored values. Strong axis: two flanges
    /// FlangeThickness * FlangeWidth at lever arm (WebHeight + FlangeThickness) / 2, plus the web's
    /// WebHeight² * WebThickness / 4. The weak axis counts only the flanges, 2 * FlangeThickness *
    /// FlangeWidth² / 4. Example with both ratios 0: FlangeWidth 200, FlangeThickness 10, WebHeight
    /// 280 and WebThickness 8 give w1 = 580000 + 156800 = 736800 and w2 = 200000.
    /// </summary>
    private static void GetReducedWpl(CrossSectionWeldedI css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        w1 = css.FlangeThickness * css.FlangeWidth * (1 - ro1) * (css.WebHeight + css.FlangeThickness) +
             css.WebHeight * css.WebThickness * (1 - ro2) * (css.WebHeight / 4);
        w2 = 2 * css.FlangeThickness * (1 - ro1) * css.FlangeWidth *
             css.FlangeWidth / 4;
      }
      else
      {
        // Alpha not near zero: the strong-axis expression feeds Wpl2 with ro2 on the flanges, and
        // the flange-only expression feeds Wpl1.
        w2 = css.FlangeThickness * css.FlangeWidth * (1 - ro2) * (css.WebHeight + css.FlangeThickness) +
             css.WebHeight * css.WebThickness * (1 - ro1) * (css.WebHeight / 4);
        w1 = 2 * css.FlangeThickness * (1 - ro2) * css.FlangeWidth *
             css.FlangeWidth / 4;
      }

      // Neither value is capped at the stored moduli; only the 1e-8 floor applies.
      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// The rectangle model (upper flange, web, bottom flange) gives one modulus. The other is the
    /// sum of each flange's Width² * Thickness / 4, scaled by the flange ratio, with no web share.
    /// Alpha near zero decides which output each feeds.
    /// </summary>
    private static void GetReducedWpl(CrossSectionWeldedIAsym css, double ro1, double ro2, out double Wpl1,
      out double Wpl2)
    {
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        IList<Rectangle2D> rect2Ds = new List<Rectangle2D>();
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeWidth * (1 - ro1), css.UpperFlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(css.WebThickness * (1 - ro2), css.WebHeight, true));
        rect2Ds.Add(new Rectangle2D(css.BottomFlangeWidth * (1 - ro1), css.BottomFlangeThickness, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w2 = css.UpperFlangeThickness * (1 - ro1) * css.UpperFlangeWidth * css.UpperFlangeWidth / 4 +
             css.BottomFlangeThickness * (1 - ro1) * css.BottomFlangeWidth *
             css.BottomFlangeWidth / 4;
      }
      else
      {
        IList<Rectangle2D> rect2Ds = new List<Rectangle2D>();
        rect2Ds.Add(new Rectangle2D(css.UpperFlangeWidth * (1 - ro2), css.UpperFlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(css.WebThickness * (1 - ro1), css.WebHeight, true));
        rect2Ds.Add(new Rectangle2D(css.BottomFlangeWidth * (1 - ro2), css.BottomFlangeThickness, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        w1 = css.UpperFlangeThickness * (1 - ro2) * css.UpperFlangeWidth * css.UpperFlangeWidth / 4 +
             css.BottomFlangeThickness * (1 - ro2) * css.BottomFlangeWidth *
             css.BottomFlangeWidth / 4;
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// A two-piece model (flange, web) gives one modulus. A three-piece model gives the other:
    /// flange outstands of (FlangeWidth - WebThickness) / 2 on either side of a column of web
    /// height plus flange thickness, each part scaled by its own ratio. Results are floored but not
    /// capped.
    /// </summary>
    private static void GetReducedWpl(CrossSectionWeldedT css, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      IList<Rectangle2D> rect2Ds = new List<Rectangle2D>();
      double w1;
      double w2;
      if (Extension.IsZero(css.CssCharact.Alpha, 0.1))
      {
        rect2Ds.Add(new Rectangle2D(css.FlangeWidth * (1 - ro1), css.FlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(css.WebThickness * (1 - ro2), css.WebHeight, true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        rect2Ds.Clear();
        rect2Ds.Add(new Rectangle2D(css.FlangeThickness * (1 - ro1), (css.FlangeWidth - css.WebThickness) / 2,
          true));
        rect2Ds.Add(new Rectangle2D(css.WebHeight * (1 - ro2) + css.FlangeThickness * (1 - ro1), css.WebThickness,
          true));
        rect2Ds.Add(new Rectangle2D(css.FlangeThickness * (1 - ro1), (css.FlangeWidth - css.WebThickness) / 2,
          true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
      }
      else
      {
        rect2Ds.Add(new Rectangle2D(css.FlangeWidth * (1 - ro2), css.FlangeThickness, true));
        rect2Ds.Add(new Rectangle2D(css.WebThickness * (1 - ro1), css.WebHeight, true));
        w2 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
        rect2Ds.Clear();
        rect2Ds.Add(new Rectangle2D(css.FlangeThickness * (1 - ro2), (css.FlangeWidth - css.WebThickness) / 2,
          true));
        rect2Ds.Add(new Rectangle2D(css.WebHeight * (1 - ro1) + css.FlangeThickness * (1 - ro2), css.WebThickness,
          true));
        rect2Ds.Add(new Rectangle2D(css.FlangeThickness * (1 - ro2), (css.FlangeWidth - css.WebThickness) / 2,
          true));
        w1 = SectionModulusCalculator.CalculateWpl(rect2Ds, out _);
      }

      Wpl1 = Math.Max(w1, 1e-8);
      Wpl2 = Math.Max(w2, 1e-8);
    }

    /// <summary>
    /// Same shear-area-weighted factor as the angle overload. With no floor, a weighted ratio above
    /// 1 makes both moduli negative.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, Rectangle2D shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      double a =
        (css.CssCharact.Av1 * ro1 + css.CssCharact.Av2 * ro2) / (css.CssCharact.Av1 + css.CssCharact.Av2);
      w1 = css.CssCharact.Wpl1 * (1 - a);
      w2 = css.CssCharact.Wpl2 * (1 - a);
      Wpl1 = w1;
      Wpl2 = w2;
    }

    /// <summary>
    /// Same shear-area-weighted factor as the angle and rectangle overloads, with no floor or cap.
    /// </summary>
    private static void GetReducedWpl(ICrossSection css, ShapeO shape, double ro1, double ro2, out double Wpl1, out double Wpl2)
    {
      double w1;
      double w2;
      double a =
        (css.CssCharact.Av1 * ro1 + css.CssCharact.Av2 * ro2) / (css.CssCharact.Av1 + css.CssCharact.Av2);
      w1 = css.CssCharact.Wpl1 * (1 - a);
      w2 = css.CssCharact.Wpl2 * (1 - a);
      Wpl1 = w1;
      Wpl2 = w2;
    }
  }
}
