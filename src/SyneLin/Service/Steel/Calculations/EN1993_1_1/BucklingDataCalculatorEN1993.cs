/*
 * Computes EN 1993-1-1 buckling reduction data for steel members and writes every result into the
 * public bckdata object, which callers read after each call. The flexural, torsional and
 * lateral-torsional methods follow the same steps. Each picks a buckling curve letter from the
 * cross-section type and dimensions, maps it to an imperfection factor, derives a non-dimensional
 * slenderness, and reduces it to a factor chi capped at 1. The fire-design variants scale
 * slenderness by sqrt(kyfi/kEfi) and use a yield-dependent factor AlphaFi instead of a curve. The
 * torsional methods read BckCurveZZ, so a flexural call must set it first; their critical forces
 * come from the shared NcrTfCalculator.
 */
using GALVENO.StructModel.Libraries.Material;
using System;
using GALVENO.StructModel.Libraries.CrossSection.Attributes;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    /// <summary>
    /// Besides the result object and the torsional calculator, the class holds no state. Each call
    /// overwrites only the bckdata fields it computes, and every other field keeps the value left
    /// by earlier calls.
    /// </summary>
    class BucklingDataCalculatorEN1993
    {
        /// <summary>
        /// Result store shared by all methods. Flexural methods fill curves, alphas, lambdas, Ncr
        /// and chi per axis; the LTB methods fill the LTB fields; the torsional methods fill NcrT,
        /// NcrTf, lambdaTors and ChiTors.
        /// </summary>
        public BucklingCalcData bckdata = new BucklingCalcData();
        // calculator
        NcrTfEN1993 NcrTfCalculator = new NcrTfEN1993();

        /// <summary>
        /// CalculateBuclingData for flexural buckling
        /// </summary>
        public void GetBucklingCurve(BasicSteelCheckData checkdata, ICrossSection css)
        {
            #region setting of buckling curve
            // Both curves start at 'c'. Any path below that assigns nothing, such as a
            // rectangular-family type whose geometry is neither Rectangle2D nor ShapeO, keeps that
            // value.
            char bckc_yy = 'c', bckc_zz = 'c';
            double tf = 0.0;
            // Selects both axis curves from the section type. Some branches also read dimensions
            // or fy, which comes from checkdata.
            switch (css.CrossSectionType)
            {
                case CrossSectionType.IRedHat:
                case CrossSectionType.SilhozPlus:
                case CrossSectionType.CShat:
                    // The explicit cast throws InvalidCastException if the first component's
                    // geometry is not a CssSteelShapeIrec. Only the first component is inspected.
                    CssSteelShapeIrec shapeEsh = (CssSteelShapeIrec)css.Components.Items[0].Geometry;
                    tf = shapeEsh.FlangeThickness;
                    // A height-to-width ratio above 1.2 selects the upper table. For example,
                    // 0.30/0.15 = 2.0 takes this branch, while 0.20/0.20 = 1.0 takes the else
                    // branch. The limits assume fy in Pa (455E+6) and thicknesses in metres (0.04
                    // and 0.100).
                    if ((shapeEsh.Height/shapeEsh.Width) > 1.2)
                    {
                        if (tf <= 0.04)
                        {
                            // For fy above 455E+6 both axes drop to curve '0', which has the
                            // smallest imperfection factor, 0.13.
                            if (checkdata.fy > 455E+6)
                            {
                                bckc_yy = '0';
                                bckc_zz = '0';
                            }
                            else
                            {
                                bckc_yy = 'a';
                                bckc_zz = 'b';
                            }
                        }
                        else if (tf <= 0.100)
                        {
                            if (checkdata.fy > 455E+6)
                            {
                                bckc_yy = 'a';
                                bckc_zz = 'a';
                            }
                            else
                            {
                                bckc_yy = 'b';
                                bckc_zz = 'c';
                            }
                        }
                        else
                        {
                            // Flanges thicker than 0.100 use 'c' on both axes whatever fy is.
                            bckc_yy = 'c';
                            bckc_zz = 'c';
                        }
                    }
                    else
                    {
                        // Sections with a ratio of at most 1.2 split only at the 0.100 thickness
                        // limit. Both sides still depend on fy.
                        if (tf <= 0.100)
                        {
                            if (checkdata.fy > 455E+6)
                            {
                                bckc_yy = 'a';
                                bckc_zz = 'a';
                            }
                            else
                            {
                                bckc_yy = 'b';
                                bckc_zz = 'c';
                            }
                        }
                        else
                        {
                            if (checkdata.fy > 455E+6)
                            {
                                bckc_yy = 'c';
                                bckc_zz = 'c';
                            }
                            else
                            {
                                // Thick flanges with fy up to 455E+6 get curve 'd', the largest
                                // imperfection factor.
                                bckc_yy = 'd';
                                bckc_zz = 'd';
                            }
                        }
                    }
                    break;
                case CrossSectionType.IRedHatAsym:
                case CrossSectionType.ISymetric:
                case CrossSectionType.ITop:
                    // Each of the three types reads its own section class, and the governing
                    // thickness is the larger plate. For example, flanges of 0.03 and 0.05 give tf
                    // = 0.05, and the curves become 'b' for y and 'c' for z.
                    tf = 0.0;
                    if (css.CrossSectionType == CrossSectionType.ISymetric)
                    {
                        // The 'as' casts give null when the section object is of another class,
                        // and the property read that follows then throws NullReferenceException.
                        CrossSectionWeldedIAsym I = (css as CrossSectionWeldedIAsym);
                        tf = Math.Max(I.UpperFlangeThickness, I.BottomFlangeThickness);
                    }
                    else if (css.CrossSectionType == CrossSectionType.IRedHatAsym)
                    {
                        tf = (css as CrossSectionWeldedI).FlangeThickness;
                    }
                    else if (css.CrossSectionType == CrossSectionType.ITop)
                    {
                        CrossSectionWeldedT T = (css as CrossSectionWeldedT);
                        tf = Math.Max(T.WebThickness, T.FlangeThickness);
                    }

                    // The 0.04 limit is inclusive, so exactly 0.04 still gives 'b' and 'c'.
                    if (tf <= 0.04)
                    {
                        bckc_yy = 'b';
                        bckc_zz = 'c';
                    }
                    else
                    {
                        bckc_yy = 'c';
                        bckc_zz = 'd';
                    }
                    break;
                case CrossSectionType.PipeRolled:
                case CrossSectionType.SteelCylinderPipeTorsion:
                case CrossSectionType.PipeScrewSeam:
                    // Welded tubes get 'c'. Any other fabrication gets 'a', which is upgraded to
                    // '0' for fy above 455E+6.
                    if (css.Fabrication == FabricationType.Welded)
                    {
                        bckc_yy = 'c';
                        bckc_zz = 'c';
                    }
                    else
                    {
                        bckc_yy = 'a';
                        bckc_zz = 'a';
                        if (checkdata.fy > 455E+6)
                        {
                            bckc_yy = '0';
                            bckc_zz = '0';
                        }
                    }
                    break;
                // These types use 'b' on both axes without reading any dimension or fy.
                case CrossSectionType.IHotRolled:
                case CrossSectionType.IWelded:
                case CrossSectionType.IWeldedCastellated:
                case CrossSectionType.PerforatedPlate:
                    bckc_yy = 'b';
                    bckc_zz = 'b';
                    break;
                // These types use 'c' on both axes, whatever their dimensions or material.
                case CrossSectionType.IHotRolledCustom:
                case CrossSectionType.IHotRolledReinforced:
                case CrossSectionType.IWeldedCustom:
                case CrossSectionType.ITopCustom:
                    bckc_yy = 'c';
                    bckc_zz = 'c';
                    break;
                case CrossSectionType.HollowOval:
                case CrossSectionType.HollowCircle:
                case CrossSectionType.HollowCut:
                case CrossSectionType.HollowGothic:
                case CrossSectionType.HollowRectangular:
                case CrossSectionType.HollowRound:
                case CrossSectionType.HollowSquare:
                    {
                        // Each hollow type fills these four dimensions from its own geometry or
                        // section class. Afterwards only the two ratios b_end/t_min and h/tw are
                        // used.
                        double b_end = 0.0;
                        double t_min = 0.0;
                        double tw = 0.0;
                        double h = 0.0;
                        if (css.CrossSectionType == CrossSectionType.HollowRectangular)
                        {
                            // For the rectangular case, b_end is twice the shape width and the
                            // flange thickness is the minimum thickness.
                            CssSteelShapeIrec I = css.Components.Items[0].Geometry as CssSteelShapeIrec;
                            b_end = I.Width * 2;
                            t_min = I.FlangeThickness;
                            tw = I.WebThickness;
                            h = I.Height;
                        }
                        else if (css.CrossSectionType == CrossSectionType.HollowSquare)
                        {
                            // The first component is read as a CssSteelAngle with one thickness
                            // for both walls. h adds one thickness to the depth.
                            CssSteelAngle I = css.Components.Items[0].Geometry as CssSteelAngle;
                            b_end = I.Width;
                            t_min = I.Thickness;
                            tw = I.Thickness;
                            h = I.Depth + I.Thickness;
                        }
                        else if (css.CrossSectionType == CrossSectionType.HollowRound)
                        {
                            // The first component is read as a CssSteelChannel, taking flange and
                            // web thicknesses separately.
                            CssSteelChannel I = css.Components.Items[0].Geometry as CssSteelChannel;
                            b_end = I.Width;
                            t_min = I.Tf;
                            tw = I.Tw;
                            h = I.Depth;
                        }
                        else if (css.CrossSectionType == CrossSectionType.HollowGothic)
                        {
                            // This case reads both the channel component and the
                            // CrossSectionBox2U2PI section. b_end adds two plate thicknesses to
                            // the channel depth, h spans two channel widths plus Distance, and tw
                            // is the thinner of the plate and the channel flange.
                            CssSteelChannel I = css.Components.Items[0].Geometry as CssSteelChannel;
                            CrossSectionBox2U2PI Box = css as CrossSectionBox2U2PI;
                            b_end = I.Depth + Box.PlateThickness * 2;
                            t_min = I.Tw;
                            tw = Math.Min(Box.PlateThickness, I.Tf);
                            h = I.Width * 2 + Box.Distance;
                        }
                        else if (css.CrossSectionType == CrossSectionType.HollowOval)
                        {
                            // Doubles both the width and the depth of the angle component, keeping
                            // its single thickness for both ratios.
                            CssSteelAngle I = css.Components.Items[0].Geometry as CssSteelAngle;
                            b_end = 2.0 * I.Width;
                            t_min = I.Thickness;
                            tw = I.Thickness;
                            h = 2 * I.Depth;
                        }
                        else if (css.CrossSectionType == CrossSectionType.HollowCircle)
                        {
                            // tw counts both webs by doubling WebThickness, and h is the upper
                            // flange thickness plus the web height.
                            CrossSectionBoxWeb I = css as CrossSectionBoxWeb;
                            b_end = I.UpperFlangeWidth;
                            t_min = I.UpperFlangeThickness;
                            tw = 2 * I.WebThickness;
                            h = I.UpperFlangeThickness + I.WebHeight;
                        }
                        else if (css.CrossSectionType == CrossSectionType.HollowCut)
                        {
                            // Takes the wider flange and the thinner flange, so b_end/t_min gives
                            // the largest flange ratio. h adds both flange thicknesses to the web
                            // height.
                            CrossSectionBoxFl I = css as CrossSectionBoxFl;
                            b_end = Math.Max(I.UpperFlangeWidth, I.BottomFlangeWidth);
                            t_min = Math.Min(I.BottomFlangeThickness, I.UpperFlangeThickness);
                            tw = I.WebThickness;
                            h = I.UpperFlangeThickness + I.WebHeight + I.BottomFlangeThickness;
                        }

                        // Either ratio below 30 gives 'c'. For example, b_end 0.2 and t_min 0.01
                        // give 20 < 30, so the curve is 'c' even if h/tw is 40. 'b' is chosen only
                        // when both ratios are at least 30. A zero thickness makes its ratio
                        // infinite or NaN, neither of which compares below 30.
                        if ((b_end / t_min) < 30 || (h / tw) < 30)
                        {
                            bckc_yy = 'c';
                            bckc_zz = 'c';
                        }
                        else
                        {
                            bckc_yy = 'b';
                            bckc_zz = 'b';
                        }
                        break;
                    }

                case CrossSectionType.IRectangular:
                case CrossSectionType.SteelCircle:
                case CrossSectionType.SteelOval:
                    // Both paths end at 'c', because the curves start as 'c'.
                    if (css.Components.Items[0].Geometry is Rectangle2D || css.Components.Items[0].Geometry is ShapeO)
                    {
                        bckc_yy = 'c';
                        bckc_zz = 'c';
                    }
                    break;
                case CrossSectionType.NonStandard:
                case CrossSectionType.HighPipeExtruded:
                    {
                        bckc_yy = 'c';
                        bckc_zz = 'c';
                        // Values from a DesignDataEN1993Attribute replace the default 'c' only
                        // when that attribute is attached. The letters are taken as given;
                        // GetImperfectionFactor maps any letter it does not know to 0.76.
                        if ((css as ElementWithAttributes).HasAttribute<DesignDataEN1993Attribute>())
                        {
                            DesignDataEN1993Attribute attrib = (css as ElementWithAttributes).GetAttribute<DesignDataEN1993Attribute>();
                            bckc_yy = attrib.BucklingCurveYY;
                            bckc_zz = attrib.BucklingCurveZZ;
                        }
                        break;
                    }
                default:
                    bckc_yy = 'c';
                    bckc_zz = 'c';
                    break;
            }
            #endregion

            // Only the two flexural curves are written. BckCurveLTB stays untouched.
            bckdata.BckCurveYY = bckc_yy;
            bckdata.BckCurveZZ = bckc_zz;
        }

        /// <summary>
        /// Sets only BckCurveLTB, for the general LTB method. Compared with GetBucklingCurveForLTB,
        /// only IRedHat differs: here a ratio of at most 2 gives 'a' and above 2 gives 'b'. For
        /// example, height 0.40 over width 0.18 is 2.22, so the curve is 'b'.
        /// </summary>
        public void GetBucklingCurveForLTBGeneralCase(ICrossSection css)
        {
            if (css.CrossSectionType == CrossSectionType.IRedHat)
            {
                CssSteelShapeIrec I = css.Components.Items[0].Geometry as CssSteelShapeIrec;
                if (I.Height / I.Width <= 2)
                {
                    bckdata.BckCurveLTB = 'a';
                }
                else
                {
                    bckdata.BckCurveLTB = 'b';
                }
            }
            else if (css.CrossSectionType == CrossSectionType.IRedHatAsym)
            {
                CrossSectionWeldedI I = css as CrossSectionWeldedI;
                // The section depth is the web height plus two flange thicknesses, divided by the
                // single flange width. A ratio of exactly 2 still counts as the lower case.
                if ((I.WebHeight + I.FlangeThickness * 2.0) / (I.FlangeWidth) <= 2)
                {
                    bckdata.BckCurveLTB = 'c';
                }
                else
                {
                    bckdata.BckCurveLTB = 'd';
                }
            }
            else if (css.CrossSectionType == CrossSectionType.ISymetric)
            {
                CrossSectionWeldedIAsym I = css as CrossSectionWeldedIAsym;
                // Depth over the narrower flange width. For example, 0.50 + 0.02 + 0.02 over
                // min(0.25, 0.20) gives 2.7 > 2, so the curve is 'd'.
                if ((I.WebHeight + I.BottomFlangeThickness + I.UpperFlangeThickness) / Math.Min(I.UpperFlangeWidth, I.BottomFlangeWidth) <= 2)
                {
                    bckdata.BckCurveLTB = 'c';
                }
                else
                {
                    bckdata.BckCurveLTB = 'd';
                }
            }
            else
            {
                // Every other type defaults to 'd' unless a DesignDataEN1993Attribute supplies
                // BucklingCurveLTB.
                bckdata.BckCurveLTB = 'd';
                if ((css as ElementWithAttributes).HasAttribute<DesignDataEN1993Attribute>())
                {
                    DesignDataEN1993Attribute attrib = (css as ElementWithAttributes).GetAttribute<DesignDataEN1993Attribute>();
                    bckdata.BckCurveLTB = attrib.BucklingCurveLTB;
                }
            }
        }

        /// <summary>
        /// Curve choice for CalcLTBForICrossSection. IRedHat gets 'b' at a ratio of at most 2 and
        /// 'c' above it, instead of 'a'/'b'. The other branches match
        /// GetBucklingCurveForLTBGeneralCase.
        /// </summary>
        public void GetBucklingCurveForLTB(ICrossSection css)
        {
            if (css.CrossSectionType == CrossSectionType.IRedHat)
            {
                CssSteelShapeIrec I = css.Components.Items[0].Geometry as CssSteelShapeIrec;
                if (I.Height / I.Width <= 2)
                {
                    bckdata.BckCurveLTB = 'b';
                }
                else
                {
                    bckdata.BckCurveLTB = 'c';
                }
            }
            else if (css.CrossSectionType == CrossSectionType.IRedHatAsym)
            {
                CrossSectionWeldedI I = css as CrossSectionWeldedI;
                if ((I.WebHeight + I.FlangeThickness * 2.0) / (I.FlangeWidth) <= 2)
                {
                    bckdata.BckCurveLTB = 'c';
                }
                else
                {
                    bckdata.BckCurveLTB = 'd';
                }
            }
            else if (css.CrossSectionType == CrossSectionType.ISymetric)
            {
                CrossSectionWeldedIAsym I = css as CrossSectionWeldedIAsym;
                if ((I.WebHeight + I.BottomFlangeThickness + I.UpperFlangeThickness) / Math.Min(I.UpperFlangeWidth, I.BottomFlangeWidth) <= 2)
                {
                    bckdata.BckCurveLTB = 'c';
                }
                else
                {
                    bckdata.BckCurveLTB = 'd';
                }
            }
            else
            {
                bckdata.BckCurveLTB = 'd';
                if ((css as ElementWithAttributes).HasAttribute<DesignDataEN1993Attribute>())
                {
                    DesignDataEN1993Attribute attrib = (css as ElementWithAttributes).GetAttribute<DesignDataEN1993Attribute>();
                    bckdata.BckCurveLTB = attrib.BucklingCurveLTB;
                }
            }
        }


        /// <summary>
        /// Flexural buckling of a uniform member about both axes. It selects curves via
        /// GetBucklingCurve, converts L/i into non-dimensional slenderness by dividing by
        /// pi*sqrt(E/fy), and reduces that to ChiY and ChiZ. The Ncr values are stored as well, but
        /// chi here comes from the radius-of-gyration slenderness, not from Ncr.
        /// </summary>
        public void CalcBucklingDataForFlexuralBuckling(BasicSteelCheckData checkdata, ICrossSection  css)
        {
            #region centroid section properties
            ICssCharacteristics cp = css.CssCharact;
            double sec_a = cp.A;
            // The area divided by itself is 1 for any nonzero area, so the square-root factor
            // below leaves lambda unchanged. A zero area gives NaN.
            double nonDimA1 = sec_a/sec_a;

            // This must run before the alpha lookups, because it writes BckCurveYY and BckCurveZZ
            // into bckdata.
            GetBucklingCurve(checkdata, css);
            bckdata.AlphaYY = GetImperfectionFactor(bckdata.BckCurveYY);
            bckdata.AlphaZZ = GetImperfectionFactor(bckdata.BckCurveZZ);

            // slenderness
            double Ly = checkdata.bckdata.Ly / cp.Rg1;
            // Slenderness ratios are the buckling length over the radius of gyration: Rg1 pairs
            // with Ly and Rg2 with Lz.
            double Lz = checkdata.bckdata.Lz / cp.Rg2;
            // Reference slenderness pi*sqrt(E/fy). For E = 210e9 and fy = 235e6 it is about 93.9.
            double NpA1 = Math.PI * Math.Pow((checkdata.mat as IMaterial).E / checkdata.fy, 0.5);

            // lambda
            double lambdaA = Ly / NpA1 * Math.Pow(nonDimA1, 0.5);
            // For example, Lz/Rg2 = 93.9 with the reference above gives lambdaAz = 1.0.
            double lambdaAz = Lz / NpA1 * Math.Pow(nonDimA1, 0.5);
            bckdata.lambdaY = lambdaA;
            bckdata.lambdaZ = lambdaAz;

            // Ncr
            bckdata.NcrY = (checkdata.mat as IMaterial).E * cp.I1 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Ly, 2);
            // Euler force pi^2*E*I/L^2 per axis, with I1 for y and I2 for z. A buckling length of
            // zero gives infinity.
            bckdata.NcrZ = (checkdata.mat as IMaterial).E * cp.I2 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Lz, 2);

            // chi
            double PHI_ = 0.5 * (1.0 + bckdata.AlphaYY * (lambdaA - 0.2) + lambdaA * lambdaA);
            // phi = 0.5*(1 + alpha*(lambda - 0.2) + lambda^2). With lambda 1.0 and alpha 0.34, phi
            // = 1.136.
            double PHIz_ = 0.5 * (1 + bckdata.AlphaZZ * (lambdaAz - 0.2) + lambdaAz * lambdaAz);

            // chi = 1/(phi + sqrt(phi^2 - lambda^2)). Continuing the example, sqrt(1.2905 - 1) =
            // 0.539 and chi = 0.597. At lambda 0.2 the result is exactly 1, and below that it
            // exceeds 1, hence the cap.
            double tmp = 1.0 / (PHI_ + Math.Sqrt(PHI_ * PHI_ - lambdaA * lambdaA));
            if (tmp >= 1.0)
                tmp= 1.0;
            double tmp1 = 1.0 / (PHIz_ + Math.Sqrt(PHIz_ * PHIz_ - lambdaAz * lambdaAz));
            if (tmp1 >= 1.0)
                tmp1 = 1.0;

            bckdata.ChiY = tmp;
            bckdata.ChiZ = tmp1;
            #endregion
        }

        /// <summary>
        /// Flexural buckling of a non-uniform member. Curves come from the substitute sections
        /// CssForFlexuralBckYY and CssForFlexuralBckZZ on checkdata.bckdata. Ncr uses their second
        /// moments and their first components' E, while the area in lambda = sqrt(A*fy/Ncr) comes
        /// from css. Both substitute sections must be set before the call.
        /// </summary>
        public void CalcBucklingDataForFlexuralBucklingOFNonUniformMember(BasicSteelCheckData checkdata, ICrossSection css)
        {
            #region non-uniform member sectional chracteristics
            ICrossSection newCss_YY = checkdata.bckdata.CssForFlexuralBckYY;
            ICrossSection newCss_ZZ = checkdata.bckdata.CssForFlexuralBckZZ;

            // created for first componet  else undefined behavior 
            ICssCharacteristics cssForCrossSection = css.CssCharact;
            ICssCharacteristics cssForCheck = newCss_YY.CssCharact;
            ICssCharacteristics cssForCheckZZ = newCss_ZZ.CssCharact;
            
            double sec_a = cssForCrossSection.A;


            // get curve for non-uniform memeber flexural buckling curve
            IMatSteel material_YY = (newCss_YY.Components.Items[0].Material as IMatSteel);
            IMatSteel material_ZZ = (newCss_ZZ.Components.Items[0].Material as IMatSteel);
            // GetBucklingCurve writes both axes every time. The YY curve from the first call is
            // therefore saved and restored after the ZZ call; without this, the y axis would take
            // the curve of the ZZ section.
            GetBucklingCurve(checkdata, newCss_YY);
            char curve_YY = bckdata.BckCurveYY;
            GetBucklingCurve(checkdata, newCss_ZZ);
            bckdata.BckCurveYY = curve_YY;

            // The alphas are looked up only after both curves are final, so each axis uses the
            // curve of its own substitute section.
            bckdata.AlphaYY = GetImperfectionFactor(bckdata.BckCurveYY);
            bckdata.AlphaZZ = GetImperfectionFactor(bckdata.BckCurveZZ);

            // slenderness
            bckdata.NcrY = (material_YY as IMaterial).E * cssForCheck.I1 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Ly, 2);
            // Each axis uses its own substitute section and material: I1 with Ly for y, and I2
            // with Lz for z.
            bckdata.NcrZ = (material_ZZ as IMaterial).E * cssForCheckZZ.I2 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Lz, 2);

            // These variables hold the non-dimensional slenderness sqrt(A*fy/Ncr). For example,
            // A*fy equal to Ncr gives 1.0, and A*fy four times Ncr gives 2.0.
            double PHI_ = Math.Sqrt(sec_a * checkdata.fy / bckdata.NcrY);
            double PHIz_ = Math.Sqrt(sec_a * checkdata.fy / bckdata.NcrZ);

            double lambdaA = PHI_;
            double lambdaAz = PHIz_;
            bckdata.lambdaY = lambdaA;
            bckdata.lambdaZ = lambdaAz;

            // chi
            double tmp = 0.5 * (1.0 + bckdata.AlphaYY * (lambdaA - 0.2) + lambdaA * lambdaA);
            double tmp1 = 0.5 * (1.0 + bckdata.AlphaZZ * (lambdaAz - 0.2) + lambdaAz * lambdaAz);

            double tmp2 = 1.0 / (tmp + Math.Sqrt(tmp * tmp - lambdaA * lambdaA));
            if (tmp2 >= 1.0)
                tmp2 = 1.0;
            double tmp3 = 1.0 / (tmp1 + Math.Sqrt(tmp1 * tmp1 - lambdaAz * lambdaAz));
            if (tmp3 >= 1.0)
                tmp3 = 1.0;


            bckdata.ChiY = tmp2;
            bckdata.ChiZ = tmp3;
            #endregion
        }

        /// <summary>
        /// Fire-design flexural buckling. The ambient slenderness is computed as in the uniform
        /// method, then scaled by sqrt(kyfi/kEfi). The reduction uses AlphaFi and has no 0.2
        /// plateau. No buckling curve is selected, so bckdata curves and AlphaYY/AlphaZZ stay
        /// unchanged.
        /// </summary>
        public void CalcBucklingDataForFlexuralBucklingFireDesign(BasicSteelCheckData checkdata, ICrossSection css, double kyfi, double kEfi)
        {
            #region centroidial coordinates
            ICssCharacteristics cp = css.CssCharact;
            double sec_a = cp.A;
            double nonDimA1 = sec_a / sec_a;

            double Ly = checkdata.bckdata.Ly / cp.Rg1;
            double Lz = checkdata.bckdata.Lz / cp.Rg2;
            double NpA1 = Math.PI * Math.Pow((checkdata.mat as IMaterial).E / checkdata.fy, 0.5);


            double lambdaA = Ly / NpA1 * Math.Pow(nonDimA1, 0.5);
            double lambdaAz = Lz / NpA1 * Math.Pow(nonDimA1, 0.5);
            // For example, kyfi 0.5 and kEfi 0.4 give sqrt(1.25) = 1.118, so an ambient lambda of
            // 1.0 becomes 1.118. A kEfi of zero makes the scaled value infinite.
            double lambdaAFi = lambdaA * Math.Sqrt(kyfi/kEfi);
            double lambdaAzFi = lambdaAz * Math.Sqrt(kyfi / kEfi);
            bckdata.NcrY = (checkdata.mat as IMaterial).E * cp.I1 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Ly, 2);
            bckdata.NcrZ = (checkdata.mat as IMaterial).E * cp.I2 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Lz, 2);

            // AlphaFi = 0.65*sqrt(235e6/fy), which gives 0.65 for fy 235e6 and about 0.53 for fy
            // 355e6. fy must be in Pa for this scale.
            bckdata.AlphaFi = 0.65 * Math.Sqrt(235E+06 / checkdata.fy);
            double PHI_ = 0.5 * (1.0 + bckdata.AlphaFi * lambdaAFi + lambdaAFi * lambdaAFi);
            double PHIz_ = 0.5 * (1.0 + bckdata.AlphaFi * lambdaAzFi + lambdaAzFi * lambdaAzFi);

            // With lambdaFi 1.0 and AlphaFi 0.65, phi = 1.325 and chi = 1/(1.325 + 0.869) = 0.456.
            // Without a plateau, even lambdaFi 0.1 gives chi of about 0.94.
            double tmp = 1.0 / (PHI_ + Math.Sqrt(PHI_ * PHI_ - lambdaAFi * lambdaAFi));
            if (tmp >= 1.0)
                tmp = 1.0;
            double tmp1 = 1.0 / (PHIz_ + Math.Sqrt(PHIz_ * PHIz_ - lambdaAzFi * lambdaAzFi));
            if (tmp1 >= 1.0)
                tmp1 = 1.0;

            bckdata.ChiY = tmp;
            bckdata.ChiZ = tmp1;

            // Both the ambient and the scaled slenderness are stored, but only the scaled values
            // enter chi.
            bckdata.lambdaY =lambdaA;
            bckdata.lambdaZ = lambdaAz ;
            bckdata.lambdaYFi = lambdaAFi ;
            bckdata.lambdaZFi = lambdaAzFi ;
            #endregion
        }

        /// <summary>
        /// CalculateBuclingData for flexural buckling
        /// </summary>
        internal void CalcBucklingDataForFlexuralBucklingOFNonUniformMemberFireDesign(BasicSteelCheckData checkdata, ICrossSection css, double kyfi, double kEfi)
        {
            #region non-uniform member sectional chracteristics
            // Uses the same substitute sections as the ambient non-uniform method. No curve is
            // selected, and AlphaFi replaces the per-axis alphas.
            ICrossSection newCss_YY = checkdata.bckdata.CssForFlexuralBckYY;
            ICrossSection newCss_ZZ = checkdata.bckdata.CssForFlexuralBckZZ;

            // created for first componet  else undefined behavior 
            ICssCharacteristics cssForCrossSection = css.CssCharact;
            ICssCharacteristics cssForCheck = newCss_YY.CssCharact; // non uniform css
            ICssCharacteristics cssForCheckZZ = newCss_ZZ.CssCharact;

            double sec_a = cssForCrossSection.A;


            IMatSteel material_YY = (newCss_YY.Components.Items[0].Material as IMatSteel);
            IMatSteel material_ZZ = (newCss_ZZ.Components.Items[0].Material as IMatSteel);

            bckdata.NcrY = (material_YY as IMaterial).E * cssForCheck.I1 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Ly, 2);
            bckdata.NcrZ = (material_ZZ as IMaterial).E * cssForCheckZZ.I2 * Math.Pow(Math.PI, 2) / Math.Pow(checkdata.bckdata.Lz, 2);


            double PHI_ = Math.Sqrt(sec_a * checkdata.fy / bckdata.NcrY);
            double PHIz_ = Math.Sqrt(sec_a * checkdata.fy / bckdata.NcrZ);

            double lambdaA = PHI_;
            double lambdaAz = PHIz_;

            
            bckdata.lambdaY =lambdaA;
            bckdata.lambdaZ =lambdaAz;
            // The fire slenderness scales the ambient value by sqrt(kyfi/kEfi) before it enters
            // phi. The results are stored first and then read back into the locals.
            bckdata.lambdaYFi =lambdaA * Math.Sqrt(kyfi / kEfi);
            bckdata.lambdaZFi =lambdaAz * Math.Sqrt(kyfi / kEfi);

            double lambdaAFi = bckdata.lambdaYFi;
            double lambdaAzFi = bckdata.lambdaZFi;

            // chi
            bckdata.AlphaFi = 0.65 * Math.Sqrt(235E+06 / checkdata.fy);
            double tmp = 0.5 * (1.0 + bckdata.AlphaFi * lambdaAFi + lambdaAFi * lambdaAFi);
            double tmp1 = 0.5 * (1.0 + bckdata.AlphaFi * lambdaAzFi + lambdaAzFi * lambdaAzFi);

            double tmp2 = 1.0 / (tmp + Math.Sqrt(tmp * tmp - lambdaAFi * lambdaAFi));
            if (tmp2 >= 1.0)
                tmp2 = 1.0;
            double tmp3 = 1.0 / (tmp1 + Math.Sqrt(tmp1 * tmp1 - lambdaAzFi * lambdaAzFi));
            if (tmp3 >= 1.0)
                tmp3 = 1.0;

            bckdata.ChiY = tmp2;
            bckdata.ChiZ = tmp3;
            #endregion
        }

        /// <summary>
        /// Routes the LTB calculation. The three types named in the condition use
        /// CalcLTBForICrossSection when Use6323ForLTBCurve is set. Those types with the flag off,
        /// and every other type, use CalcLTBGeneramMethod.
        /// </summary>
        public void CalcBucklingDataForLTB(BasicSteelCheckData checkdata, ICrossSection css, double My, int Classification)
        {
            if (css.CrossSectionType == CrossSectionType.ISymetric || css.CrossSectionType == CrossSectionType.IRedHatAsym || css.CrossSectionType == CrossSectionType.IRedHat)
            {
                if (checkdata.Use6323ForLTBCurve)
                {
                    CalcLTBForICrossSection(checkdata, css, My, Classification);
                }
                else
                {
                    CalcLTBGeneramMethod(checkdata, css, My, Classification);
                }
            }
            else
            {
                CalcLTBGeneramMethod(checkdata, css, My, Classification);
            }
        }

        /// <summary>
        /// Fire-design LTB. No curve is selected. The slenderness scaled by sqrt(kyfi/kEfi) and
        /// AlphaFi feed the capped chi formula without the 0.2 offset. Beta, F and Kc are reset as
        /// in the general method.
        /// </summary>
        public void CalcBucklingDataForLTBFireDesign(BasicSteelCheckData checkdata, ICrossSection css, double My, int Classification, double kyfi, double kEfi)
        {
            ICssCharacteristics cp = css.CssCharact;

            // BRF curve
            bckdata.AlphaFi = 0.65 * Math.Sqrt(235000000L / checkdata.fy);
            double tmp;
            // Classes 1 and 2 use the plastic modulus Wpl1. Any other value, including 0 or 4,
            // uses the elastic modulus Wel1.
            if (Classification == 1 || Classification == 2)
            {
                tmp = cp.Wpl1;
            }
            else
            {
                tmp = cp.Wel1;
            }
            // A non-positive Mcr is replaced by 1e-9 on checkdata itself, which stays in effect
            // for later calls. This avoids division by zero, but makes lambda huge and ChiLTB
            // close to zero.
            if (checkdata.ltb.Mcr <= 0)
            {
                checkdata.ltb.Mcr = 1e-9;
            }
            // For example, W*fy equal to Mcr gives lambdaLTB = 1.0; with kyfi/kEfi = 1.25 the fire
            // value becomes 1.118.
            double lambdaLTB = Math.Sqrt(tmp * checkdata.fy / checkdata.ltb.Mcr);
            bckdata.lambdaLTB = lambdaLTB;
            bckdata.lambdaLTBFi = lambdaLTB * Math.Sqrt(kyfi / kEfi);
            double PHILTB = 0.5 * (1 + bckdata.AlphaFi * bckdata.lambdaLTBFi + bckdata.lambdaLTBFi * bckdata.lambdaLTBFi);
            double tmp1 = 1 / (PHILTB + Math.Sqrt(PHILTB * PHILTB - bckdata.lambdaLTBFi * bckdata.lambdaLTBFi));
            if (tmp1 >= 1.0)
            {
                tmp1 = 1.0;
            }
            bckdata.ChiLTB = tmp1;
            // The outputs used only by the I-section method are reset to neutral values, so none
            // carry over from an earlier CalcLTBForICrossSection call.
            bckdata.lambdaLtb0 = checkdata.LambdaLT0;
            bckdata.ISUsedLTBforICss = false;
            bckdata.F = 0.0;
            bckdata.Kc = 0.0;
            bckdata.Beta = 0.75;
        }

        /// <summary>
        /// CalculateBuclingData LTB for general cross section
        /// </summary>
        public void CalcLTBGeneramMethod(BasicSteelCheckData checkdata, ICrossSection css, double My, int Classification)
        {
            ICssCharacteristics cp = css.CssCharact;

            // The curve must be selected first, because AlphaLTB is looked up from BckCurveLTB.
            GetBucklingCurveForLTBGeneralCase(css);
            bckdata.AlphaLTB = GetImperfectionFactor(bckdata.BckCurveLTB);

            double W = 0;
            if (Classification == 1 || Classification == 2)
                W = cp.Wpl1;
            else
                W = cp.Wel1;

            // Clamps Mcr on checkdata.ltb itself. A zero or negative Mcr therefore yields a
            // near-zero ChiLTB, and later readers see 1e-9.
            if (checkdata.ltb.Mcr <= 0)
                checkdata.ltb.Mcr = 1E-9;

            double lambdaLTB = Math.Sqrt(W * checkdata.fy / checkdata.ltb.Mcr);
            bckdata.lambdaLTB = lambdaLTB;
            // This uses the flexural reduction with the 0.2 plateau and no beta. For example,
            // lambda 1.0 with alpha 0.49 (curve 'c') gives phi = 1.196 and chi = 1/(1.196 + 0.656)
            // = 0.540.
            double PHILTB = 0.5 * (1 + bckdata.AlphaLTB * (lambdaLTB - 0.2) + Math.Pow(lambdaLTB, 2));
            double tmp = 1 / (PHILTB + Math.Sqrt(PHILTB * PHILTB - lambdaLTB * lambdaLTB));

            if (tmp >= 1.0)
                tmp = 1.0;

            bckdata.ChiLTB = tmp;
            // LambdaLT0 is stored for reporting only; the phi above uses 0.2. ISUsedLTBforICss =
            // false marks that this path ran.
            bckdata.lambdaLtb0 = checkdata.LambdaLT0;
            bckdata.ISUsedLTBforICss = false;
            bckdata.F = 0.0;
            bckdata.Kc = 0.0;
            bckdata.Beta = 0.75;
        }

        /// <summary>
        /// CalculateBuclingData LTB for I cross section
        /// </summary>
        void CalcLTBForICrossSection(BasicSteelCheckData checkdata, ICrossSection css, double My, int Classification)
        {
            ICssCharacteristics cp = css.CssCharact;
            GetBucklingCurveForLTB(css);
            bckdata.AlphaLTB = GetImperfectionFactor(bckdata.BckCurveLTB);

            double W = 0;
            if (Classification == 1 || Classification == 2)
                W = cp.Wpl1;
            else
                W = cp.Wel1;

            // Beta 0.75 scales lambda^2 both in phi and under the square root. The plateau is
            // LambdaLT0 from checkdata, not 0.2.
            double Beta = 0.75;
            double lambdaLTB = Math.Sqrt(W * checkdata.fy / checkdata.ltb.Mcr);
            bckdata.lambdaLTB = lambdaLTB;
            double PHILTB = 0.5 * (1 + bckdata.AlphaLTB * (lambdaLTB - checkdata.LambdaLT0) + Beta * Math.Pow(lambdaLTB, 2));
            // Chi is capped at 1 before F is applied; the later caps limit it again after the
            // division.
            double tmp = Math.Min(1 / (PHILTB + Math.Sqrt(PHILTB * PHILTB - Beta * lambdaLTB * lambdaLTB)), 1);
            // Kc comes from the moment diagram data in checkdata.mdataLTB, through
            // GetCoefficientKc.
            double Kc = GetCoefficientKc(checkdata.mdataLTB);
            // F = 1 - 0.5*(1 - Kc)*(1 - 2*(lambda - 0.8)^2), capped at 1. For example, Kc 0.86 and
            // lambda 1.0 give 1 - 0.07*0.92 = 0.936.
            double F = Math.Min(1 - 0.5 * (1 - Kc) * (1 - 2 * Math.Pow(lambdaLTB - 0.8, 2)), 1);

            // Worked through: LambdaLT0 0.4, alpha 0.34 and lambda 1.0 give phi 0.977 and chi
            // 0.700. Dividing by F 0.936 gives 0.748, and neither the cap at 1 nor the cap at
            // 1/lambda^2 = 1 changes it.
            double fTmp = tmp / F;
            fTmp = Math.Min(1, fTmp);
            // The 1/lambda^2 bound binds only for lambda above 1. For example, lambda 1.5 caps chi
            // at 0.444.
            fTmp = Math.Min(fTmp, 1 / Math.Pow(lambdaLTB, 2));

            bckdata.ChiLTB = fTmp;
            bckdata.lambdaLtb0 = checkdata.LambdaLT0;
            // Records that the I-section path ran, together with the F, Kc and Beta it used.
            bckdata.ISUsedLTBforICss = true;
            bckdata.F = F;
            bckdata.Kc = Kc;
            bckdata.Beta = Beta;
        }

        /// <summary>
        /// CalculateBuclingData for torsional bucklin
        /// </summary>
        public void CalcBucklingDataForTorsionBuckling(BasicSteelCheckData checkdata, ICrossSection css)
        {


            // Uniform-member torsional buckling. The torsional and torsional-flexural critical
            // forces come from NcrTfCalculator using this section's properties, and the smaller of
            // the two sets lambdaTors.
            ICssCharacteristics cp = css.CssCharact;
            double sec_a = cp.A;

            // Ncr

            NcrTfEN1993.InputData input = new NcrTfEN1993.InputData();
            input.Lcr_y = checkdata.bckdata.Ly;
            input.Lcr_z = checkdata.bckdata.Lz;
            // The third buckling length, Ltors, is the torsional one.
            input.Lcr_yz = checkdata.bckdata.Ltors;
            input.iy = cp.Rg1;
            input.iz = cp.Rg2;
            input.Cw = cp.Iw;
            input.It = cp.It;
            input.Iy = cp.I1;
            input.Iz = cp.I2;
            input.y0 = cp.x0; // Cy - gravity distance
            input.z0 = cp.y0; // Cz - gravity distance
            input.Emodulus = (checkdata.mat as IMaterial).E;
            // Shear modulus E/(2*(1 + nu)). E = 210e9 with nu = 0.3 gives about 80.8e9.
            input.Gmodulus = (checkdata.mat as IMaterial).E / (2.0 * (1.0 + (checkdata.mat as IMaterial).Poisson));
            // When Calculate returns false, nothing in bckdata changes, so NcrT, NcrTf, lambdaTors
            // and ChiTors keep the values from earlier calls.
            if (NcrTfCalculator.Calculate(input))
            {
                double ncrT = NcrTfCalculator.NcrT;
                double ncrTf = NcrTfCalculator.NcrTf;
                // The smaller of the two critical forces governs. For example, NcrT 8e5 and NcrTf
                // 6e5 give 6e5.
                double ncrTmin = Math.Min(ncrT, ncrTf);

                bckdata.NcrT = ncrT;
                bckdata.NcrTf = ncrTf;

                bckdata.lambdaTors = Math.Sqrt(sec_a * checkdata.fy / ncrTmin);
                // This reads the z-axis curve left in bckdata, so GetBucklingCurve or a flexural
                // method must have run first for this section.
                bckdata.AlphaZZ = GetImperfectionFactor(bckdata.BckCurveZZ);

                // chi
                double a = bckdata.lambdaTors;
                // Same capped chi formula as flexural buckling, with the 0.2 plateau.
                double tmp = 0.5 * (1.0 + bckdata.AlphaZZ * (a - 0.2) + a * a);

                double tmp1 = 1.0 / (tmp + Math.Sqrt(tmp * tmp - a * a));
                if (tmp1 >= 1.0)
                    tmp1 = 1.0;
                bckdata.ChiTors = tmp1;
            }
        }

        /// <summary>
        /// CalculateBuclingData for torsional buckling non uniform member
        /// </summary>
        public void CalcBucklingDataForTorsionBucklingForNonUniformMember(BasicSteelCheckData checkdata, ICrossSection css)
        {



            // The area comes from css, while stiffness and material come from the substitute
            // section CssForFlexuralBckTors.
            double sec_a = css.CssCharact.A;


            // 9E+99 stands for "no critical force found". If both Calculate calls fail, lambdaTors
            // becomes about zero, and ChiTors, slightly above 1 before the cap, ends at 1.
            double ncrT_target = 9E+99;
            ICssCharacteristics cp = checkdata.bckdata.CssForFlexuralBckTors.CssCharact;
            IMatSteel material_YY = (checkdata.bckdata.CssForFlexuralBckTors.Components.Items[0].Material as IMatSteel);


            NcrTfEN1993.InputData inputYY = new NcrTfEN1993.InputData();
            inputYY.Lcr_y = checkdata.bckdata.Ly;
            inputYY.Lcr_z = checkdata.bckdata.Lz;
            inputYY.Lcr_yz = checkdata.bckdata.Ltors;
            inputYY.iy = cp.Rg1;
            inputYY.iz = cp.Rg2;
            inputYY.Cw = cp.Iw;
            inputYY.It = cp.It;
            inputYY.Iy = cp.I1;
            inputYY.Iz = cp.I2;
            inputYY.y0 = cp.x0; // Cy - gravity distance
            inputYY.z0 = cp.y0; // Cz - gravity distance
            inputYY.Emodulus = (material_YY as IMaterial).E;
            inputYY.Gmodulus = (material_YY as IMaterial).E / (2.0 * (1.0 + (material_YY as IMaterial).Poisson));

            double ncrT_a = 9E+99;
            double ncrT_b = 9E+99;

            // The first call's smaller force becomes the target, and its pair is kept for the
            // comparison below.
            if (NcrTfCalculator.Calculate(inputYY))
            {
                ncrT_a = NcrTfCalculator.NcrT;
                ncrT_b = NcrTfCalculator.NcrTf;
                ncrT_target = Math.Min(ncrT_a, ncrT_b);
            }


            // The second set of inputs is also read from CssForFlexuralBckTors and its first
            // component's material.
            ICssCharacteristics cpZZ = checkdata.bckdata.CssForFlexuralBckTors.CssCharact;
            IMatSteel material_ZZ = (checkdata.bckdata.CssForFlexuralBckTors.Components.Items[0].Material as IMatSteel);


            NcrTfEN1993.InputData inputZZ = new NcrTfEN1993.InputData();
            inputZZ.Lcr_y = checkdata.bckdata.Ly;
            inputZZ.Lcr_z = checkdata.bckdata.Lz;
            inputZZ.Lcr_yz = checkdata.bckdata.Ltors;
            inputZZ.iy = cpZZ.Rg1;
            inputZZ.iz = cpZZ.Rg2;
            inputZZ.Cw = cpZZ.Iw;
            inputZZ.It = cpZZ.It;
            inputZZ.Iy = cpZZ.I1;
            inputZZ.Iz = cpZZ.I2;
            inputZZ.y0 = cpZZ.x0; // Cy - gravity distance
            inputZZ.z0 = cpZZ.y0; // Cz - gravity distance
            inputZZ.Emodulus = (material_ZZ as IMaterial).E;
            inputZZ.Gmodulus = (material_ZZ as IMaterial).E / (2.0 * (1.0 + (material_ZZ as IMaterial).Poisson));

            double ncrT_a_zz = 9E+99;
            double ncrT_b_zz = 9E+99;

            // On failure the second pair keeps 9E+99, so it cannot win the comparison below.
            if (NcrTfCalculator.Calculate(inputZZ))
            {
                ncrT_a_zz = NcrTfCalculator.NcrT;
                ncrT_b_zz = NcrTfCalculator.NcrTf;
            }


            // Stores the pair with the lower minimum. On a tie, or if the second call failed, the
            // first pair stays. For example, a first minimum of 5e5 and a second of 4e5 store the
            // second pair with a target of 4e5.
            if (ncrT_target > Math.Min(ncrT_a_zz, ncrT_b_zz))
            {
                bckdata.NcrT = ncrT_a_zz;
                bckdata.NcrTf = ncrT_b_zz;
                ncrT_target = Math.Min(ncrT_a_zz, ncrT_b_zz);
            }
            else
            {
                bckdata.NcrT = ncrT_a;
                bckdata.NcrTf = ncrT_b;
            }

            bckdata.lambdaTors = Math.Sqrt(sec_a * checkdata.fy / ncrT_target);
            // Like the uniform method, this relies on BckCurveZZ having been set by an earlier
            // flexural call.
            bckdata.AlphaZZ = GetImperfectionFactor(bckdata.BckCurveZZ);


            double lambda = bckdata.lambdaTors;

            // Same reduction as flexural buckling: phi with the 0.2 plateau, then chi capped at 1.
            double phi = 0.5 * (1.0 + bckdata.AlphaZZ * (lambda - 0.2) + lambda * lambda);

            double tmp13 = 1.0 / (phi + Math.Sqrt(phi * phi - lambda * lambda));
            if (tmp13 >= 1.0)
                tmp13 = 1.0;

            bckdata.ChiTors = tmp13;

        }

        /// <summary>
        /// CalculateBuclingData for torsional buckling fire design
        /// </summary>
        public void CalcBucklingDataForTorsionBucklingFD(BasicSteelCheckData checkdata, ICrossSection css, double kyfi, double kEfi)
        {
            // Fire version of the uniform torsional method. The critical forces are the same; the
            // slenderness is scaled by sqrt(kyfi/kEfi) and reduced with AlphaFi, without the 0.2
            // plateau.
            ICssCharacteristics cp = css.CssCharact;
            double sec_a = cp.A;


            NcrTfEN1993.InputData input = new NcrTfEN1993.InputData();
            input.Lcr_y = checkdata.bckdata.Ly;
            input.Lcr_z = checkdata.bckdata.Lz;
            input.Lcr_yz = checkdata.bckdata.Ltors;
            input.iy = cp.Rg1;
            input.iz = cp.Rg2;
            input.Cw = cp.Iw;
            input.It = cp.It;
            input.Iy = cp.I1;
            input.Iz = cp.I2;
            input.y0 = cp.x0; // Cy - gravity distance
            input.z0 = cp.y0; // Cz - gravity distance
            input.Emodulus = (checkdata.mat as IMaterial).E;
            input.Gmodulus = (checkdata.mat as IMaterial).E / (2.0 * (1.0 + (checkdata.mat as IMaterial).Poisson));
            // A failed Calculate leaves every torsional output in bckdata, including lambdaTorsFi,
            // unchanged.
            if (NcrTfCalculator.Calculate(input))
            {
                double ncrT = NcrTfCalculator.NcrT;
                double ncrTf = NcrTfCalculator.NcrTf;
                double ncrTmin = Math.Min(ncrT, ncrTf);

                bckdata.NcrT = ncrT;
                bckdata.NcrTf = ncrTf;

                bckdata.lambdaTors = Math.Sqrt(sec_a * checkdata.fy / ncrTmin);
                bckdata.lambdaTorsFi = bckdata.lambdaTors * Math.Sqrt(kyfi / kEfi);

                bckdata.AlphaFi = 0.65 * Math.Sqrt(235E+06 / checkdata.fy);
                double a = bckdata.lambdaTorsFi;
                // For example, lambdaTorsFi 1.0 and AlphaFi 0.65 give phi 1.325 and ChiTors 0.456.
                double tmp = 0.5 * (1.0 + bckdata.AlphaFi * a + a * a);
                double tmp1 = 1.0 / (tmp + Math.Sqrt(tmp * tmp - a * a));
                if (tmp1 >= 1.0)
                    tmp1 = 1.0;
                bckdata.ChiTors = tmp1;
            }
        }

        /// <summary>
        /// CalculateBuclingData for torsional buckling non-uniform member fire design
        /// </summary>
        public void CalcBucklingDataForTorsionBucklingForNonUniformMemberFD(BasicSteelCheckData checkdata, ICrossSection css, double kyfi, double kEfi)
        {
            // Fire version of the non-uniform torsional method. Choosing the lower critical force
            // works exactly as in the ambient method; only the reduction differs.
            double sec_a = css.CssCharact.A;


            // The sentinel means a double failure leaves ncrT_target at 9E+99, which gives a
            // near-zero slenderness and ChiTors of 1.
            double ncrT_target = 9E+99;
            
            ICssCharacteristics cp = checkdata.bckdata.CssForFlexuralBckTors.CssCharact;
            IMatSteel material_YY = (checkdata.bckdata.CssForFlexuralBckTors.Components.Items[0].Material as IMatSteel);


            NcrTfEN1993.InputData inputYY = new NcrTfEN1993.InputData();
            inputYY.Lcr_y = checkdata.bckdata.Ly;
            inputYY.Lcr_z = checkdata.bckdata.Lz;
            inputYY.Lcr_yz = checkdata.bckdata.Ltors;
            inputYY.iy = cp.Rg1;
            inputYY.iz = cp.Rg2;
            inputYY.Cw = cp.Iw;
            inputYY.It = cp.It;
            inputYY.Iy = cp.I1;
            inputYY.Iz = cp.I2;
            inputYY.y0 = cp.x0; // Cy - gravity distance
            inputYY.z0 = cp.y0; // Cz - gravity distance
            inputYY.Emodulus = (material_YY as IMaterial).E;
            inputYY.Gmodulus = (material_YY as IMaterial).E / (2.0 * (1.0 + (material_YY as IMaterial).Poisson));

            double ncrT_a = 9E+99;
            double ncrT_b = 9E+99;

            if (NcrTfCalculator.Calculate(inputYY))
            {
                ncrT_a = NcrTfCalculator.NcrT;
                ncrT_b = NcrTfCalculator.NcrTf;
                ncrT_target = Math.Min(ncrT_a, ncrT_b);
            }


            ICssCharacteristics cpZZ = checkdata.bckdata.CssForFlexuralBckTors.CssCharact;
            IMatSteel material_ZZ = (checkdata.bckdata.CssForFlexuralBckTors.Components.Items[0].Material as IMatSteel);

            NcrTfEN1993.InputData inputZZ = new NcrTfEN1993.InputData();
            inputZZ.Lcr_y = checkdata.bckdata.Ly;
            inputZZ.Lcr_z = checkdata.bckdata.Lz;
            inputZZ.Lcr_yz = checkdata.bckdata.Ltors;
            inputZZ.iy = cpZZ.Rg1;
            inputZZ.iz = cpZZ.Rg2;
            inputZZ.Cw = cpZZ.Iw;
            inputZZ.It = cpZZ.It;
            inputZZ.Iy = cpZZ.I1;
            inputZZ.Iz = cpZZ.I2;
            inputZZ.y0 = cpZZ.x0; // Cy - gravity distance
            inputZZ.z0 = cpZZ.y0; // Cz - gravity distance
            inputZZ.Emodulus = (material_ZZ as IMaterial).E;
            inputZZ.Gmodulus = (material_ZZ as IMaterial).E / (2.0 * (1.0 + (material_ZZ as IMaterial).Poisson));

            double ncrT_a_zz = 9E+99;
            double ncrT_b_zz = 9E+99;

            if (NcrTfCalculator.Calculate(inputZZ))
            {
                ncrT_a_zz = NcrTfCalculator.NcrT;
                ncrT_b_zz = NcrTfCalculator.NcrTf;
            }


            // The lower minimum wins, and on a tie the first pair stays, exactly as in the ambient
            // non-uniform method.
            if (ncrT_target > Math.Min(ncrT_a_zz, ncrT_b_zz))
            {
                bckdata.NcrT = ncrT_a_zz;
                bckdata.NcrTf = ncrT_b_zz;
                ncrT_target = Math.Min(ncrT_a_zz, ncrT_b_zz);
            }
            else
            {
                bckdata.NcrT = ncrT_a;
                bckdata.NcrTf = ncrT_b;
            }

            bckdata.lambdaTors = Math.Sqrt(sec_a * checkdata.fy / ncrT_target);
            // Scales the governing slenderness by sqrt(kyfi/kEfi). The unscaled value is kept in
            // lambdaTors as well.
            bckdata.lambdaTorsFi = bckdata.lambdaTors * Math.Sqrt(kyfi / kEfi);

            // Recomputed here, so AlphaFi always matches the current fy.
            bckdata.AlphaFi = 0.65 * Math.Sqrt(235E+06 / checkdata.fy);
            double lambdaFi = bckdata.lambdaTorsFi;
            double phi = 0.5 * (1.0 + bckdata.AlphaFi * lambdaFi + lambdaFi * lambdaFi);
            double tmp13 = 1.0 / (phi + Math.Sqrt(phi * phi - lambdaFi * lambdaFi));
            if (tmp13 >= 1.0)
                tmp13 = 1.0;
            bckdata.ChiTors = tmp13;
        }

        /// <summary>
        /// Get impeerfection factor
        /// </summary>
        /// <param name="bucklingCurve"></param>
        /// <returns></returns>
        public static double GetImperfectionFactor(char bucklingCurve)
        {
            // Imperfection factors rise from curve '0' to 'd'. Any character without a case, such
            // as an unset curve or an uppercase letter, falls back to the 'd' value, 0.76.
            switch (bucklingCurve)
            {
                case '0':
                    return 0.13;
                case 'a':
                    return 0.21;
                case 'b':
                    return 0.34;
                case 'c':
                    return 0.49;
                case 'd':
                    return 0.76;
                default:
                    return 0.76;
            }
        }

        /// <summary>
        /// Decides whether a diaphragm fully braces the member. It clears DiaphFullyBraced, and if
        /// a diaphragm is present, compares the stiffness Sd, scaled by 0.2 when bp is set, with
        /// the required stiffness Ser. Ser in bckdata is updated only when a diaphragm is present.
        /// </summary>
        public void CalculateDiaphragmStiffnes(BasicSteelCheckData checkdata, double cssHeight, ICrossSection css)
        {
            ICssCharacteristics cp = css.CssCharact;
            checkdata.diaphragmData.DiaphFullyBraced = false;
            if (checkdata.diaphragmData.IsPresent)
            {
                // Shear modulus from E and the Poisson ratio, used for the G*It term of Ser.
                double G = (checkdata.mat as IMaterial).E / (2.0 * (1.0 + (checkdata.mat as IMaterial).Poisson));
                // For example, sa 1, k1 2, k2 3 and ls 1.5 give Sd = 1e4/(2 + 2) = 2500.
                double Sd = (checkdata.diaphragmData.sa * Math.Pow(10, 4)) / (checkdata.diaphragmData.k1 + (checkdata.diaphragmData.k2 / checkdata.diaphragmData.ls));
                double factor = 1.0;
                if (checkdata.diaphragmData.bp)
                    factor = 0.2;
                double lbuckling = 0.0;
                // The length comes from the side the diaphragm is on: LltbTop for the top,
                // LltbBottom otherwise.
                if (checkdata.diaphragmData.pos == DiaphragmData.position.top)
                    lbuckling = checkdata.LltbTop;
                else
                    lbuckling = checkdata.LltbBottom;

                // A zero length falls back to the member length L, which keeps the divisions in
                // Ser finite.
                if (CI.Extension.IsEqual(lbuckling,0))
                    lbuckling = checkdata.L;
                // module stiffness torsion column per unit lenght
                bckdata.Ser = (((checkdata.mat as IMaterial).E * cp.Iw * Math.PI * Math.PI / Math.Pow(lbuckling, 2) + G * cp.It
                    + (checkdata.mat as IMaterial).E * cp.Iy * Math.PI * Math.PI / Math.Pow(lbuckling, 2) * 0.25 * Math.Pow(cssHeight, 2)) * 70 / Math.Pow(cssHeight, 2));

                // Equality counts as fully braced. With bp set, Sd must be at least five times
                // Ser.
                if ((factor * Sd) >= bckdata.Ser)
                {
                    checkdata.diaphragmData.DiaphFullyBraced = true;
                }
            }
        }

        /// <summary>
        /// Returns the factor Kc for CalcLTBForICrossSection from the moment-diagram type. For
        /// LinearWithPointLoad or Unknown, the type is re-derived by picking the candidate with the
        /// smallest difference value, checked in this order: eccentric point load, linear, point
        /// load, uniform load. A later candidate replaces an earlier one only if it is strictly
        /// smaller, so ties keep the earlier one.
        /// </summary>
        public static double GetCoefficientKc(SteelEN1993Check.MomentDiagramAnalysisData mdata)
        {
            // Copied into a local, so re-deriving the type never changes mdata.
            SteelEN1993Check.MomentDiagramAnalysisData.LoadType type = mdata.loadType;

            if (type == SteelEN1993Check.MomentDiagramAnalysisData.LoadType.LinearWithPointLoad || type == SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Unknown)
            {
                // Starting at 9e+99 means the first comparison succeeds for any difference below
                // that.
                double distance = 9e+99;

                if (distance > mdata.ExcentricPointLoadDifference)
                {
                    distance = mdata.ExcentricPointLoadDifference;
                    // When |Mh| exceeds 1.0, a Psi within 0.001 of zero picks UniformWithLinear
                    // and any other Psi picks EndWithLinear. With |Mh| at most 1.0, the type is
                    // Linear.
                    if (Math.Abs(mdata.Mh) > 1.0)
                        if (CI.Extension.IsZero(mdata.Psi, 0.001))
                            type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.UniformWithLinear;
                        else
                            type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.EndWithLinear;
                    else
                        type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Linear;
                }

                // For example, differences 0.3, 0.1, 0.2 and 0.05 end with the uniform-load
                // candidate, because 0.05 is the smallest.
                if (distance > mdata.LinearMomentDifference)
                {
                    distance = mdata.LinearMomentDifference;
                    type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.LinearTriangular;
                }

                // This candidate applies the same Mh and Psi tests as the eccentric one, so it
                // maps to the same three types.
                if (distance > mdata.PointLoadDifference)
                {
                    distance = mdata.PointLoadDifference;
                    if (Math.Abs(mdata.Mh) > 1.0)
                    {
                        if (CI.Extension.IsZero(mdata.Psi, 0.001))
                            type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.UniformWithLinear;
                        else
                            type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.EndWithLinear;
                    }
                    else
                        type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Linear;
                }

                // The uniform-load candidate maps to EndWithUniform, Uniform3 or Uniform2 using
                // the same Mh and Psi tests.
                if (distance > mdata.QLoadDifference)
                {
                    distance = mdata.QLoadDifference;
                    if (Math.Abs(mdata.Mh) > 1.0)
                    {
                        if (CI.Extension.IsZero(mdata.Psi, 0.001))
                            type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.EndWithUniform;
                        else
                            type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Uniform3;
                    }
                    else
                        type = SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Uniform2;
                }
            }

            switch (type)
            {
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.LinearTriangular:
                    // Psi 0 gives 0.752, Psi 1 gives 1.0 and Psi -1 gives 0.602.
                    return 1.0 / (1.33 - 0.33 * mdata.Psi);
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Uniform2:
                    return 0.94;
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Uniform3:
                    return 0.9;
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.EndWithUniform:
                    return 0.91;
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.Linear:
                    return 0.86;
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.EndWithLinear:
                    return 0.77;
                case SteelEN1993Check.MomentDiagramAnalysisData.LoadType.UniformWithLinear:
                    return 0.82;
                // Any type without its own case, including an Unknown that no difference value
                // replaced, uses 0.94.
                default:
                    return 0.94;
            }
        }
    }
}
