/*
 * Computes a fire-design section factor for a steel cross-section: a heated perimeter divided by
 * the area A taken from css.CssCharact. Both static methods switch on CrossSectionType.
 * GetSectionFactorAmV follows the section shape, using the first component's outline length or
 * flange and web sizes. GetSectionFactorApVBoard instead sums straight runs of a box around the
 * section, built from widths, heights, gaps or css.Bounds. When FireExposion is Exposed2SidesOnly,
 * most cases subtract a width term, and types with no case return 0.00001; no state is kept, so
 * calls may come in any order.
 */
using System;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.StructModel.Libraries.CrossSection;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    /// <summary>
    /// Stateless holder for the two section-factor methods; every result is a perimeter over area
    /// in whatever length units the geometry and CssCharact.A share.
    /// </summary>
    internal class AmVCalculator
    {

        /// <summary>
        /// Returns a shape-following perimeter over area for the given section, reduced when only
        /// two sides are exposed; the section type picks both the formula and the cast used, and a
        /// geometry of another type than the case expects makes the explicit cast throw
        /// InvalidCastException.
        /// </summary>
        internal static double GetSectionFactorAmV(ICrossSection css, BasicSteelCheckData checkdata)
        {
            // Each case ends in its own return, so there is no fall-through between formulas;
            // stacked case labels share one formula.
            switch (css.CrossSectionType)
            {
                //CS_IRECT
                case CrossSectionType.fStructuralHSectionRos:
                    // Outline length plus two widths; with outline 1200 and Width 200 this gives
                    // 1600, and the two-sided branch removes exactly the added 400, leaving the
                    // bare outline 1200.
                    var cirec1 = css.Components.Items[0].Geometry.Outline.Length + 2 * ((CssSteelShapeIrec)css.Components.Items[0].Geometry).Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cirec1 -= 2 * ((CssSteelShapeIrec)css.Components.Items[0].Geometry).Width;
                    // A is a double, so a zero area gives Infinity or NaN rather than an
                    // exception.
                    double a1 = css.CssCharact.A;
                    return cirec1 / a1;
                //CS_ANGLE
                case CrossSectionType.bAngleRos:
                    var cangle1 = (CssSteelAngle)css.Components.Items[0].Geometry;
                    // Depth 100, Thickness 10, Width 80 give 2*(110)+160 = 380; two-sided exposure
                    // removes one Width, giving 300.
                    var cangle2 = 2 * (cangle1.Depth + cangle1.Thickness) + 2 * cangle1.Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cangle2 -= cangle1.Width;
                    double a2 = css.CssCharact.A;
                    return cangle2 / a2;
                //CS_CHANNEL
                case CrossSectionType.cChannelRos:
                    var cc1 = (CssSteelChannel)css.Components.Items[0].Geometry;
                    // Depth 200 and Width 75 give 400+300 = 700; two-sided exposure subtracts two
                    // widths, giving 550.
                    var cc2 = 2 * cc1.Depth + 4 * cc1.Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cc2 -= 2 * cc1.Width;
                    double a3 = css.CssCharact.A;
                    return cc2 / a3;
                //CS_OPENANGLES
                case CrossSectionType.cDblUnpnlAnglesRos:
                    var oa1 = (CssSteelAngle)css.Components.Items[0].Geometry;
                    // Four depths and four widths, twice the single-angle count; two-sided
                    // exposure subtracts two widths.
                    var oa2 = 4 * oa1.Depth + 4 * oa1.Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        oa2 -= 2 * oa1.Width;
                    double a4 = css.CssCharact.A;
                    return oa2 / a4;
                //CS_WELDED_IBOX
                case CrossSectionType.iSectionWeldedBox:
                    // The section object itself is cast to its subtype here, not the component
                    // geometry, so the flange and web sizes come from the section's own
                    // properties.
                    var cboxbf1 = (CrossSectionBoxFl)css;
                    var cboxbf2 = cboxbf1.BottomFlangeWidth + 2 * cboxbf1.BottomFlangeThickness + cboxbf1.UpperFlangeWidth + 2 * cboxbf1.UpperFlangeThickness + 2 * cboxbf1.WebHeight;
                    // The two follow-up lines each add one flange's width less two web thicknesses
                    // and the WebDistance, on top of the outer run summed above.
                    cboxbf2 += cboxbf1.BottomFlangeWidth - 2 * cboxbf1.WebThickness - cboxbf1.WebDistance;
                    cboxbf2 += cboxbf1.UpperFlangeWidth - 2 * cboxbf1.WebThickness - cboxbf1.WebDistance;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cboxbf2 -= cboxbf1.UpperFlangeWidth;
                    double a5 = css.CssCharact.A;
                    return cboxbf2 / a5;
                //CS_WELDED_IWEB_BOX
                case CrossSectionType.iSectionWeldedBoxWeb:
                    var cboxbw1 = (CrossSectionBoxWeb)css;
                    // Only the upper flange thickness is counted twice here; the bottom flange
                    // thickness enters through the next line's subtraction instead.
                    var cboxbw2 = cboxbw1.BottomFlangeWidth + cboxbw1.UpperFlangeWidth + 2 * cboxbw1.UpperFlangeThickness + 2 * cboxbw1.WebHeight + 2 * cboxbw1.WebThickness;
                    cboxbw2 += 2 * (cboxbw1.WebHeight - cboxbw1.BottomFlangeThickness - cboxbw1.FlangeDistance);
                    // Adds the upper flange width less two web thicknesses and the bottom flange
                    // width; two-sided exposure then removes one upper flange width.
                    cboxbw2 += cboxbw1.UpperFlangeWidth - 2 * cboxbw1.WebThickness - cboxbw1.BottomFlangeWidth;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cboxbw2 -= cboxbw1.UpperFlangeWidth;
                    double a6 = css.CssCharact.A;
                    return cboxbw2 / a6;
                //CS_WELDED_I
                case CrossSectionType.iSectionWelded:
                    var ciweldedcs = (CrossSectionWeldedI)css;
                    // FlangeWidth 200, FlangeThickness 15, WebHeight 300, WebThickness 10 give
                    // 400+60+600 = 1060, the next line adds 2*(200-10) = 380 for 1440, and
                    // two-sided exposure lowers it to 1240.
                    var ciweldedcs1 = 2 * ciweldedcs.FlangeWidth + 4 * ciweldedcs.FlangeThickness + 2 * ciweldedcs.WebHeight;
                    ciweldedcs1 += 2 * (ciweldedcs.FlangeWidth - ciweldedcs.WebThickness);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        ciweldedcs1 -= ciweldedcs.FlangeWidth;
                    double a7 = css.CssCharact.A;
                    return ciweldedcs1 / a7;
                //CS_WELDED_IASYM
                case CrossSectionType.iSectionWeldedAsym:
                    var wiasym = (CrossSectionWeldedIAsym)css;
                    // Asymmetric I: each flange's width and thickness enter separately, and the
                    // next two lines add each flange width less one web thickness.
                    var wii1 = wiasym.BottomFlangeWidth + wiasym.UpperFlangeWidth + 2 * wiasym.UpperFlangeThickness + 2 * wiasym.WebHeight + 2 * wiasym.BottomFlangeThickness;
                    wii1 += wiasym.BottomFlangeWidth - wiasym.WebThickness;
                    wii1 += wiasym.UpperFlangeWidth - wiasym.WebThickness;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        wii1 -= wiasym.UpperFlangeWidth;
                    double a8 = css.CssCharact.A;
                    return wii1 / a8;
                //CS_DOUBLE_PROFILE
                case CrossSectionType.cPairChannels:
                    // Doubles the first component's outline, so the pair's two profiles are taken
                    // as equal; the two-sided branch casts that geometry to CssSteelShapeIrec.
                    var dp1 = 2 * css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        dp1 -= 2 * ((CssSteelShapeIrec)css.Components.Items[0].Geometry).Width;
                    double a9 = css.CssCharact.A;
                    return dp1 / a9;
                //CS_ANGLE
                case CrossSectionType.cDblAngle:
                case CrossSectionType.cRolledAsym_:
                    // Unlike the doubled cases below, this uses a single outline length; the
                    // two-sided branch subtracts two angle widths.
                    var unpnlAng = css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        unpnlAng -= 2 * ((CssSteelAngle)css.Components.Items[0].Geometry).Width;
                    double a12 = css.CssCharact.A;
                    return unpnlAng / a12;
                //CS_DBL_PNL_ANGLES
                case CrossSectionType.cDblPnlAngles:
                case CrossSectionType.cDblPnlAnglesV:
                    // Doubled outline for the paired angle types, minus two widths when only two
                    // sides are exposed.
                    var d1 = 2 * css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d1 -= 2 * ((CssSteelAngle)css.Components.Items[0].Geometry).Width;
                    double a15 = css.CssCharact.A;
                    return d1 / a15;
                case CrossSectionType.cDoubleRolledChannel:
                case CrossSectionType.cDoubleRolledMChannel:
                    // Same doubling as the paired angles, but the width comes from a channel
                    // geometry cast.
                    var d2 = 2 * css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d2 -= 2 * ((CssSteelChannel)css.Components.Items[0].Geometry).Width;
                    double a16 = css.CssCharact.A;
                    return d2 / a16;
                //CS_SOUND_TUBE
                case CrossSectionType.RoundHollowSection:
                    // The round tube has no exposure branch, so the result is outline over area
                    // whatever FireExposion says.
                    var d3 = css.Components.Items[0].Geometry.Outline.Length;
                    double a10 = css.CssCharact.A;
                    return d3 / a10;
                //CS_IRECT
                case CrossSectionType.bPlateIBuilt:
                case CrossSectionType.iHAtypical:
                    // Single outline with one width removed for two-sided exposure, unlike
                    // fStructuralHSectionRos, which adds and removes two.
                    var hAtypical = css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        hAtypical -= ((CssSteelShapeIrec)css.Components.Items[0].Geometry).Width;
                    double a17 = css.CssCharact.A;
                    return hAtypical / a17;
                //CS_CHANNEL
                case CrossSectionType.cChannel:
                case CrossSectionType.cRolledUPEProfile:
                    // Outline of the first channel component, minus one channel width when only
                    // two sides are exposed.
                    var c1 = css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        c1 -= ((CssSteelChannel)css.Components.Items[0].Geometry).Width;
                    double a18 = css.CssCharact.A;
                    return c1 / a18;
                //CS_RECT_HOLLOW
                case CrossSectionType.bRectHollow:
                    var rect1 = css.Components.Items[0].Geometry.Outline.Length;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                    {
                        var recthollow = (CssSteelRectangularHollow)css.Components.Items[0].Geometry;
                        // Subtracts the straight part of the width only; Width 200 and OuterRadius
                        // 10 remove 200-20 = 180 from the outline.
                        rect1 -= recthollow.Width - 2 * recthollow.OuterRadius;
                    }
                    double a11 = css.CssCharact.A;
                    return rect1 / a11;
                //CS_H_T_sect_ROS
                case CrossSectionType.cPlateHoleT:
                    var ct = (CrossSectionWeldedT)css;
                    // FlangeWidth 150, FlangeThickness 12, WebHeight 200, WebThickness 8 give
                    // 150+24+400+8 = 582, the next line adds 142 for 724, and two-sided exposure
                    // gives 574.
                    var cT = ct.FlangeWidth + 2 * ct.FlangeThickness + 2 * ct.WebHeight + ct.WebThickness;
                    cT += ct.FlangeWidth - ct.WebThickness;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cT -= ct.FlangeWidth;
                    double a19 = css.CssCharact.A;
                    return cT / a19;
                //CS_CIRC
                case CrossSectionType.cRoundBarsCirc:
                case CrossSectionType.cRoundBars:
                    // Round bars use the stored PaintingSurface as the perimeter and ignore
                    // exposure.
                    double ch = css.CssCharact.PaintingSurface;
                    double a20 = css.CssCharact.A;
                    return ch / a20;
                // Tests the first component's geometry type in a fixed order and uses the first
                // match; if none matches, the small fallback value is returned.
                case CrossSectionType.OneComponentCss:
                    if (css.Components.Items[0].Geometry is CssSteelShapeIrec)
                    {
                        var w1 = css.Components.Items[0].Geometry.Outline.Length;
                        if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                            w1 -= ((CssSteelShapeIrec)css.Components.Items[0].Geometry).Width;
                        double A1 = css.CssCharact.A;
                        return w1 / A1;
                    }
                    if (css.Components.Items[0].Geometry is CssSteelChannel)
                    {
                        var w2 = css.Components.Items[0].Geometry.Outline.Length;
                        if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                            w2 -= ((CssSteelChannel)css.Components.Items[0].Geometry).Width;
                        double A2 = css.CssCharact.A;
                        return w2 / A2;
                    }
                    // Plain rectangles and ShapeO geometry use PaintingSurface and, like round
                    // bars, ignore exposure.
                    if (css.Components.Items[0].Geometry is Rectangle2D)
                    {
                        double P3 = css.CssCharact.PaintingSurface;
                        double A3 = css.CssCharact.A;
                        return P3 / A3;
                    }
                    if ((css.Components.Items[0].Geometry is ShapeO))
                    {
                        double P4 = css.CssCharact.PaintingSurface;
                        double A4 = css.CssCharact.A;
                        return P4 / A4;
                    }
                    // A small positive value instead of zero keeps later use of the factor away
                    // from exact zero.
                    return 0.00001;
                //DEFAULT
                default:
                    return 0.00001;
            }
        }

        /// <summary>
        /// Returns a boxed perimeter over area, built from straight overall dimensions instead of
        /// the profile outline; it uses the same case set, two-sided rule and 0.00001 fallback as
        /// GetSectionFactorAmV.
        /// </summary>
        internal static double GetSectionFactorApVBoard(ICrossSection css,BasicSteelCheckData checkdata)
        {
            switch (css.CrossSectionType)
            {
                //CS_IRECT
                case CrossSectionType.fStructuralHSectionRos:
                    var cirec = (CssSteelShapeIrec)css.Components.Items[0].Geometry;
                    // Width 200 and Height 300 give 800+600 = 1400; two-sided exposure removes two
                    // widths, giving 1000.
                    var cirec1 = 4 * cirec.Width + 2 * cirec.Height;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cirec1 -= 2 * cirec.Width;
                    double a1 = css.CssCharact.A;
                    return cirec1 / a1;
                //CS_ANGLE
                case CrossSectionType.bAngleRos:
                    var cangle = (CssSteelAngle)css.Components.Items[0].Geometry;
                    // Same angle formula as the shape-following method, so both factors agree for
                    // this type.
                    var cangle1 = 2 * (cangle.Depth + cangle.Thickness) + 2 * cangle.Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cangle1 -= cangle.Width;
                    double a2 = css.CssCharact.A;
                    return cangle1 / a2;
                //CS_CHANNEL
                case CrossSectionType.cChannelRos:
                    var cc = (CssSteelChannel)css.Components.Items[0].Geometry;
                    var cc1 = 2 * cc.Depth + 4 * cc.Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        cc1 -= 2 * cc.Width;
                    double a3 = css.CssCharact.A;
                    return cc1 / a3;
                //CS_OPENANGLES
                case CrossSectionType.cDblUnpnlAnglesRos:
                    var oa = (CssSteelAngle)css.Components.Items[0].Geometry;
                    var oa1 = 4 * oa.Depth + 4 * oa.Width;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        oa1 -= 2 * oa.Width;
                    double a4 = css.CssCharact.A;
                    return oa1 / a4;
                //CS_WELDED_IBOX
                case CrossSectionType.iSectionWeldedBox:
                    var cb = (CrossSectionBoxFl)css;
                    // The box spans the wider flange; bottom 300, upper 250, flange thicknesses 20
                    // and 15, WebHeight 400 give 600+2*435 = 1470, and two-sided exposure
                    // subtracts 300, giving 1170.
                    var boxbf1 = 2 * Math.Max(cb.BottomFlangeWidth, cb.UpperFlangeWidth) + 2 * (cb.BottomFlangeThickness + cb.UpperFlangeThickness + cb.WebHeight);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        boxbf1 -= Math.Max(cb.UpperFlangeWidth, cb.BottomFlangeWidth);
                    double a5 = css.CssCharact.A;
                    return boxbf1 / a5;
                //CS_WELDED_IWEB_BOX
                case CrossSectionType.iSectionWeldedBoxWeb:
                    var cb1 = (CrossSectionBoxWeb)css;
                    // Only the upper flange's width and thickness enter this box; bottom flange
                    // sizes are not read.
                    var boxbw1 = 2 * cb1.UpperFlangeWidth + 2 * (cb1.UpperFlangeThickness + cb1.WebHeight);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        boxbw1 -= cb1.UpperFlangeWidth;
                    double a6 = css.CssCharact.A;
                    return boxbw1 / a6;
                //CS_WELDED_I
                case CrossSectionType.iSectionWelded:
                    var ci = (CrossSectionWeldedI)css;
                    // Unlike the shape-following variant, no inner flange run is added; two-sided
                    // exposure removes one flange width.
                    var weldedi1 = 2 * ci.FlangeWidth + 4 * ci.FlangeThickness + 2 * ci.WebHeight;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        weldedi1 -= ci.FlangeWidth;
                    double a7 = css.CssCharact.A;
                    return weldedi1 / a7;
                //CS_WELDED_IASYM
                case CrossSectionType.iSectionWeldedAsym:
                    var wia = (CrossSectionWeldedIAsym)css;
                    // Uses the wider flange for the box width, as the welded box case does.
                    var iasym = 2 * Math.Max(wia.BottomFlangeWidth, wia.UpperFlangeWidth) + 2 * wia.UpperFlangeThickness + 2 * wia.WebHeight + 2 * wia.BottomFlangeThickness;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        iasym -= Math.Max(wia.UpperFlangeWidth, wia.BottomFlangeWidth);
                    double a8 = css.CssCharact.A;
                    return iasym / a8;
                //CS_DOUBLE_PROFILE
                case CrossSectionType.cPairChannels:
                    var dpbool = (PairCrossSection)css;
                    var ircet = (CssSteelShapeIrec)css.Components.Items[0].Geometry;
                    // The gap between profiles enters twice as part of the box width; two-sided
                    // exposure removes two widths and the gap once.
                    var d1 = 4 * ircet.Width + 2 * dpbool.DistaceBetweenProfiles + 2 * ircet.Height;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d1 -= 2 * ircet.Width + dpbool.DistaceBetweenProfiles;
                    double a9 = css.CssCharact.A;
                    return d1 / a9;
                //CS_ANGLE
                case CrossSectionType.cDblAngle:
                case CrossSectionType.cRolledAsym_:
                    var clAngle = (CssSteelAngle)css.Components.Items[0].Geometry;
                    // A single angle's box of two widths and two depths, minus one width for
                    // two-sided exposure.
                    var d2 = 2 * clAngle.Width + 2 * clAngle.Depth;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d2 -= clAngle.Width;
                    double a10 = css.CssCharact.A;
                    return d2 / a10;
                //CS_DBL_PNL_ANGLES
                case CrossSectionType.cDblPnlAngles:
                case CrossSectionType.cDblPnlAnglesV:
                    var clAng = (CssSteelAngle)css.Components.Items[0].Geometry;
                    var clAnngle = (PairCrossSection)css;
                    // Paired angles: two depths, four widths and twice the gap; two-sided exposure
                    // subtracts two widths and one gap.
                    var d12 = 2 * clAng.Depth + 4 * clAng.Width + 2 * clAnngle.DistaceBetweenProfiles;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d12 -= 2 * clAng.Width + clAnngle.DistaceBetweenProfiles;
                    double a11 = css.CssCharact.A;
                    return d12 / a11;
                case CrossSectionType.cDoubleRolledChannel:
                case CrossSectionType.cDoubleRolledMChannel:
                    var clAnngle1 = (PairCrossSection)css;
                    var clAng1 = (CssSteelChannel)css.Components.Items[0].Geometry;
                    // Same formula as the paired angles, with sizes read from a channel geometry.
                    var d13 = 2 * clAng1.Depth + 4 * clAng1.Width + 2 * clAnngle1.DistaceBetweenProfiles;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d13 -= 2 * clAng1.Width + clAnngle1.DistaceBetweenProfiles;
                    double a12 = css.CssCharact.A;
                    return d13 / a12;
                //UOCI_TRUBKA
                case CrossSectionType.RoundHollowSection:
                    // The tube's box perimeter is eight radii, a square of side two radii around
                    // the circle.
                    var uocihollow = (CssSteelCircularHollow)css.Components.Items[0].Geometry;
                    // For example, radius 100 gives 800, and 600 when only two sides are exposed.
                    var d3 = uocihollow.Radius * 8;
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d3 -= 2 * uocihollow.Radius;
                    double a17 = css.CssCharact.A;
                    return d3 / a17;
                //CS_IRECT
                case CrossSectionType.bPlateIBuilt:
                case CrossSectionType.iHAtypical:
                    var uociirect = (CssSteelShapeIrec)css.Components.Items[0].Geometry;
                    // Plain box of height and width; two-sided exposure removes one width.
                    var d4 = 2 * (uociirect.Height + uociirect.Width);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d4 -= uociirect.Width;
                    double a13 = css.CssCharact.A;
                    return d4 / a13;
                //CS_CHANNEL
                case CrossSectionType.cChannel:
                case CrossSectionType.cRolledUPEProfile:
                    var uocicc1 = (CssSteelChannel)css.Components.Items[0].Geometry;
                    var d8 = 2 * (uocicc1.Width + uocicc1.Depth);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d8 -= uocicc1.Width;
                    double a18 = css.CssCharact.A;
                    return d8 / a18;
                //CS_RECT_HOLLOW
                case CrossSectionType.bRectHollow:
                    var rectHollow = (CssSteelRectangularHollow)css.Components.Items[0].Geometry;
                    // Unlike the shape-following variant, the full Width is subtracted here, with
                    // no corner radius.
                    var d6 = 2 * (rectHollow.Width + rectHollow.Depth);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d6 -= rectHollow.Width;
                    double a14 = css.CssCharact.A;
                    return d6 / a14;
                //CS_H_T_sect_ROS
                case CrossSectionType.cPlateHoleT:
                    var h_t_ROS_sect = (CrossSectionWeldedT)css;
                    // The box comes from the section's Bounds, but two-sided exposure subtracts
                    // FlangeWidth, not the bounds width.
                    var d7 = 2 * (h_t_ROS_sect.Bounds.Height + h_t_ROS_sect.Bounds.Width);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d7 -= h_t_ROS_sect.FlangeWidth;
                    double a19 = css.CssCharact.A;
                    return d7 / a19;
                //CS_CIRC
                case CrossSectionType.cRoundBarsCirc:
                case CrossSectionType.cRoundBars:
                    // Unlike the shape-following method, round bars here use the bounding box and
                    // do respond to exposure.
                    var d9 = 2 * (css.Bounds.Height + css.Bounds.Width);
                    if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                        d9 -= css.Bounds.Width;
                    double a20 = css.CssCharact.A;
                    return d9 / a20;
                // Same type-test order as the shape-following method; Rectangle2D and ShapeO both
                // use css.Bounds as the box.
                case CrossSectionType.OneComponentCss:
                    if (css.Components.Items[0].Geometry is CssSteelShapeIrec)
                    {
                        var irect = (CssSteelShapeIrec)css.Components.Items[0].Geometry;
                        var v1 = 2 * (irect.Height + irect.Width);
                        if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                            v1 -= irect.Width;
                        double A1 = css.CssCharact.A;
                        return v1 / A1;
                    }
                    if (css.Components.Items[0].Geometry is CssSteelChannel)
                    {
                        var uocicc = (CssSteelChannel)css.Components.Items[0].Geometry;
                        var v2 = 2 * (uocicc.Width + uocicc.Depth);
                        if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                            v2 -= uocicc.Width;
                        double A2 = css.CssCharact.A;
                        return v2 / A2;
                    }
                    if (css.Components.Items[0].Geometry is Rectangle2D)
                    {
                        var uociswb = css.Bounds;
                        var v3 = 2 * (uociswb.Height + uociswb.Width);
                        if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                            v3 -= uociswb.Width;
                        double A3 = css.CssCharact.A;
                        return v3 / A3;
                    }
                    if ((css.Components.Items[0].Geometry is ShapeO))
                    {
                        var uociswb = css.Bounds;
                        var v4 = 2 * (uociswb.Height + uociswb.Width);
                        if (checkdata.FireDesignData.FireExposion == FireExposionType.Exposed2SidesOnly)
                            v4 -= uociswb.Width;
                        double A4 = css.CssCharact.A;
                        return v4 / A4;
                    }
                    // Same small positive fallback as the shape-following method.
                    return 0.00001;
                //DEFAULT
                default:
                    return 0.00001;
            }
        }
    }
}
