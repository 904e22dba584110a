/*
 * Turns a reinforced section's reinforcement results into display text lines. Each collector first
 * checks that at least one section component is in the calculation and picks the bar groups to
 * report. It then gets result entries from reinfInfoInLCSofAppliedLoad and starts the list with a
 * localized headline, which also names the prestressing steel when getMatPrestressSteel finds one.
 * AppendResultLines then sorts the entries and formats each one into a line. Every line goes
 * through AddWrappedLines into the same list, passed by ref, so the headline always comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Common.Extensions;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionModelPresenter {

        /// <summary>
        /// Sorts the entries, formats one line per entry and appends it to additionalInfo. Entries
        /// with a count of zero or less, or an area within 1E-9 of zero, produce no line.
        /// splitRebarsToSingleRebars switches between per-bar lines, which carry coordinates, and
        /// grouped lines, which do not. markPLLConnections suppresses the per-line material name.
        /// </summary>
        private static void AppendResultLines(
            IList<ResultEntry> reinfInfo,
            IReinforcedSection rcSection,
            bool splitRebarsToSingleRebars,
            double rebarSingleBarMinAngle,
            bool markPLLConnections,
            ref IList<string> additionalInfo
        ) {
            var plConverter = PLConverter.Instance;
            var tendonDiameterConverter = TendonDiameterConverter.Instance;
            var angleconverter = AngleConverter.Instance;
            var pllConverter = PLLConverter.Instance;
            IEnumerable<ResultEntry> query;
            // In split mode the area sort is ascending only when rebarSingleBarMinAngle is within
            // 0.0001 of π; otherwise it is descending. Ties are broken by gamma, then by a text
            // key: the tendon's PLLType for tendons, the diameter for other entries.
            if (splitRebarsToSingleRebars) {
                if (rebarSingleBarMinAngle.IsAlmostEqual(MMat.PI, 0.0001)) {
                    query = reinfInfo.OrderBy(item => item.area).
                        ThenBy(item => item.gamma).
                        ThenBy(item => {
                            if (item is TendonResultEntry) {
                                return (item as TendonResultEntry).PLLType.ToString();
                            } else {
                                return item.diameter.ToString();
                            }
                        });
                } else {
                    query = reinfInfo.OrderByDescending(item => item.area).
                        ThenBy(item => item.gamma).
                        ThenBy(item => {
                            if (item is TendonResultEntry) {
                                return (item as TendonResultEntry).PLLType.ToString();
                            } else {
                                return item.diameter.ToString();
                            }
                        });
                }                
            } else {
                // In grouped mode the largest counts come first, and ties are broken by the same
                // text key.
                query = reinfInfo.OrderByDescending(item => item.count).
                        ThenBy(item => {
                            if (item is TendonResultEntry) {
                                return (item as TendonResultEntry).PLLType.ToString();
                            } else {
                                return item.diameter.ToString();
                            }
                        });
            }
            foreach (var ri in query) {
                if (ri.count > 0) {
                    if (!ri.area.IsAlmostEqual(0, 1E-9)) {
                        // Here ri.area is treated as a bar diameter, giving the total circular
                        // area of all bars. For example, area 0.012 and count 4 give π·0.012²/4·4
                        // ≈ 0.000452.
                        var totalArea = MMat.PI * ri.area.Pow(2) / 4 * ri.count;
                        // Calling a converter with the parameter "unit" and the value 1 yields the
                        // unit text placed after each value. The '²' appended to that text marks
                        // an area.
                        string info = string.Format("{0:d} × {1}{2} ({3} {4}{5})", ri.count, 'ø', (string)plConverter.Convert(ri.area, typeof(double), null, null), (string)pllConverter.Convert(totalArea, typeof(double), null, null), (string)plConverter.Convert(1d, typeof(double), "unit", null), '²');
                        if (ri is TendonResultEntry) {
                            var rt = ri as TendonResultEntry;
                            // For tendons the whole line is rebuilt. The "n × " prefix appears
                            // only when count is above 1. The area shown is Ap times strandCount,
                            // without multiplying by count.
                            info = ri.count <= 1 ? string.Empty : ri.count.ToString() + " × ";
                            info = string.Format("{0}{1}{2}{3} ({4} {5}{6})", info, rt.strandCount, 'ø', (string)tendonDiameterConverter.Convert(rt.strandDiameter, typeof(double), null, null), (string)pllConverter.Convert(rt.Ap * rt.strandCount, typeof(double), null, null), (string)tendonDiameterConverter.Convert(1d, typeof(double), "unit", null), '²');
                        }
                        // When a prestressing steel was found, the headline already names it, so
                        // the material name is added per line only when none was found.
                        if (!markPLLConnections) {
                            info = string.Concat(info, " (", ri.materialName, ")");
                        }
                        // A line that groups several bars reports only the shared z. A single bar
                        // reports both y and z.
                        if (splitRebarsToSingleRebars) {
                            if (ri.count > 1) {
                                info = string.Concat(new string[] { info, ", z = ", (string)plConverter.Convert(ri.posZ, typeof(double), null, null), " ", (string)plConverter.Convert(1d, typeof(double), "unit", null) });
                            } else {
                                info = string.Concat(new string[] { info, ", ", "[y, z] =", " ", (string)plConverter.Convert(ri.posY, typeof(double), null, null), ", ", (string)plConverter.Convert(ri.posZ, typeof(double), null, null), " ", (string)plConverter.Convert(1d, typeof(double), "unit", null) });
                            }
                        }
                        if (ri is AngleResultEntry) {
                            var ra = ri as AngleResultEntry;
                            info = string.Concat(new string[] { info, ", α = ", (string)angleconverter.Convert(ra.rotation, typeof(double), null, null), " ", (string)angleconverter.Convert(1d, typeof(double), "unit", null) });
                            // β is appended only when the inclination differs from zero by more
                            // than 1e-6; α is always shown for angle entries.
                            if (!ra.inclination.IsAlmostZero(1e-6)) {
                                info = string.Concat(new string[] { info, ", β = ", (string)angleconverter.Convert(ra.inclination, typeof(double), null, null), " ", (string)angleconverter.Convert(1d, typeof(double), "unit", null) });
                            }
                        }
                        AddWrappedLines(info, ref additionalInfo);
                    }
                }
            }           
        }

        private static IList<string> CollectSectionResults(
            IReinforcedSectModel sectModel,
            IReinforcedSection rcSection,
            SetupPresenter setupPresenter,
            double rebarSingleBarMinAngle
        ) {
            // Returns null rather than an empty list, so callers must handle null both for a
            // missing model and for a model with no component in the calculation.
            if (sectModel == null) return null;
            if (sectModel.SectComponents.Count(_ => _.IsInCalculation) < 1) return null;
            string info = string.Empty;
            // Only groups whose steel passes IsPositivePLL and has a strain safety factor above
            // zero are passed on.
            var annSteels = rcSection.ReinfBarsGroups.Where(_ => _.MatSteel.GetMatSteel().IsPositivePLL() && _.MatSteel.getStrainSafetyFactor() > 0).ToList();
            if (annSteels != null) {
                var reinfInfo = reinfInfoInLCSofAppliedLoad(sectModel, rcSection, annSteels, setupPresenter);
                // Null or empty results also yield null, so no headline is ever returned on its
                // own.
                if (reinfInfo != null) {
                    if (reinfInfo.Count > 0) {
                        info = string.Concat(CIResources.LocalizationResourcesManager.GetString("PanelReinfProp.Headline"), ":");
                        var mPresSteel = getMatPrestressSteel(sectModel, rcSection.ReinfBarsGroups);
                        if (mPresSteel != null) {
                            info = string.Concat(info, " (", mPresSteel.NameStd, ")");
                        }
                        IList<string> additionalInfo = GALVENO.Text.Strings(); 
                        AddWrappedLines(info, ref additionalInfo);
                        // GetLongStrings from the setup decides between the split per-bar layout
                        // and the grouped layout.
                        AppendResultLines(reinfInfo, rcSection, setupPresenter.GetLongStrings(), rebarSingleBarMinAngle, (mPresSteel != null), ref additionalInfo);
                        return additionalInfo;
                    }
                }
            }
            return null;
        }

        private static IList<string> CollectSectionResultsIfAny(
            IReinforcedSectModel sectModel,
            IReinforcedSection rcSection,
            SetupPresenter setupPresenter,
            double rebarSingleBarMinAngle
        ) {
            // This does the same as CollectSectionResults, except that the bar group filter below
            // drops the IsPositivePLL condition and keeps only the safety factor test.
            if (sectModel == null || !sectModel.SectComponents.Any(_ => _.IsInCalculation)) return null;
            string info = string.Empty;
            // Groups are kept whenever their steel's strain safety factor is above zero, so steel
            // that fails IsPositivePLL is reported here too.
            var annSteels = rcSection.ReinfBarsGroups.Where(_ =>  _.MatSteel.getStrainSafetyFactor() > 0).ToList();
            if (annSteels != null) {
                var reinfInfo = reinfInfoInLCSofAppliedLoad(sectModel, rcSection, annSteels, setupPresenter);
                if (reinfInfo != null) {
                    if (reinfInfo.Count > 0) {
                        info = string.Concat(CIResources.LocalizationResourcesManager.GetString("PanelReinfProp.Headline"), ":");
                        var mPresSteel = getMatPrestressSteel(sectModel, rcSection.ReinfBarsGroups);
                        if (mPresSteel != null) {
                            info = string.Concat(info, " (", mPresSteel.NameStd, ")");
                        }
                        // A fresh list is created for each call, with the headline added before
                        // any entry lines.
                        IList<string> additionalInfo = GALVENO.Text.Strings();
                        AddWrappedLines(info, ref additionalInfo);
                        AppendResultLines(reinfInfo, rcSection, setupPresenter.GetLongStrings(), rebarSingleBarMinAngle, (mPresSteel != null), ref additionalInfo);
                        return additionalInfo;
                    }
                }
            }
            return null;
        }
        
    }
}
