/*
 * Builds the fire design settings chapter of the connection report as an HTML string. BuildAsync
 * returns empty text unless the check type is the primary-beam fire design. Otherwise it writes a
 * level-3 chapter header, reads the Fire branch of the steel settings, and appends level-4
 * sub-chapters: material degradation always, and fire curve and fire protection depending on the
 * calculation mode. Each part builds its own StringBuilder holding a nogrid table of label/value
 * rows, with numbers and unit signs taken from converters created once in the constructor. Enum
 * settings map to localized text and code references, and an unmapped enum value throws.
 */
using PrideZa.Connections.Report.Providers;
using System.Text;
using PrideZa.Connections.Report.Tools;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ReportTools;
using GALVENO.StructModel.Structure.FireExposure;
using CI.Common.UnitConverters;
using PrideZa.ConnectionBasicTypes.BasicTypesHelpers;
using CI.ApplicationSettings.FireDesign;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.SteelCommon.Translations.Explanations;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using ConModeler.Properties;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
    /// <summary>
    /// Input parameters for fire design calculation.
    /// </summary>
    public sealed class FireDesignSettings : IReportSection
    {
        /// <summary>
        /// Supplies the localized chapter title and is read only in BuildAsync.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private readonly ISteelSettingsProvider steelSettingsProvider;
        /// <summary>
        /// Decides whether the fire curve and fire protection parts are written, since FiveMinutes
        /// suppresses both.
        /// </summary>
        private readonly FireDesignCalculationMode fireDesignCalculationMode;
        /// <summary>
        /// The converters below are shared by the parts. Each supplies both the converted number
        /// (through ValueConverter) and the unit sign shown in square brackets in the label
        /// (through GetHtmlUnit), so a row's number and unit always come from the same converter.
        /// </summary>
        private readonly HeatTransferCoefficientConverter heatTransferConverter;
        private readonly ThermalConductivityConverter thermalConductivityConverter;
        private readonly ThicknessUnitConverter thicknessConverter;
        private readonly MassToVolumeConverter massToVolumeConverter;
        /// <summary>
        /// Serves the emissivity rows, whose labels carry no bracketed unit.
        /// </summary>
        private readonly CoeffConverter coeffConverter;
        private readonly SpecificHeatConverter specificHeatConverter;
        /// <summary>
        /// Gates the whole chapter, because only FireDesignPrimaryBeam produces output.
        /// </summary>
        private readonly AnalysisCheckType analysisCheckType;

        /// <summary>
        /// Stores the mode, check type and providers, and creates one instance of each converter so
        /// that repeated BuildAsync calls reuse them.
        /// </summary>
        public FireDesignSettings(FireDesignCalculationMode fireDesignCalculationMode, AnalysisCheckType analysisCheckType, IConnectionChecksResourceProvider connectionChecksResourceProvider, ISteelSettingsProvider steelSettingsProvider)
        {
            this.analysisCheckType = analysisCheckType;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.steelSettingsProvider = steelSettingsProvider;
            this.fireDesignCalculationMode = fireDesignCalculationMode;
            heatTransferConverter = new HeatTransferCoefficientConverter();
            thermalConductivityConverter = new ThermalConductivityConverter();
            thicknessConverter = new ThicknessUnitConverter();
            massToVolumeConverter = new MassToVolumeConverter();
            coeffConverter = new CoeffConverter();
            specificHeatConverter = new SpecificHeatConverter();
        }

        /// <inheritdoc/>
        public Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // For any other check type neither provider is queried, and the result is a completed
            // task holding an empty string rather than null.
            if (analysisCheckType != AnalysisCheckType.FireDesignPrimaryBeam)
            {
                return Task.FromResult(string.Empty);
            }

            StringBuilder sb = new StringBuilder();
            // The same key, FireDesignSettings, is used both to look up the title and as the
            // header's key argument.
            var title = connectionChecksResourceProvider.GetString("FireDesignSettings"); ;
            sb.AppendLine(ProtocolHelpers.WriteChapterHeader(3, title, "FireDesignSettings"));
            // Reads the Steel settings once and takes its Design.Fire branch, which is the single
            // object passed to every part below.
            var fireDesignSettings = steelSettingsProvider.Get<Steel>().Design.Fire;

            // Material degradation is appended before the mode check, so it is always the first
            // sub-chapter.
            sb.Append(GetMaterialDegradationPart(fireDesignSettings));

            // The fire curve and fire protection parts are added in every calculation mode except
            // FiveMinutes. In the FiveMinutes mode the chapter holds just the material degradation
            // part.
            if (fireDesignCalculationMode != FireDesignCalculationMode.FiveMinutes)
            {
                // if it is not standard calculation fire curve settings are meaningless because no fire curve is in action
                sb.Append(GetFireCurvePart(fireDesignSettings));
                sb.Append(GetFireProtectionPart(fireDesignSettings));
            }

            // No step awaits anything. The HTML is built synchronously and wrapped in an already
            // completed task.
            return Task.FromResult(sb.ToString());
        }

        /// <summary>
        /// Writes the level-4 header and a three-row table naming the code reference used for
        /// plates, bolts and welds. It is static because it reads only the passed settings.
        /// </summary>
        private static StringBuilder GetMaterialDegradationPart(
            Fire fireDesignSettings)
        {
            var sb = new StringBuilder();
            var chapterKey = "MaterialDegradation";
            var chapterLabel = Resources.MaterialDegradation;
            sb.Append(
                ProtocolHelpers.WriteChapterHeader(
                    4,
                    chapterLabel,
                    chapterKey));
            sb.AppendLine("<table class=\"nogrid\">");

            const int labelColumnWidth = 250;
            // Only the first row passes the 250 label column width; the bolt and weld rows use the
            // standard-width helper instead.
            ConnReportHelper.AppendTableLine_SetColumnsWidth(sb,
                labelColumnWidth,
                Resources.SteelPlates,
                GetMaterialDegradationCodeReferenceForPlates(
                    fireDesignSettings.MaterialDegradation.SteelPlates));
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                Resources.Bolts,
                GetMaterialDegradationCodeReferenceForBolts(
                    fireDesignSettings.MaterialDegradation.Bolts));
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                Resources.Welds,
                GetMaterialDegradationCodeReferenceForWelds(
                    fireDesignSettings.MaterialDegradation.Welds));
            sb.AppendLine("</table>");

            return sb;
        }

        /// <summary>
        /// Writes the fire resistance class, the curve type text with its bracketed code reference,
        /// and three numeric curve parameters converted for display.
        /// </summary>
        private StringBuilder GetFireCurvePart(
            Fire fireDesignSettings)
        {
            var sb = new StringBuilder();
            var chapterKey = "FireCurve";
            var chapterLabel = Resources.FireCurve;
            sb.Append(
                ProtocolHelpers.WriteChapterHeader(
                    4,
                    chapterLabel,
                    chapterKey));
            sb.AppendLine("<table class=\"nogrid\">");

            const int labelColumnWidth = 250;
            ConnReportHelper.AppendTableLine_SetColumnsWidth(sb,
                labelColumnWidth,
                Resources.FireResistanceClass,
                fireDesignSettings.FireCurve.FireResistanceClass);
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                Resources.FireCurveType,
                GetFireCurveTypeDescriptionWithCodeReference(
                    fireDesignSettings.FireCurve.FireCurveType));
            // The label is α with subscript c followed by the heat-transfer unit sign in brackets.
            // The value is AlphaC run through the same converter.
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                ProtocolHelpers.WriteSubscriptValue("α", "c") + $" [{GetHtmlUnit(heatTransferConverter)}]",
                ValueConverter(fireDesignSettings.FireCurve.AlphaC, heatTransferConverter));
            // Both emissivities use the coefficient converter and get a bare symbol label with no
            // unit.
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                ProtocolHelpers.WriteSubscriptValue("ε", "m"),
                ValueConverter(fireDesignSettings.FireCurve.EpsM, coeffConverter));
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                ProtocolHelpers.WriteSubscriptValue("ε", "f"),
                ValueConverter(fireDesignSettings.FireCurve.EpsF, coeffConverter));
            sb.AppendLine("</table>");

            return sb;
        }

        /// <summary>
        /// Writes the protection header, an Applied Yes/No row, and the material rows only when
        /// protection is applied.
        /// </summary>
        private StringBuilder GetFireProtectionPart(
            Fire fireDesignSettings)
        {
            var sb = new StringBuilder();
            var chapterKey = "FireProtection";
            var chapterLabel = Resources.FireProtection;
            sb.Append(
                ProtocolHelpers.WriteChapterHeader(
                    4,
                    chapterLabel,
                    chapterKey));
            // When this flag is false, the table holds just the Applied row showing No.
            var isFireProtectionApplied = fireDesignSettings.FireProtection.IsFireProtection;
            sb.AppendLine("<table class=\"nogrid\">");
            // Here the first row uses the standard width. The 250 width is set later on the
            // encasement row, and only when protection applies.
            ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                Resources.Applied,
                isFireProtectionApplied ? Resources.Yes : Resources.No);
            if (isFireProtectionApplied)
            {
                const int labelColumnWidth = 250;
                ConnReportHelper.AppendTableLine_SetColumnsWidth(sb,
                    labelColumnWidth,
                    Resources.Encasement,
                    GetFireProtectionEncasementDescription(
                        fireDesignSettings.FireProtection.Encasement));
                // The four material rows share one label pattern: the localized name, the symbol
                // with subscript p, and the converter's unit sign in brackets. Each value passes
                // through that same converter.
                ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                    Resources.SpecificHeat + " " + ProtocolHelpers.WriteSubscriptValue("c", "p") + $" [{GetHtmlUnit(specificHeatConverter)}]",
                    ValueConverter(fireDesignSettings.FireProtection.SpecificHeatCp, specificHeatConverter));
                ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                    Resources.Thickness + " " + ProtocolHelpers.WriteSubscriptValue("d", "p") + $" [{GetHtmlUnit(thicknessConverter)}]",
                    ValueConverter(fireDesignSettings.FireProtection.ThicknessDp, thicknessConverter));
                ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                    Resources.ThermalConductivity + " " + ProtocolHelpers.WriteSubscriptValue("λ", "p") + $" [{GetHtmlUnit(thermalConductivityConverter)}]",
                    ValueConverter(fireDesignSettings.FireProtection.ThermalConductivityLambdaP, thermalConductivityConverter));
                ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(sb,
                    Resources.UnitMass + " " + ProtocolHelpers.WriteSubscriptValue("ρ", "p") + $" [{GetHtmlUnit(massToVolumeConverter)}]",
                    ValueConverter(fireDesignSettings.FireProtection.UnitMassRhoP, massToVolumeConverter));
            }
            // The closing tag comes after the if block, so it is written in both cases.
            sb.AppendLine("</table>");


            return sb;
        }

        /// <summary>
        /// Gets the html representation of the passed converter.
        /// </summary>
        /// <typeparam name="T">Type of converter.</typeparam>
        /// <param name="valueConverter">Instance of converter.</param>
        /// <returns>Corresponding html string for passed converter.</returns>
        private static object GetHtmlUnit<T>(T valueConverter) where T : IValueConverter
        {
            // Calls the converter with the value 0, target type string and parameter htmlSign. The
            // returned object is interpolated into row labels between square brackets.
            return valueConverter.Convert(0d, typeof(string), "htmlSign", null);
        }


        /// <summary>
        /// Gets converted value by the given converter.
        /// </summary>
        /// <typeparam name="T">Type of converter.</typeparam>
        /// <param name="value">The value for conversion.</param>
        /// <param name="converter">The instance of converter.</param>
        /// <returns>Converted value.</returns>
        private static object ValueConverter<T>(double value, T converter) where T : IValueConverter
        {
            // Uses target type double and no parameter. The returned object goes straight into a
            // table row, so its text form is whatever the converter produces.
            return converter.Convert(value, typeof(double), null, null);
        }

        /// <summary>
        /// Joins the helper's code reference, an en dash, the localized word for table, and a table
        /// number. For example, Eurocode gives the European reference followed by "– Table 3.1" in
        /// the current language. Any other value throws SwitchExpressionException.
        /// </summary>
        private static string GetMaterialDegradationCodeReferenceForPlates(SteelMaterialDegradationType degradationType)
        {
            var codeReference = degradationType switch
            {
                SteelMaterialDegradationType.Eurocode => $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceEuropean()} – {Explanations.Table} 3.1",
                SteelMaterialDegradationType.Aisc => $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceAmerican()} – {Explanations.Table} A-4.2.1",
                SteelMaterialDegradationType.Cisc => $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceCanadian()} – {Explanations.Table} K.1",
                _ => throw new SwitchExpressionException(degradationType),
            };

            return codeReference;
        }

        /// <summary>
        /// Follows the same pattern as plates, with tables D.1, A-4.2.3 and K.3 for the three
        /// degradation types.
        /// </summary>
        private static string GetMaterialDegradationCodeReferenceForBolts(SteelMaterialDegradationType degradationType)
        {
            var codeReference = degradationType switch
            {
                SteelMaterialDegradationType.Eurocode => $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceEuropean()} – {Explanations.Table} D.1",
                SteelMaterialDegradationType.Aisc => $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceAmerican()} – {Explanations.Table} A-4.2.3",
                SteelMaterialDegradationType.Cisc => $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceCanadian()} – {Explanations.Table} K.3",
                _ => throw new SwitchExpressionException(degradationType),
            };

            return codeReference;
        }

        private static string GetMaterialDegradationCodeReferenceForWelds(SteelMaterialDegradationType degradationType)
        {
            string codeReference;
            // Welds cite the Eurocode table they share with bolts, and the American or Canadian code
            // as plates and bolts do. Any other degradation type throws.
            if (degradationType == SteelMaterialDegradationType.Eurocode)
            {
                // Produces exactly the same text as the Eurocode case for bolts.
                codeReference = $"{FireDesignHelper.GetSteelMaterialDegradationCodeReferenceEuropean()} – {Explanations.Table} D.1";
            }
            else if (degradationType == SteelMaterialDegradationType.Aisc)
            {
                // Unlike plates and bolts, the American and Canadian cases append no table number,
                // only the helper's reference.
                codeReference = FireDesignHelper.GetSteelMaterialDegradationCodeReferenceAmerican();
            }
            else if (degradationType == SteelMaterialDegradationType.Cisc)
            {
                codeReference = FireDesignHelper.GetSteelMaterialDegradationCodeReferenceCanadian();
            }
            else
            {
                throw new SwitchExpressionException(degradationType);
            }

            return codeReference;
        }

        /// <summary>
        /// Builds a description as the localized curve name, a space, and the code reference in
        /// round brackets.
        /// </summary>
        private static string GetFireCurveTypeDescriptionWithCodeReference(FireCurveType fireCurveType)
        {
            // The bracketed European reference is computed before the switch because three cases
            // share it; the American reference is fetched only inside its own case.
            var codeReferenceEurope = FireDesignHelper.GetFireCurveTypeCodeReferenceEuropean();
            codeReferenceEurope = AddRoundBrackets(codeReferenceEurope);
            switch (fireCurveType)
            {
                case FireCurveType.CurveEuropeanStandard:
                    // For example, the standard European curve yields the localized standard name,
                    // a space, then "(" + the European reference + ")".
                    return string.Join(" ", Resources.FireCurveTypeENStandard, codeReferenceEurope);
                case FireCurveType.CurveEuropeanExternal:
                    return string.Join(" ", Resources.FireCurveTypeENExternal, codeReferenceEurope);
                case FireCurveType.CurveEuropeanHydrocarbon:
                    return string.Join(" ", Resources.FireCurveTypeENHydrocarbon, codeReferenceEurope);
                case FireCurveType.CurveAmerican:
                    var codeReferenceAmerican = FireDesignHelper.GetFireCurveTypeCodeReferenceAmerican();
                    codeReferenceAmerican = AddRoundBrackets(codeReferenceAmerican);
                    return string.Join(" ", Resources.FireCurveTypeAISCStandard, codeReferenceAmerican);
                default:
                    // Any curve type not listed here throws, so the report cannot render a curve
                    // type this switch does not name.
                    throw new SwitchExpressionException(fireCurveType);
            }
        }

        /// <summary>
        /// Maps the contour and hollow encasement types to localized text, and throws for any other
        /// value.
        /// </summary>
        private static string GetFireProtectionEncasementDescription(FireProtectionEncasementType fireProtectionEncasement)
        {
            string description;
            switch (fireProtectionEncasement)
            {
                case FireProtectionEncasementType.Contour:
                    description = Resources.EncasementContour;
                    break;
                case FireProtectionEncasementType.Hollow:
                    description = Resources.EncasementHollow;
                    break;
                default:
                    throw new SwitchExpressionException(fireProtectionEncasement);
            }

            return description;
        }

        /// <summary>
        /// Adds round brackets at the start and the end of the given text.
        /// </summary>
        /// <param name="text">The text to which the brackets shall be applied.</param>
        private static string AddRoundBrackets(string text)
        {
            // Interpolates the bracket characters around the text, so "abc" becomes "(abc)".
            return $"{'('}{text}{')'}";
        }
    }
}
