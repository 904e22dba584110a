/*
 * Computes the three lateral-torsional buckling inputs Zj, Zg and psiF for a steel cross-section,
 * from the sign of a bending moment and a load-position option. The public method stores the
 * option in a field and zeroes the three result properties. It then runs one private routine
 * chosen by CrossSectionType and copies the properties into the caller's ref arguments. Each
 * routine reads shape dimensions or outline coordinates and overwrites the shared properties.
 * Symmetric shapes get psiF = 0 and Zj = 0; mono-symmetric ones take psiF from the compression and
 * tension flange stiffnesses and set Zj = 0.45·psiF·h. Because results pass through instance
 * state, concurrent calls on one instance would overwrite each other's values.
 */
using System;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection.Attributes;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Windows;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry2D.Shapes;
using CI.DataModel;
using GALVENO.Services;
using CI.Common;
using System.Windows.Media;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    // výpočet parametrů Zj/Zg/psiF dle NI_ULTIMATE_CHECK_BASIC_STEEL_CRSC_STRESS
    class BucklingCssPropertiesCalculator
    {
       
        /// <summary>
        /// Option for the current call; every per-shape routine reads it here instead of taking it
        /// as a parameter, so it is valid only after CalculateCssPropertiesForLTB has set it.
        /// </summary>
        LoadingIfluence loadPosInfluence;
        /// <summary>
        /// Gets/Sets part of the warping constant occurred by shear action (for the calculation of MCr when the loading height does not act at the shear centre)
        /// </summary>
        double Zj { get; set; }
        /// <summary>
        /// Gets/Sets parameter describing the position of the point of application of the loads relative to the shear centre (height of loading)
        /// </summary>
        double Zg { get; set; }
        /// <summary>
        /// Gets/Sets cross-section impact factor in the section ((0=resp. 0,5) c ((1,2=-1,2) t
        /// </summary>
        double Psif { get; set; }


        /// <summary>
        /// The incoming values of the ref arguments are ignored and always overwritten. A
        /// cross-section type matched by none of the checks below returns all three as zero. Only
        /// the sign of bendingM is read, and only by the shapes that receive it.
        /// </summary>
        public void CalculateCssPropertiesForLTB(ICrossSection css, double bendingM, LoadingIfluence option, ref double zj, ref double zg, ref double psiF)
        {
            // Must be assigned before dispatch, since the routines below switch on this field.
            loadPosInfluence = option;

            // The reset stops values from an earlier call on this instance reaching the result. It
            // matters wherever a routine leaves a property unwritten: the geometric fallback of
            // CalculateGeneralCss never sets Psif, and a load option outside the three cases
            // leaves Zg untouched.
            Zj = 0.0;
            Zg = 0.0;
            Psif = 0.0;

            // These are independent ifs, not else-ifs, but every test names different enum values,
            // so at most one routine runs per call.
            if (css.CrossSectionType == CrossSectionType.RolledI || css.CrossSectionType == CrossSectionType.RolledISwitched)
            {
                CalculateRolledI(css);
            }
            if (css.CrossSectionType == CrossSectionType.RolledChannel || css.CrossSectionType == CrossSectionType.RolledChannelSwitched)
            {
                CalculateRolledChannel(css);
            }
            if (css.CrossSectionType == CrossSectionType.RolledT)
            {
                CalculateRolledT(css, bendingM);
            }
            if (css.CrossSectionType == CrossSectionType.RolledRHS)
            {
                CalculateRolledRHS(css);
            }
            if (css.CrossSectionType == CrossSectionType.BoxI2)
            {
                CalculateBox2I(css);
            }
            if (css.CrossSectionType == CrossSectionType.BoxL2)
            {
                CalculateBox2L(css);
            }
            if (css.CrossSectionType == CrossSectionType.BoxU2)
            {
                CalculateBox2U(css);
            }
            if (css.CrossSectionType == CrossSectionType.BoxL4)
            {
                CalculateBox4L(css);
            }
            if (css.CrossSectionType == CrossSectionType.BoxFl)
            {
                CalculateBoxFl(css, bendingM);
            }
            if (css.CrossSectionType == CrossSectionType.BoxWeb)
            {
                CalculateBoxWeb(css, bendingM);
            }
            // Both Pair2L and Pair2LX use CalculatePair2L, and both Pair2U variants use
            // CalculatePair2U; Pair2I is dispatched only in its switched form.
            if (css.CrossSectionType == CrossSectionType.Pair2L)
            {
                CalculatePair2L(css, bendingM);
            }
            if (css.CrossSectionType == CrossSectionType.Pair2LX)
            {
                CalculatePair2L(css, bendingM);
            }
            if (css.CrossSectionType == CrossSectionType.Pair2USwitched)
            {
                CalculatePair2U(css);
            }
            if (css.CrossSectionType == CrossSectionType.Pair2U)
            {
                CalculatePair2U(css);
            }
            if (css.CrossSectionType == CrossSectionType.Pair2ISwitched)
            {
                CalculatePair2I(css);
            }
            if (css.CrossSectionType == CrossSectionType.WeldedI)
            {
                CalculateWeldedI(css);
            }
            if (css.CrossSectionType == CrossSectionType.WeldedIAsymetric)
            {
                CalculateWeldedIAssym(css, bendingM);
            }
            if (css.CrossSectionType == CrossSectionType.WeldedT)
            {
                CalculateWeldedT(css, bendingM);
            }
            // Sections without a dedicated shape routine fall back to stored design data or to
            // outline bounds.
            if (css.CrossSectionType == CrossSectionType.OldGeneral || css.CrossSectionType == CrossSectionType.OldGeneralSwitched)
            {
                CalculateGeneralCss(css, bendingM);
            }

            //write back
            zj = Zj;
            zg = Zg;
            psiF = Psif;
        }

        /// <summary>
        /// Uses the DesignDataEN1993Attribute values when the section carries one and returns
        /// early. Otherwise only Zg is derived, from the rotated outline bounds, and Psif keeps the
        /// zero set by the caller.
        /// </summary>
        private void CalculateGeneralCss(ICrossSection css, double bendingM)
        {
            if (css as ElementWithAttributes != null && (css as ElementWithAttributes).HasAttribute<DesignDataEN1993Attribute>())
            {
                DesignDataEN1993Attribute ddatEN = (css as ElementWithAttributes).GetAttribute<DesignDataEN1993Attribute>();

                Zj = ddatEN.Zj;

                double ifc = ddatEN.Ifc;
                double ift = ddatEN.Ift;
                // A negative moment swaps the stored roles, so the flange recorded as tension
                // becomes the compression flange. A zero moment keeps the stored order.
                if (bendingM < 0)
                {
                    ifc = ddatEN.Ift;
                    ift = ddatEN.Ifc;
                }

                // Example: Ifc = 3e6 and Ift = 1e6 give Psif = 2e6 / 4e6 = 0.5. Equal flanges give
                // 0, and both zero gives NaN under double arithmetic rather than an exception.
                Psif = (ifc - ift) / (ifc + ift);
                // Forces Zj to carry the sign of Psif. A stored Zj of −20 with Psif = 0.5 becomes
                // +20, and a Psif of zero leaves Zj as stored.
                if ((Psif * Zj) < 0)
                    Zj *= -1;


                // Only the magnitude of the stored Zg is used; its sign comes from the option. An
                // option outside these three cases leaves Zg at zero.
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.JointFlange:
                        {
                            Zg = Math.Abs(ddatEN.Zg);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * Math.Abs(ddatEN.Zg);
                            break;
                        }
                }

                // Skips the geometric fallback, so the attribute values are final.
                return;
            }

            // Matrix.Rotate expects degrees, so Alpha is converted from radians. The negative
            // angle turns the geometry by −Alpha, so that vertical extents are measured in that
            // rotated frame.
            Matrix rotationM = new Matrix();
            Rect cssBounds = Rect.Empty;
            rotationM.Rotate((-1) * css.CssCharact.Alpha * 180 / Math.PI);

            foreach (ICssComponent item in css.Components.Items)
            {
                var transformed = Region2DTransform.Transform(item.Geometry, ref rotationM);
                var itemBounds = transformed.Outline.Bounds;

                // The first component's bounds seed the union and later ones extend it, so
                // cssBounds encloses every rotated component.
                cssBounds = cssBounds.IsEmpty ? itemBounds : Rect.Union(cssBounds, itemBounds);
            }

            // The centroid, taken as (x0 + Cgx, y0 + Cgy), goes through the same matrix so its Y
            // can be compared with the rotated bounds.
            var transformedCgPoint = rotationM.Transform(new Point(css.CssCharact.x0+css.CssCharact.Cgx, css.CssCharact.y0+css.CssCharact.Cgy));
            // beg and end are the centroid's distances to the two horizontal edges. With bounds
            // spanning Y 0..300 and centroid Y 120 they are 120 and 180, so Zg becomes 180 for
            // JointFlange or −180 for FreeFlange.
            double beg = Math.Abs(cssBounds.Top - transformedCgPoint.Y);
            double end = Math.Abs(cssBounds.Bottom - transformedCgPoint.Y);

            switch (loadPosInfluence)
            {
                case LoadingIfluence.JointFlange:
                    // Zj is already zero from the caller's reset; Psif is not written anywhere on
                    // this path.
                    Zj = 0.0;
                    Zg = Math.Max(beg, end);
                    break;
                case LoadingIfluence.CenterFlange:
                    Zg = 0.0;
                    break;
                case LoadingIfluence.FreeFlange:
                    Zg = (-1.0) * Math.Max(beg, end);
                    break;
            }
        }

        /// <summary>
        /// Zg is half the outer depth for every load option, since this routine does not read the
        /// option; Zj and Psif stay zero. If the first component is not a
        /// CssSteelRectangularHollow, the as-cast yields null and reading Depth throws.
        /// </summary>
        void CalculateRolledRHS(ICrossSection css)
        {
            var crsc = css.Components.Items[0].Geometry as CssSteelRectangularHollow;
            Zj = 0.0;
            Zg = crsc.Depth / 2.0;
            Psif = 0.0;
        }

        /// <summary>
        /// Mono-symmetric welded I. A positive moment treats the upper flange as the compression
        /// flange; zero or a negative moment treats the lower one as compression. Component 0 is
        /// read as the upper flange and component 1 as the lower one.
        /// </summary>
        void CalculateWeldedIAssym(ICrossSection css, double bendingM)
        {
            CrossSectionWeldedIAsym crsc = css as CrossSectionWeldedIAsym;
            Zj = 0.0;
            double Ifc = 0.0;
            double Ift = 0.0;
            double height = 0.0;

            IRegion2D upFlange = crsc.Components.Items[0].Geometry;
            IRegion2D downFlange = crsc.Components.Items[1].Geometry;

            // Distance between the flange mid-planes: web height plus half of each flange
            // thickness.
            height = (crsc.WebHeight + crsc.UpperFlangeThickness / 2 + crsc.BottomFlangeThickness / 2);
            if (bendingM > 0)
            {
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.JointFlange:
                        {
                            // No −1 factor is applied in this routine, for either moment sign. The
                            // sign of Zg follows from where the chosen flange point lies relative
                            // to Cgy, once y0 is added.
                            Zg = upFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + crsc.UpperFlangeThickness + css.CssCharact.y0;
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0;
                            break;
                        }
                }
                // t·b³/12 is the flange's second moment about the web axis, the lateral stiffness
                // that Psif compares.
                Ifc = 1 / 12.0 * crsc.UpperFlangeThickness * Math.Pow(crsc.UpperFlangeWidth, 3);
                Ift = 1 / 12.0 * crsc.BottomFlangeThickness * Math.Pow(crsc.BottomFlangeWidth, 3);
            }
            else
            {
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.JointFlange:
                        {
                            Zg = downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0;
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = upFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + crsc.UpperFlangeThickness + css.CssCharact.y0;
                            break;
                        }
                }
                Ifc = 1 / 12.0 * crsc.BottomFlangeThickness * Math.Pow(crsc.BottomFlangeWidth, 3);
                Ift = 1 / 12.0 * crsc.UpperFlangeThickness * Math.Pow(crsc.UpperFlangeWidth, 3);
            }

            // Example: upper flange 20×300 gives Ifc = 45,000,000, and lower flange 20×200 gives
            // Ift ≈ 13,333,333. Then Psif ≈ 31.67e6 / 58.33e6 ≈ 0.543; with a web of 500, height =
            // 520 and Zj ≈ 0.45·0.543·520 ≈ 127.
            Psif = (Ifc - Ift) / (Ifc + Ift);
            Zj = 0.45 * Psif * height;
        }

        /// <summary>
        /// Doubly symmetric welded I: Zg is the flange thickness plus half the web height, e.g. tf
        /// 15 and hw 400 give 215. JointFlange and any unlisted option fall to the positive
        /// default; Zj and Psif stay zero.
        /// </summary>
        void CalculateWeldedI(ICrossSection css)
        {
            CrossSectionWeldedI crsc = css as CrossSectionWeldedI;
            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * (crsc.FlangeThickness+crsc.WebHeight / 2.0);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = crsc.FlangeThickness + crsc.WebHeight / 2.0;
                        break;
                    }
            }
            Psif = 0.0;
        }

        /// <summary>
        /// Same pattern with the catalogue height of the first component: a 300 deep section gives
        /// Zg = 150, 0 or −150.
        /// </summary>
        void CalculateRolledI(ICrossSection css)
        {
            var crsc = css.Components.Items[0].Geometry as CssSteelShapeIrec;
            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * (crsc.Height / 2.0);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = (crsc.Height / 2.0);
                        break;
                    }
            }
            Psif = 0.0;
        }

        /// <summary>
        /// Channel counterpart of CalculateRolledI, using half the channel depth for Zg.
        /// </summary>
        void CalculateRolledChannel(ICrossSection css)
        {
            var crsc = css.Components.Items[0].Geometry as CssSteelChannel;
            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * (crsc.Depth / 2.0);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = (crsc.Depth / 2.0);
                        break;
                    }
            }
            Psif = 0.0;
        }

        /// <summary>
        /// Psif is fixed at ±1 by the moment sign alone; a zero moment takes the negative branch.
        /// </summary>
        void CalculateRolledT(ICrossSection css, double bendingM)
        {
            if (bendingM > 0)
            {
                Psif = 1.0; // +1.0 tlak v tezisti pasnice => zmensuje napetost na horní pasnici => horni pasnice vetsi odolnost proti KLT
            }
            else
            {
                Psif = (-1.0); // -1.0 tlak v tezisti stojiny => zvetsuje napetost na horní pasnici => horni pasnice mensi odolnost proti KLT
            }

            var crsc = css.Components.Items[0].Geometry as CssSteelShapeTrec;
            // Example: h 200 and tf 10 give Zj = 0.45·195·Psif = ±87.75. Zg stays zero whatever
            // the load option, which this routine does not read.
            Zj = 0.45 * (crsc.Height - crsc.Tf / 2) * Psif;

            Zg = 0.0;
        
        }
        
        // 2x I 
        void CalculateBox2I(ICrossSection css)
        {
            // Only the first component's height is read. Half of it is used as Zg, and Zj and Psif
            // stay zero.
            var crsc = css.Components.Items[0].Geometry as CssSteelShapeIrec;

            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * (crsc.Height / 2.0);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = crsc.Height / 2.0;
                        break;
                    }
            }
            Psif = 0.0;
        }

        // 2x U 
        void CalculateBox2U(ICrossSection css)
        {
            // Uses half the depth of the first channel component; the second component is not
            // read.
            var crsc = css.Components.Items[0].Geometry as CssSteelChannel;

            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * (crsc.Depth / 2.0);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = (crsc.Depth / 2.0);
                        break;
                    }
            }
            Psif = 0.0;
        }

        // 2x L 
        void CalculateBox2L(ICrossSection css)
        {
            // Zg = (Depth + Thickness)/2 of the first angle: a 100 leg with thickness 10 gives
            // ±55.
            var crsc = css.Components.Items[0].Geometry as CssSteelAngle;

            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * ((crsc.Depth + crsc.Thickness) / 2.0);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = (crsc.Depth + crsc.Thickness) / 2.0;
                        break;
                    }
            }
            Psif = 0.0;
        }

        // 2+2 L 
        void CalculateBox4L(ICrossSection css)
        {
            // Zg is the full leg depth of the first angle, e.g. ±100 for a 100 leg.
            var crsc = css.Components.Items[0].Geometry as CssSteelAngle;

            Zj = 0.0;
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * (crsc.Depth);
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = (crsc.Depth);
                        break;
                    }
            }
            Psif = 0.0;
        }

        /// <summary>
        /// When Iy exceeds Ix, Zg is half the wider flange and Psif and Zj are zero. Otherwise it
        /// follows the mono-symmetric pattern of CalculateWeldedIAssym, except that FreeFlange
        /// negates Zg explicitly and the upper-flange distance subtracts y0.
        /// </summary>
        void CalculateBoxFl(ICrossSection css, double bendingM)
        {
            // The as-cast yields null for other section classes, and reading flange widths then
            // throws.
            CrossSectionBoxFl crsc = css as CrossSectionBoxFl;

            if (css.CssCharact.Iy > css.CssCharact.Ix)
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            // Example: flanges 300 and 200 wide give Zg = −150 here and +150 in
                            // the default case.
                            Zg = -1.0 * Math.Max(crsc.BottomFlangeWidth / 2.0, crsc.UpperFlangeWidth / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = Math.Max(crsc.BottomFlangeWidth / 2.0, crsc.UpperFlangeWidth / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
            else
            {
                double Ifc = 0.0;
                double Ift = 0.0;
                double height = 0.0;

                // Components must be ordered upper flange first, then lower flange.
                IRegion2D upFlange = css.Components.Items[0].Geometry;
                IRegion2D downFlange = css.Components.Items[1].Geometry;

                height = (crsc.WebHeight + crsc.UpperFlangeThickness / 2 + crsc.BottomFlangeThickness / 2);
                if (bendingM > 0)
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (upFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + crsc.UpperFlangeThickness - css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = upFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + crsc.UpperFlangeThickness - css.CssCharact.y0;
                                break;
                            }
                    }
                    // Positive moment: the upper flange is the compression side, so its t·b³/12
                    // becomes Ifc.
                    Ifc = 1 / 12.0 * crsc.UpperFlangeThickness * Math.Pow(crsc.UpperFlangeWidth, 3);
                    Ift = 1 / 12.0 * crsc.BottomFlangeThickness * Math.Pow(crsc.BottomFlangeWidth, 3);
                }
                else
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0;
                                break;
                            }
                    }
                    Ifc = 1 / 12.0 * crsc.BottomFlangeThickness * Math.Pow(crsc.BottomFlangeWidth, 3);
                    Ift = 1 / 12.0 * crsc.UpperFlangeThickness * Math.Pow(crsc.UpperFlangeWidth, 3);
                }

                // Psif lies in −1..1 for positive stiffnesses, and Zj scales it by the mid-plane
                // distance exactly as in CalculateWeldedIAssym.
                Psif = (Ifc - Ift) / (Ifc + Ift);
                Zj = 0.45 * Psif * height;
            }
        }

        /// <summary>
        /// Same branching as CalculateBoxFl, but the lower flange is combined with both webs into
        /// one U-shaped part. That part supplies both the lower stiffness and the lower lever arm.
        /// </summary>
        void CalculateBoxWeb(ICrossSection css, double bendingM)
        {
            CrossSectionBoxWeb crsc = css as CrossSectionBoxWeb;

            if (css.CssCharact.Iy > css.CssCharact.Ix)
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * Math.Max(crsc.BottomFlangeWidth / 2.0, crsc.UpperFlangeWidth / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = Math.Max(crsc.BottomFlangeWidth / 2.0, crsc.UpperFlangeWidth / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
            else
            {
                double Ifc = 0.0;
                double Ift = 0.0;
                double height = 0.0;

                IRegion2D upFlange = css.Components.Items[0].Geometry;
                IRegion2D downFlange = css.Components.Items[1].Geometry;

                // Web height below the flange offset, used as the height of each web leg of the
                // U-shaped part.
                double webHeight = crsc.WebHeight - crsc.FlangeDistance;
                // Centroid height of the U-shaped part, as first moment over area. Example:
                // webHeight 100, tw 10 and a 10×200 flange give (100,000 + 10,000) / (2,000 +
                // 2,000) = 27.5.
                double flangesCgag = ((2 * (webHeight * crsc.WebThickness * webHeight / 2.0) + ((crsc.BottomFlangeThickness * crsc.BottomFlangeWidth) * crsc.BottomFlangeThickness / 2.0)) / (2 * webHeight * crsc.WebThickness + (crsc.BottomFlangeThickness * crsc.BottomFlangeWidth)));
                // Outer rectangle b + 2tw wide minus the inner void b wide and webHeight − tbf
                // tall. With the same numbers: (100·220³ − 90·200³)/12 = 344,800,000/12 ≈
                // 28,733,333.
                double bottomflangeIfc = 1.0 / 12.0 * (webHeight * Math.Pow(crsc.BottomFlangeWidth + 2.0 * crsc.WebThickness, 3) - (webHeight - crsc.BottomFlangeThickness) * Math.Pow(crsc.BottomFlangeWidth, 3));

                // upPartToCg goes to the upper flange mid-plane. downPartToCg adds flangesCgag to
                // the distance from Cgy to the lower start Y plus its thickness. Their sum
                // replaces the plain mid-plane height used by other shapes.
                var upPartToCg = Math.Abs(css.Components.Items[0].Geometry.Outline.StartPoint.Y + crsc.UpperFlangeThickness / 2.0 - css.CssCharact.Cgy);
                var downPartToCg = Math.Abs(css.Components.Items[1].Geometry.Outline.StartPoint.Y + crsc.BottomFlangeThickness - css.CssCharact.Cgy) + flangesCgag;

                height = upPartToCg + downPartToCg;

                if (bendingM > 0)
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (upFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + crsc.UpperFlangeThickness - css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = upFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + crsc.UpperFlangeThickness - css.CssCharact.y0;
                                break;
                            }
                    }
                    Ifc = 1 / 12.0 * crsc.UpperFlangeThickness * Math.Pow(crsc.UpperFlangeWidth, 3);
                    // The combined part stands in for the lower flange in both moment directions.
                    Ift = bottomflangeIfc;
                }
                else
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0;
                                break;
                            }
                    }
                    Ifc = bottomflangeIfc;
                    Ift = 1 / 12.0 * crsc.UpperFlangeThickness * Math.Pow(crsc.UpperFlangeWidth, 3);
                }

                // Same Psif and Zj formulas as CalculateBoxFl, applied to the combined lower
                // stiffness and the lever arm above.
                Psif = (Ifc - Ift) / (Ifc + Ift);
                Zj = 0.45 * Psif * height;
            }
        }


        /// <summary>
        /// When Iy exceeds Ix, Zg is half the flange width. Otherwise the single flange is either
        /// the compression flange (positive moment) or the tension flange (zero or negative
        /// moment). The other side's stiffness is zero, so Psif is exactly +1 or −1.
        /// </summary>
        void CalculateWeldedT(ICrossSection css, double bendingM)
        {
            CrossSectionWeldedT crsc = css as CrossSectionWeldedT;

            if (css.CssCharact.Iy > css.CssCharact.Ix)
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * (crsc.FlangeWidth / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = (crsc.FlangeWidth / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
            else
            {
                double Ifc = 0.0;
                double Ift = 0.0;
                double height = 0.0;

                IRegion2D upFlange = css.Components.Items[0].Geometry;
                IRegion2D downFlange = css.Components.Items[1].Geometry;

                // Example: hw 200 and tf 20 give height 210 and Zj = ±0.45·210 = ±94.5.
                height = crsc.WebHeight + crsc.FlangeThickness / 2;
                if (bendingM > 0)
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                // For a positive moment the reference point is the end of outline
                                // segment 1 of component 0, so the segment order of that outline
                                // matters.
                                Zg = -1.0 * (upFlange.Outline.Segments[1].EndPoint.Y - css.CssCharact.Cgy - css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = upFlange.Outline.Segments[1].EndPoint.Y - css.CssCharact.Cgy - css.CssCharact.y0;
                                break;
                            }
                    }
                    // Zero tension stiffness makes Psif = +1 below; the negative branch mirrors
                    // this to −1.
                    Ifc = 1 / 12.0 * crsc.FlangeThickness * Math.Pow(crsc.FlangeWidth, 3);
                    Ift = 0.0;
                }
                else
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0;
                                break;
                            }
                    }
                    Ifc = 0.0;
                    Ift = 1 / 12.0 * crsc.FlangeThickness * Math.Pow(crsc.FlangeWidth, 3);
                }

                Psif = (Ifc - Ift) / (Ifc + Ift);
                Zj = 0.45 * Psif * height;
            }
        }


        /// <summary>
        /// Rotates by +Alpha, converted to degrees, then takes Zg as the larger distance from the
        /// rotated centroid to the ends of outline segments 7 and 0. The outline needs at least
        /// eight segments. The centroid here is (Cgx, Cgy) without the x0/y0 offset.
        /// </summary>
        void CalculateRolledAngle(ICrossSection css)
        {
            var rotMatrix = new System.Windows.Media.Matrix();
            rotMatrix.Rotate(css.CssCharact.Alpha/ Math.PI *180);
            // The explicit cast converts the Point returned by Matrix.Transform back to
            // IdaComPoint2D.
            var topEnd = (IdaComPoint2D)rotMatrix.Transform(css.Components.Items[0].Geometry.Outline.Segments[7].EndPoint);
            var bottomEnd = (IdaComPoint2D)rotMatrix.Transform(css.Components.Items[0].Geometry.Outline.Segments[0].EndPoint);
            var transformCgPoint = (IdaComPoint2D)rotMatrix.Transform(new IdaComPoint2D(css.CssCharact.Cgx, css.CssCharact.Cgy));
            switch (loadPosInfluence)
            {
                case LoadingIfluence.FreeFlange:
                    {
                        Zg = -1.0 * Math.Max(Math.Abs(topEnd.Y- transformCgPoint.Y), Math.Abs(bottomEnd.Y - transformCgPoint.Y));
                        break;
                    }
                case LoadingIfluence.CenterFlange:
                    {
                        Zg = 0.0;
                        break;
                    }
                default:
                    {
                        Zg = Math.Max(Math.Abs(topEnd.Y - transformCgPoint.Y), Math.Abs(bottomEnd.Y - transformCgPoint.Y));
                        break;
                    }
            }
            Psif = 0.0;
            Zj = 0.0;
        }
       
        /// <summary>
        /// When Iy exceeds Ix, Zg runs to the outer edge of the pair, e.g. width 80 with spacing 10
        /// gives ±85. Otherwise it is half the channel depth. Psif and Zj are zero in both
        /// branches.
        /// </summary>
        void CalculatePair2U(ICrossSection css)
        {
            var crsc = css.Components.Items[0].Geometry as CssSteelChannel;

            // Null for non-pair sections, in which case the first branch throws when it reads the
            // spacing.
            PairCrossSection pairdata = css as PairCrossSection;

            if (css.CssCharact.Iy > css.CssCharact.Ix)
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * (crsc.Width + pairdata.DistaceBetweenProfiles / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = (crsc.Width + pairdata.DistaceBetweenProfiles / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
            else
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * (crsc.Depth / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = (crsc.Depth / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
        }

        void CalculatePair2I(ICrossSection css)
        {
            var crsc = css.Components.Items[0].Geometry as CssSteelShapeIrec;

            PairCrossSection pairdata = css as PairCrossSection;

            if (css.CssCharact.Iy > css.CssCharact.Ix)
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * (crsc.Width + pairdata.DistaceBetweenProfiles / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = (crsc.Width + pairdata.DistaceBetweenProfiles / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
            else
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * (crsc.Height / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = (crsc.Height / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
        }

        /// <summary>
        /// When Iy exceeds Ix, Zg matches the other pair routines. Otherwise the horizontal legs of
        /// the pair form a single flange on one side, so Psif is exactly ±1.
        /// </summary>
        void CalculatePair2L(ICrossSection css, double bendingM)
        {
            var crsc = css.Components.Items[0].Geometry as CssSteelAngle;

            PairCrossSection pairdata = css as PairCrossSection;

            if (css.CssCharact.Iy > css.CssCharact.Ix)
            {
                Zj = 0.0;
                switch (loadPosInfluence)
                {
                    case LoadingIfluence.FreeFlange:
                        {
                            Zg = -1.0 * (crsc.Width + pairdata.DistaceBetweenProfiles / 2.0);
                            break;
                        }
                    case LoadingIfluence.CenterFlange:
                        {
                            Zg = 0.0;
                            break;
                        }
                    default:
                        {
                            Zg = (crsc.Width + pairdata.DistaceBetweenProfiles / 2.0);
                            break;
                        }
                }
                Psif = 0.0;
            }
            else
            {
                double Ifc = 0.0;
                double Ift = 0.0;
                double bendMom = bendingM;
                // Lever arm for Zj: leg depth plus half the thickness, e.g. 80 + 5 = 85.
                double height = crsc.Depth + crsc.Thickness / 2.0;

                // Both names refer to component 0, so one angle's outline supplies the reference
                // points for both moment signs.
                IRegion2D upFlange = css.Components.Items[0].Geometry;
                IRegion2D downFlange = css.Components.Items[0].Geometry;

                if (bendMom > 0)
                {
                    
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (upFlange.Outline.Segments[1].EndPoint.Y - css.CssCharact.Cgy - css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = upFlange.Outline.Segments[1].EndPoint.Y - css.CssCharact.Cgy - css.CssCharact.y0;
                                break;
                            }
                    }
                    // Strip of width Width + spacing minus the gap strip of width spacing. With t
                    // 10, W 80 and d 10: (10·90³ − 10·10³)/12 = 7,280,000/12 ≈ 606,667.
                    Ifc = 1 / 12.0 * crsc.Thickness * Math.Pow(crsc.Width+pairdata.DistaceBetweenProfiles, 3)-1 / 12.0 * crsc.Thickness * Math.Pow(pairdata.DistaceBetweenProfiles, 3);
                    Ift = 0.0;
                }
                else
                {
                    switch (loadPosInfluence)
                    {
                        case LoadingIfluence.FreeFlange:
                            {
                                Zg = -1.0 * (downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0);
                                break;
                            }
                        case LoadingIfluence.CenterFlange:
                            {
                                Zg = 0.0;
                                break;
                            }
                        default:
                            {
                                Zg = downFlange.Outline.StartPoint.Y - css.CssCharact.Cgy + css.CssCharact.y0;
                                break;
                            }
                    }
                    Ifc = 0.0;
                    Ift = 1 / 12.0 * crsc.Thickness * Math.Pow(crsc.Width + pairdata.DistaceBetweenProfiles, 3)-1 / 12.0 * crsc.Thickness * Math.Pow(pairdata.DistaceBetweenProfiles, 3);
                }

                // The numerator is Ift − Ifc, the reverse of the other routines. A positive moment
                // yields Psif = −1 and a zero or negative moment yields +1, so with height 85, Zj
                // = ∓38.25.
                Psif = (Ift - Ifc) / (Ift + Ifc);
                Zj = 0.45 * Psif * height;
            }
        }
    }
}
