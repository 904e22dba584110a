/*
 * Helpers in this part of the static presenter class inspect a reinforced section model and
 * prepare text for printed calculation models. BuildEdgeCoverLines turns an area outline's
 * edge-cover definitions into formatted lines, either one line for a uniform cover or one line per
 * typed edge. The material getters depend on the Find helpers, which take the material from the
 * first matching bar, stirrup or tendon component. The getters then return null when the model
 * contains component kinds that rule out a single material.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using CI.Common.UnitConverters;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.StructModel.Libraries.Material;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class ReinfSectionModelPresenter
    {
        #region Calc. models - helper functions

        /// <summary>
        /// True when any entry of the model's component list equals the given bar by ==. The
        /// entries themselves are compared, not their Component property.
        /// </summary>
        private static bool ContainsLoopedBar(IOneLoopedBar loopedBar, IReinforcedSectModel sectModel)
        {
            return sectModel.GetSectCompsList().Any(m => m == loopedBar);
        }

        #endregion

        #region Print calc. models (Dxxx) - helper functions
        /// <summary>
        /// Returns null when there is nothing to print. Otherwise it returns a header line followed
        /// by one formatted line per cover value.
        /// </summary>
        private static IList<string> BuildEdgeCoverLines(IReinforcedSection sectUnderAnalysis)
        {
            if (sectUnderAnalysis == null || sectUnderAnalysis.OriginArea.Outline == null || sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().Count < 1)
            {
                return null;
            }
            // Null is returned here only when both ExpType and Print are null or empty; having
            // either one is enough to continue.
            if (sectUnderAnalysis.OriginArea.ExpType == null || sectUnderAnalysis.OriginArea.ExpType.Count < 1)
            {
                if (sectUnderAnalysis.OriginArea.Print == null || sectUnderAnalysis.OriginArea.Print.Count < 1)
                {
                    return null;
                }
            }

            var conv = new PLConverter();
            var sectionId = "Область" + " \\A{";
            IList<string> resList = new List<string>();
            // The list is passed by ref, so AddWrappedLines may replace it as well as append the
            // header to it.
            AddWrappedLines(sectionId, ref resList);
            // Despite its name, this flag is true when at least one definition is not Absolute. It
            // selects the single-line branch below.
            bool allEqual = sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().Any(e => e.CoverValueType != EdgeCoverType.Absolute);
            var isWithPrintOutline = false;
            if (allEqual)
            {
                var print = sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().FirstOrDefault(e => e.CoverValueType == EdgeCoverType.Absolute);
                if (print != null)
                {
                    isWithPrintOutline = !sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().Any(e => e.CoverValueType != EdgeCoverType.Relative);
                    allEqual = !isWithPrintOutline;
                }
            }

            // Single-line branch: the first Relative definition supplies the distance. If no
            // Relative definition exists, only the header line is returned.
            if (allEqual)
            {
                var maxCover = sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().FirstOrDefault(e => e.CoverValueType == EdgeCoverType.Relative);
                if (maxCover != null)
                {
                    var distance = maxCover.Value;
                    // Every definition must share that distance, or the method returns null. For
                    // example, covers of 30, 30 and 30 yield one "B" line, while 30, 30 and 25
                    // yield null.
                    if (!sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().Any(e => e.Value != distance))
                    {
                        // The cover value is converted with default formatting; the trailing value
                        // 1 uses the "0.00" format string.
                        var stringLine = "B" + " \\A{" + (string)conv.Convert(distance, typeof(double), null, null) + "} \\P{" + (string)conv.Convert(1d, typeof(double), "0.00", null);
                        resList.Add(stringLine);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                // Absolute entries are printed only when no Top definition exists.
                var printAbsolute = !sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList().Any(e => e.CoverValueType == EdgeCoverType.Top);
                foreach (var edgeCover in sectUnderAnalysis.OriginArea.Outline.GetEdgeCoverDefinitionsList())
                {
                    var stringLine = string.Empty;
                    switch (edgeCover.CoverValueType)
                    {
                        case EdgeCoverType.Absolute: // 0
                            if (!printAbsolute)
                            {
                                continue;
                            }

                            stringLine = "u";
                            // Clearing printAbsolute here makes later Absolute entries hit the
                            // continue above, so at most the first one is printed.
                            if (isWithPrintOutline)
                            {
                                printAbsolute = false;
                            }

                            break;
                        case EdgeCoverType.Top: // 1
                            stringLine = "B";
                            break;
                        case EdgeCoverType.Bottom: // 2
                            stringLine = "V";
                            break;
                        case EdgeCoverType.Left: // 3
                            stringLine = "C";
                            break;
                        case EdgeCoverType.Right: // 4
                            stringLine = "P";
                            break;
                        case EdgeCoverType.Relative: // 5
                            stringLine = "H";
                            break;
                        case EdgeCoverType.Surface: // 6
                            stringLine = "F";
                            break;
                    }

                    // Covers within 1e-9 of zero produce no line. For example, Top 25, Bottom 0
                    // and Left 30 give only "B" and "C" lines.
                    if (!edgeCover.Value.IsZero(0.000000001))
                    {
                        stringLine = stringLine + " \\A{" + (string)conv.Convert(edgeCover.Value, typeof(double), null, null) + "} \\P{" + (string)conv.Convert(1d, typeof(double), "0.00", null);
                        resList.Add(stringLine);
                    }
                }
            }

            return resList;
        }

        /// <summary>
        /// Null when the model is null or has no bar or stirrup material. It is also null when any
        /// component list entry is a simple filling outline, a void or a non-transverse
        /// reinforcement part; those checks test the entry itself, not its Component.
        /// </summary>
        private static IMatReinforcement GetReinforcementMaterial(IReinforcedSectModel sectUnderAnalysis)
        {
            if (sectUnderAnalysis == null)
            {
                return null;
            }

            var reinfForce = FindReinforcementMaterial(sectUnderAnalysis);
            if (reinfForce == null)
            {
                return null;
            }

            if (sectUnderAnalysis.GetSectCompsList().Any(comp => comp is ICssSimpleFillingOutline))
            {
                return null;
            }

            if (sectUnderAnalysis.GetSectCompsList().Any(comp => comp is ICssStatVoid))
            {
                return null;
            }
            
            if (sectUnderAnalysis.GetSectCompsList().Any(comp => comp is ICssNonTransReinf_partCompBase))
            {
                return null;
            }

            return reinfForce;
        }

        private static IMatPrestressSteel GetPrestressMaterial(IReinforcedSectModel sectUnderAnalysis, IList<IReinfBarsGroupBase> groups)
        {
            if (sectUnderAnalysis == null)
            {
                return null;
            }

            var prestForce = FindPrestressMaterial(sectUnderAnalysis);
            if (prestForce == null)
            {
                return null;
            }

            // Only a simple filling outline blocks the prestress material; voids and other
            // component kinds do not.
            if (sectUnderAnalysis.GetSectCompsList().FirstOrDefault(comp => comp is ICssSimpleFillingOutline) != null)
            {
                return null;
            }

            return prestForce;
        }

        /// <summary>
        /// Bars take precedence: the first IReinfBarBase component decides the result. If its
        /// material is not IMatReinforcement, the as-cast gives null and stirrups are never
        /// consulted.
        /// </summary>
        private static IMatReinforcement FindReinforcementMaterial(IReinforcedSectModel sectUnderAnalysis)
        {
            var compLinear = sectUnderAnalysis.GetSectCompsList().Where(comp => comp.Component is IReinfBarBase);
            foreach (var comp in compLinear)
            {
                if (comp.Component is IReinfBarBase linearComp)
                {
                    return linearComp.GetBarMaterial() as IMatReinforcement;
                }
            }

            // Reached only when the model has no bar components; the first stirrup's Material is
            // returned.
            compLinear = sectUnderAnalysis.GetSectCompsList().Where(comp => comp.Component is IOneStirrup);
            foreach (var comp in compLinear)
            {
                if (comp.Component is IOneStirrup)
                {
                    return (comp.Component as IOneStirrup).Material;
                }
            }

            return null;
        }

        /// <summary>
        /// The first ITendonBar component decides the result. A material that is not
        /// IMatPrestressSteel yields null rather than a search of later tendons.
        /// </summary>
        private static IMatPrestressSteel FindPrestressMaterial(IReinforcedSectModel sectUnderAnalysis)
        {
            var compLinear = sectUnderAnalysis.GetSectCompsList().Where(comp => comp.Component is ITendonBar);
            foreach (var comp in compLinear)
            {
                if (comp.Component is ITendonBar)
                {
                    return (comp.Component as ITendonBar).GetBarMaterial() as IMatPrestressSteel;
                }
            }

            return null;
        }

        #endregion
    }
}
