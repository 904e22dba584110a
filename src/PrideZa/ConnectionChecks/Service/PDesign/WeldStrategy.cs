/*
 * Computes a pre-design weld size from the geometry, materials and settings of one weld, or
 * returns null when it cannot. The weld's first connected part is treated as the base plate and
 * its second as the welded plate. Placement and weld type choose between fixed answers, the weld's
 * own size and a computed size. A computed size comes from a resistance or resistance-ratio
 * formula, is rounded to the settings' precision and is clamped between a thickness-based minimum
 * and, for plates in parallel planes, a maximum. CutBeamStrategy keeps its existing size whenever
 * the result is null.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    using System;
    using System.Linq;
    using System.Windows.Media.Media3D;
    using Vector3D = System.Windows.Media.Media3D.Vector3D;
    using CI.ApplicationSettings.PreDesign;
    using CI.Geometry3D;
    using CI.Mathematics;
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.WsLibCssService;
    using CI;

    public static class WeldStrategy
    {
        /// <summary>
        /// Settings must be non-null when the weld is. Load type, inherited force and weld length
        /// only affect the Resistance approach, and for Normal and Shear the length cancels out, so
        /// only the Inhereted force path depends on it.
        /// </summary>
        public static double? WeldPreDesignAlgoritmus(IWeld weld, IPDSettings pDSettings, CodeType codeType, WeldDesignApproach weldDesignApproach = WeldDesignApproach.Resistance, WeldLoadType weldLoadType = WeldLoadType.Normal, double inheretedResistanceForce = double.NaN, double? weldLength = null)
        {
            if (weld == null)
            {
                return null;
            }

            double resistancePercentage = pDSettings.ResistancePercentage;
            double precissionRoundingWeldSize = pDSettings.PrecisionRoundingWeld;
            IPlate basePlate = weld.ConnectedParts[0] as IPlate;
            IPlate weldedPlate = weld.ConnectedParts[1] as IPlate;
            // A weld that does not join two plates keeps its current size.
            if (basePlate == null || weldedPlate == null)
            {
                return weld.Size;
            }

                               //placement weld
            WeldLinePlacemet placement = weld.Placement;
            //type welding
            WeldTypeCode weldType = weld.WeldType;
            //thickness of welded plate
            var tpd = weldedPlate.Thickness;
            //thickness of base plate
            var tmin = basePlate.Thickness;

            // Outline welds are never computed. A single bevel butt weld gets the thinner plate's
            // thickness, e.g. 0.008 for plates of 0.010 and 0.008, and every other type gets 0.0.
            if (placement == WeldLinePlacemet.Outline)
            {
                if (weldType == WeldTypeCode.PartialPenetrationButtWeld)
                {
                    return 0.0;
                }

                if (weldType == WeldTypeCode.SingleBevelButtWeld)
                {
                     return Math.Min(tpd, tmin);
                }

                return 0.0;
            }

            if (placement == WeldLinePlacemet.Top || placement == WeldLinePlacemet.Bottom)
            {
                if (weldType == WeldTypeCode.PartialPenetrationButtWeld || weldType == WeldTypeCode.None)
                {
                    return weld.Size;
                }

                // Ultimate strength comes from the weld material, read either as steel or as
                // welding material; any other material gives null.
                var mat = weld.Material;
                var fu = 0.0;
                {
                    {
                        var timatS355 = mat as IMatSteel;
                        if (timatS355 != null)
                        {
                            fu = timatS355.fu;
                        }
                        else
                        {
                            var timatS355_ = mat as IWeldingMaterial;
                            if (timatS355_ != null)
                            {
                                fu = timatS355_.fu;
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }

                var line = weld.Geometry.Line2.Segments.FirstOrDefault();
                // Without an explicit length, the length of the first segment of the weld line is
                // used.
                var tmpweldLengthActual = weldLength ?? line.GetLength();
                double fy = 0.0, fu2 = 0.0;
                {
                    // The welded plate must be steel; its yield and ultimate strengths feed the
                    // two formulas.
                    var timatS3552 = weldedPlate.Material as IMatSteel;
                    if (timatS3552 != null)
                    {
                        fy = timatS3552.fy;
                        fu2 = timatS3552.fu;
                    }
                    else
                    {
                        return null;
                    }
                }

                WeldPlatesRelation relation;
                // Plates whose normals are parallel within 1e-06 (absolute dot product 1) are a
                // doubler, which later caps the size; any other angle is a cross joint with no
                // cap.
                if (Extension.IsEqual(Math.Abs(Vector3D.DotProduct(weldedPlate.CenterPlane.NormalVector, basePlate.CenterPlane.NormalVector)), 1, 1e-06))
                {
                    relation = WeldPlatesRelation.Doubler;
                }
                else
                {
                    relation = WeldPlatesRelation.Cross;
                }

                double weldApproachComp = 0.0;
                //Butt weldType
                if (weldType == WeldTypeCode.SingleBevelButtWeld)
                {
                    return weldedPlate.Thickness;
                }
                else if (weldType == WeldTypeCode.StraightLinedFillet || weldType == WeldTypeCode.TackWeld || weldType == WeldTypeCode.PlugWeld)
                {
                    if (weldDesignApproach == WeldDesignApproach.Resistance)
                    {
                        double weldforcefinal = 0.0;
                        if (weldLoadType == WeldLoadType.Normal)
                        {
                            weldforcefinal = tmpweldLengthActual * tpd * fy * resistancePercentage;
                        }
                        else if (weldLoadType == WeldLoadType.Shear)
                        {
                            weldforcefinal = tmpweldLengthActual * tpd * fy * resistancePercentage / Math.Sqrt(3);
                        }
                        else if (weldLoadType == WeldLoadType.Inhereted)
                        {
                            weldforcefinal = inheretedResistanceForce;
                        }

                        // Length cancels for Normal and Shear. For example, tpd 0.01, fy 355e6, fu
                        // 490e6 and percentage 1 under Normal give 0.01 × 355e6 / (0.46 × 490e6) ≈
                        // 0.01575; Shear divides this by √3.
                        weldApproachComp = weldforcefinal / (0.46 * tmpweldLengthActual * fu);
                    }
                    else if (weldDesignApproach == WeldDesignApproach.ResistanceRatio)
                    {
                        // Scales the welded plate's thickness by the ratio of its ultimate
                        // strength to the weld's.
                        weldApproachComp = 1.1 * tpd * fu2 / fu * resistancePercentage;
                    }
                }
                else
                {
                    return weld.Size;
                }
                
                double minForNormal = pDSettings.PreferredRounding == PreferredRounding.Length_1_8_mm ? 0.003175 : 0.0025;
                // Thickness-based minimum: the thinner plate is scaled by 1000, raised to 0.48 and
                // scaled back, so 0.01 gives about 0.00302. If that is smaller than the floor
                // chosen by the rounding setting, the floor is used.
                double minForCyclic = Math.Pow(Math.Min(tpd, tmin) * 1000, 0.48) / 1000;
                
                minForCyclic = Math.Max(minForNormal, minForCyclic);
                // Upper bound tied to the welded plate, kept only for doublers.
                double maxForOneSide = tpd / Math.Sqrt(2);
                if (pDSettings.WeldSizeType == WeldSizeType.thiknessThroat)
                {
                    // In this mode the bounds and the computed size are multiplied by √2 before
                    // rounding and divided after, so the rounding grid applies to the value times
                    // √2. The minimum is rounded with mode up and the doubler maximum with mode
                    // down.
                    minForCyclic = Rounding.Mround2(minForCyclic * Math.Sqrt(2), precissionRoundingWeldSize, "up") / Math.Sqrt(2);
                    if (relation == WeldPlatesRelation.Doubler)
                    {
                        maxForOneSide = Rounding.Mround2(maxForOneSide * Math.Sqrt(2), precissionRoundingWeldSize, "down") / Math.Sqrt(2);
                    }
                    else if (relation == WeldPlatesRelation.Cross)
                    {
                        maxForOneSide = double.PositiveInfinity;
                    }

                    if (weldType == WeldTypeCode.TackWeld || weldType == WeldTypeCode.PlugWeld)
                    {
                        weldApproachComp = Rounding.Mround2(weldApproachComp * Math.Sqrt(2), precissionRoundingWeldSize, "") / Math.Sqrt(2);
                    }
                    else if (weldType == WeldTypeCode.StraightLinedFillet)
                    {
                       // A straight fillet's computed value is halved before rounding, while tack
                       // and plug welds are not; e.g. 0.01575 becomes 0.007875.
                       weldApproachComp = Rounding.Mround2(weldApproachComp / 2 * Math.Sqrt(2), precissionRoundingWeldSize, "") / Math.Sqrt(2);
                    }

                    // Returns the computed size when it lies strictly inside the bounds, otherwise
                    // the bound it reaches; a cross joint's infinite maximum leaves only the
                    // minimum in force.
                    if (weldApproachComp.IsGreater(minForCyclic, 1e-10) && weldApproachComp.IsLesser(maxForOneSide, 1e-10))
                    {
                        return weldApproachComp;
                    }
                    else if (weldApproachComp.IsLesserOrEqual(minForCyclic, 1e-10))
                    {
                        return minForCyclic;
                    }
                    else if (weldApproachComp.IsGreaterOrEqual(maxForOneSide, 1e-10))
                    {
                        return maxForOneSide;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (pDSettings.WeldSizeType == WeldSizeType.throat)
                {
                    // Same rounding and clamping as the branch above, applied to the values
                    // directly without the √2 scaling.
                    minForCyclic = Rounding.Mround2(minForCyclic, precissionRoundingWeldSize, "up");
                    if (relation == WeldPlatesRelation.Doubler)
                    {
                        maxForOneSide = Rounding.Mround2(maxForOneSide, precissionRoundingWeldSize, "down");
                    }
                    else if (relation == WeldPlatesRelation.Cross)
                    {
                        maxForOneSide = double.PositiveInfinity;
                    }

                    if (weldType == WeldTypeCode.TackWeld || weldType == WeldTypeCode.PlugWeld)
                    {
                        weldApproachComp = Rounding.Mround2(weldApproachComp, precissionRoundingWeldSize, "");
                    }
                    else if (weldType == WeldTypeCode.StraightLinedFillet)
                    {
                        weldApproachComp = Rounding.Mround2(weldApproachComp / 2, precissionRoundingWeldSize, "");
                    }

                    if (weldApproachComp.IsGreater(minForCyclic, 1e-10) && weldApproachComp.IsLesser(maxForOneSide, 1e-10))
                    {
                        return weldApproachComp;
                    }
                    else if (weldApproachComp.IsLesserOrEqual(minForCyclic, 1e-10))
                    {
                        return minForCyclic;
                    }
                    else if (weldApproachComp.IsGreaterOrEqual(maxForOneSide, 1e-10))
                    {
                        return maxForOneSide;
                    }

                    return null;
                }
                else
                {
                    // Any other weld size type gives null.
                    return null;
                }
            }

            // Any placement other than Outline, Top or Bottom throws.
            throw new NotImplementedException();
        }
    }
}
