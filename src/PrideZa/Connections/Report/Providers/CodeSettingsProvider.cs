/*
 * Turns the stored steel settings of one national design code into labeled rows for the
 * calculation-settings section of a connection report. GetTableRows chooses a builder from the
 * code type given at construction. It fetches that code's settings object from the steel settings
 * provider and passes it to the builder. Each builder computes the unit sign once, then appends
 * rows of label, formatted value, unit and reference in a fixed order. Numbers go through one
 * shared coefficient converter and flags through one shared yes/no converter, always with the
 * constructor culture. Labels come from two resource providers; references come from the reference
 * provider, code constants, helpers, resource texts or literal strings.
 */
using CodeReferencesHelper = PrideZa.ConnectionBasicTypes.Check.Formulas.CodeReferencesHelper;
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.Helpers;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using PrideZa.ConnectionBasicTypes.BasicTypesHelpers;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using PrideZa.SharedSettings;
using PrideZa.SteelCommon.Translations;
using PrideZa.SteelCommon.Translations.Explanations;

namespace PrideZa.Connections.Report.Providers
{
    /// <summary>
    /// Builds the calculation-settings table for one report. The culture, code type and set of
    /// enabled checks are fixed at construction. Each national code gets its own row list, order
    /// and code references.
    /// </summary>
    public class CodeSettingsProvider : ICodeSettingsProvider
    {
        /// <summary>
        /// All dependencies are stored as given, with no null checks. A null provider only fails
        /// when GetTableRows reaches the first row that uses it.
        /// </summary>
        public CodeSettingsProvider(CultureInfo cultureInfo, CodeType codeType,
            ISet<AnalysisCheckType> analysisCheckTypes, ISteelSettingsProvider steelSettingsProvider,
            ICodeReferenceProvider codeReferenceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider,
            ISharedSettingsResourceProvider sharedSettingsResourceProvider)
        {
            // The culture goes to every converter call, for values and for the unit sign alike.
            // Label lookups through the resource providers take only a key and never receive it.
            this.cultureInfo = cultureInfo;
            // The code type picks the builder in GetTableRows. It also feeds CodeTypeHelper for
            // the bolt-distance symbols appended to labels, so the chosen builder and those
            // symbols always follow the same value.
            this.codeType = codeType;
            // Only European reads this set, to decide whether the fire and fatigue safety-factor
            // rows appear. Membership is tested with Contains, so a duplicate entry has no effect.
            this.analysisCheckTypes = analysisCheckTypes;
            // Settings are fetched from this provider by type on each GetTableRows call. The
            // generic argument in each switch arm must be the settings class of that code.
            this.steelSettingsProvider = steelSettingsProvider;
            // Only the European, American and Canadian builders read clause references from this
            // provider. The other codes use constants, helpers or resource texts, so a different
            // provider here changes only those three tables.
            this.codeReferenceProvider = codeReferenceProvider;
            // Supplies nearly every row label and, for the European and Canadian builders, the
            // localized nonlinearity reference text. Every builder depends on it.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            // Read only by the Chinese builder, for the labels of its five anchor safety factors.
            this.sharedSettingsResourceProvider = sharedSettingsResourceProvider;

            // One converter instance of each kind serves every row. Both are used with
            // typeof(string) and the constructor culture, so numbers and yes/no text follow the
            // report language.
            this.ync = new BooleanToYesNoStringConverter();
            // GetCcUnitSign also asks this instance for its unit sign, so the unit column and the
            // numeric values are produced by the same converter.
            this.cc = new CoeffConverter();
        }

        /// <summary>
        /// Returns the report rows for the code type fixed in the constructor. Steel settings are
        /// read on every call, not cached, so later changes in the provider show up in the next
        /// table. Each call builds and returns a new list, so callers may change it freely.
        /// </summary>
        public IEnumerable<CodeSettingsTableRow> GetTableRows()
        {
            // Each national code has its own settings type, fetched from the provider. Adding a
            // code type means adding a case here and a builder below. Otherwise the default branch
            // throws.
            switch (codeType)
            {
                // Each arm passes the provider result straight to the builder. Each builder first
                // reads the Calculation member of that result, so a null settings object raises
                // NullReferenceException there rather than in this method.
                case CodeType.AISC360_16:
                    return American(steelSettingsProvider.Get<SteelUS>());
                case CodeType.CAN344_19:
                    return Canadian(steelSettingsProvider.Get<SteelCAN>());
                case CodeType.AS4100_20:
                    return Australian(steelSettingsProvider.Get<SteelAUS>());
                case CodeType.SNIP_2011:
                    return Russian(steelSettingsProvider.Get<SteelRU>());
                case CodeType.GB50017_17:
                    return Chinesse(steelSettingsProvider.Get<SteelCHN>());
                case CodeType.IS800_2007:
                    return Indian(steelSettingsProvider.Get<SteelIND>());
                case CodeType.HK_2011:
                    return HongKongian(steelSettingsProvider.Get<SteelHKG>());
                // The Eurocode and the 2023 draft base share one settings type and one set of
                // rows.
                case CodeType.EUROCODE:
                case CodeType.EU_DRAFT_2023_Base:
                    return European(steelSettingsProvider.Get<SteelEN>());
                default:
                    // An unmapped code type throws SwitchExpressionException instead of returning
                    // an empty table. A report then never silently lacks its settings section.
                    throw new System.Runtime.CompilerServices.SwitchExpressionException(codeType);
            }
        }

        #region Private props

        /// <summary>
        /// Used for every boolean row in all builders. Each call passes typeof(string) and the
        /// report culture, and ToString is called on the object result to get the cell text.
        /// </summary>
        private readonly BooleanToYesNoStringConverter ync;
        /// <summary>
        /// Formats every numeric setting. Through GetCcUnitSign it also supplies the sign placed in
        /// the unit column beside those values.
        /// </summary>
        private readonly CoeffConverter cc;
        /// <summary>
        /// Assigned only in the constructor and never changed elsewhere in this class, so one
        /// instance always formats in one culture.
        /// </summary>
        private CultureInfo cultureInfo;
        /// <summary>
        /// Fixed for the life of the instance. Producing a table for another code needs a new
        /// provider.
        /// </summary>
        private CodeType codeType;
        /// <summary>
        /// Only the reference is stored, so the set's contents at the time GetTableRows runs decide
        /// the conditional European rows, not its contents at construction.
        /// </summary>
        private ISet<AnalysisCheckType> analysisCheckTypes;
        private ISteelSettingsProvider steelSettingsProvider;
        private ICodeReferenceProvider codeReferenceProvider;
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private ISharedSettingsResourceProvider sharedSettingsResourceProvider;

        #endregion Private props

        #region Private Methods

        /// <summary>
        /// Rows appear in the report in the order they are added here. Safety factors come first,
        /// then concrete-block, friction, strain, detailing and deformation settings. Code-specific
        /// values come from the Calculation part and values shared by all codes from
        /// CalculationCommon.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> European(SteelEN steelSettings)
        {
            // A new list is built on each call. Rows are appended in display order and the list is
            // returned unchanged.
            List<CodeSettingsTableRow> ret = new List<CodeSettingsTableRow>();
            // The unit sign is computed once and reused in the unit column of every numeric row.
            // Yes/no and text rows pass an empty unit instead.
            var s = GetCcUnitSign(cultureInfo);
            // In this builder the code-specific part supplies the factors, concrete-block
            // coefficients, bolt distances, breakout option, cracked-concrete flag and
            // braced-system flag.
            var settingsEN = steelSettings.Calculation;
            // The common part supplies the friction coefficients, plastic strain, detailing flag,
            // deformation check and limit, and the hollow-section nonlinearity flag.
            var commonCalculation = steelSettings.CalculationCommon;

            // Each safety-factor label joins the localized word, a space and a Greek symbol with
            // subscript, for example γ with subscript M0. The value comes from the CodeFactors
            // part, and the unit column gets the sign computed above.
            ret.Add(new CodeSettingsTableRow(
                $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "M0")}",
                cc.Convert(settingsEN.Analysis.CodeFactors.GammaM0, typeof(string), null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetSteel(ReferenceSteel.MaterialCoefficient_GammaM0)));
            ret.Add(new CodeSettingsTableRow(
                $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "M1")}",
                cc.Convert(settingsEN.Analysis.CodeFactors.GammaM1, typeof(string), null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetSteel(ReferenceSteel.MaterialCoefficient_GammaM0)));
            // The γM2 row cites two references joined as "first, second". If a reference comes
            // back empty, the cell shows a dangling separator.
            ret.Add(
                new CodeSettingsTableRow(
                    $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "M2")}",
                    cc.Convert(settingsEN.Analysis.CodeFactors.GammaM2, typeof(string), null, cultureInfo).ToString(), s,
                    string.Join(", ", codeReferenceProvider.GetSteel(ReferenceSteel.MaterialCoefficient_GammaM0),
                        codeReferenceProvider.GetSteel(ReferenceSteel.MaterialCoefficient_GammaM2))));
            ret.Add(
                new CodeSettingsTableRow(
                    $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "M3")}",
                    cc.Convert(settingsEN.Analysis.CodeFactors.GammaM3, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.MaterialCoefficient_GammaM2)));
            // The γC and γInst rows take their references from the concrete section of the
            // reference provider. The earlier factor rows use the steel section.
            ret.Add(new CodeSettingsTableRow(
                $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "C")}",
                cc.Convert(settingsEN.Analysis.CodeFactors.GammaC, typeof(string), null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetConcrete(ReferenceConcrete.PartialSafetyFactor_GammaC)
            ));
            ret.Add(new CodeSettingsTableRow(
                $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "Inst")}",
                cc.Convert(settingsEN.Analysis.CodeFactors.GammaInst, typeof(string), null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetConcrete(ReferenceConcrete.PartialSafetyFactor_GammaInst)
            ));

            // This row appears only when that check type is in the set passed to the constructor.
            // With an empty set, European produces only its unconditional rows.
            if (analysisCheckTypes.Contains(AnalysisCheckType.SfemParralelLimitFactor))
            {
                // Worked count: with both optional check types in the set the table opens with
                // eight safety-factor rows, and with neither it opens with six. Every later row
                // moves up by the number left out.
                ret.Add(new CodeSettingsTableRow(
                    $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "M,fi")}",
                    cc.Convert(settingsEN.Analysis.CodeFactors.GammaMfi, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.MaterialCoefficient_GammaM1_SteelBrittleFracture)));
            }

            // This row appears only when fatigue assessment is enabled. The other code builders
            // have no rows that depend on the enabled checks.
            if (analysisCheckTypes.Contains(AnalysisCheckType.FatigueAssessment))
            {
                ret.Add(new CodeSettingsTableRow(
                    $"{connectionChecksResourceProvider.GetString("SafetyFactor")} {ProtocolHelpers.WriteSubscriptValue("γ", "Mu")}",
                    cc.Convert(settingsEN.Analysis.CodeFactors.GammaMu, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetCommon(ReferenceCommon.ImperfectionFactor)));
            }

            // Concrete-block coefficients follow the safety factors. The joint coefficient is read
            // from the code-specific settings.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("JointFactorBeta"),
                    cc.Convert(settingsEN.Analysis.ConcreteBlock.JointCoefficientBettaj, typeof(string), null, cultureInfo)
                        .ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.ConcreteCentricCompression_JointFactor)
                )
            );
            // No code reference is attached here, so the reference cell is left as an empty
            // string.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("EffectiveAreaStressCoeff"),
                    cc.Convert(settingsEN.Analysis.ConcreteBlock.EffectiveAreaInfluenceOfMeshSize, typeof(string), null,
                        cultureInfo).ToString(),
                    s, string.Empty
                )
            );
            // Concrete friction comes from the common settings. The American, Australian and
            // Indian builders read the same property, each with its own label key or reference.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("FrictionCoeff"),
                    cc.Convert(commonCalculation.Analysis.ConcreteBlock.FrictionCoefficientConcrete, typeof(string), null,
                        cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.ConcreteFriction_Coefficient)
                )
            );
            // The slip-resistance friction coefficient is read from the common settings and
            // appears in all eight builders, each choosing its own label key and reference.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("FrictionCoefficientPbolt"),
                    cc.Convert(commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance, typeof(string),
                        null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.PretensionedFrictionCoefficient)
                )
            );
            // Plastic strain also appears in all eight builders. Only the European, Hong Kong and
            // Russian ones attach a reference; the others leave that cell empty.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("PlasticStrain"),
                    cc.Convert(commonCalculation.Checks.LimitPlasticStrain, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.AllowedPlasticStrain)
                )
            );
            // Yes/no rows use the boolean converter and leave the unit empty, because a flag has
            // no unit.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("CheckDetailing"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.Detailing, typeof(string), null, cultureInfo)
                        .ToString(), string.Empty, string.Empty)
            );
            // The label is the localized text plus a symbol that depends on the code type. A space
            // separates them, so an empty symbol leaves a trailing space.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterBetween") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                    cc.Convert(settingsEN.Checks.DistanceBetweenBolts, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.BoltsMinimumPitch_HoleToHoleDistance)
                )
            );
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterEdge") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltAndEdgeSymbol(codeType),
                    cc.Convert(settingsEN.Checks.DistanceBetweenBoltsAndEdge, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.BoltsMinimumPitch_HoleToHoleDistance)
                )
            );
            // The breakout option is turned into text by GetConcreteBreakoutResistanceString. An
            // enum value it does not map throws while the table is built.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("ConcreteBreakoutResistance"),
                    GetConcreteBreakoutResistanceString(settingsEN.Analysis.AnalysisGeneral
                        .ConcreteBreakoutResistance),
                    string.Empty, string.Empty)
            );
            // Cracked concrete is read from the code-specific concrete block. The Indian and
            // Chinese builders read an IsCrackedConcrete property instead of CrackedConcrete.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("CrackedConcrete"),
                    ync.Convert(settingsEN.Analysis.ConcreteBlock.CrackedConcrete, typeof(string), null, cultureInfo)
                        .ToString(),
                    string.Empty, codeReferenceProvider.GetConcrete(ReferenceConcrete.CrackedConcreteUsed))
            );
            // In every builder the deformation check flag and its limit are added as an adjacent
            // pair, flag first.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck, typeof(string), null,
                        cultureInfo).ToString(),
                    string.Empty, string.Empty)
            );
            // The limit row is added whatever the check flag holds, so a table whose check reads
            // no still shows a limit value.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    cc.Convert(commonCalculation.Checks.LocalDeformationLimit, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetCommon(ReferenceCommon.LocalDeformationLimit)
                )
            );
            // The reference cell holds a localized explanation text rather than a clause
            // reference.
            ret.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections, typeof(string),
                    null, cultureInfo).ToString(),
                string.Empty, connectionChecksResourceProvider.GetString("AnalysisGNLTT")));

            // The braced-system flag closes the European table and is the last row returned.
            ret.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("BracedSystem"),
                    ync.Convert(settingsEN.Checks.BracedSystem, typeof(string), null, cultureInfo).ToString(), string.Empty,
                    codeReferenceProvider.GetSteel(ReferenceSteel.BeamToColumnBracedSystem)
                )
            );
            return ret;
        }

        /// <summary>
        /// American rows have no safety-factor entries. They start with friction coefficients and
        /// add the weld base-metal and bolt-hole deformation flags.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> American(SteelUS steelSettings)
        {
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            // The unit sign is computed once per call and reused for each numeric row. Flag and
            // text rows pass an empty unit instead.
            string s = GetCcUnitSign(cultureInfo);
            var settingsUS = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // Here the concrete friction reference comes from the common section of the reference
            // provider. The European builder uses a steel-section key for the same row.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoeff"),
                cc.Convert(commonCalculation.Analysis.ConcreteBlock.FrictionCoefficientConcrete, typeof(string), null,
                    cultureInfo).ToString(), s, codeReferenceProvider.GetCommon(ReferenceCommon.ConcreteFrictionCoeff)));

            // Uses the US-specific key for the pretensioned-bolt friction reference, so the cited
            // clause differs from the European one.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPbolt"),
                cc.Convert(commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance, typeof(string),
                    null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetSteel(ReferenceSteel.PretensionedFrictionCoefficient_US)));

            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                cc.Convert(commonCalculation.Checks.LimitPlasticStrain, typeof(string), null, cultureInfo).ToString(), s,
                string.Empty));

            // The unit is written as an empty literal here. It has the same value as the
            // string.Empty used for flag units in the other rows.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.Detailing, typeof(string), null, cultureInfo)
                    .ToString(), "", string.Empty));

            // The American table has this pitch row but no bolt-to-edge distance row.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterBetween") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                    cc.Convert(settingsUS.Checks.DistanceBetweenBolts, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.BoltsPitch_HoletoHoleDistance)
                )
            );
            // GetConcreteBreakoutResistanceString already returns a string, so the ToString call
            // returns the same text.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("ConcreteBreakoutResistance"),
                GetConcreteBreakoutResistanceString(settingsUS.Analysis.AnalysisGeneral.ConcreteBreakoutResistance)
                    .ToString(),
                string.Empty, string.Empty)
            );
            // The weld base-metal row appears only in the American and Canadian builders, each
            // with its own reference key.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("BaseMetalCapacityCodeSet"),
                    ync.Convert(settingsUS.Analysis.AnalysisGeneral.BaseMetalCapacityAtFusionFace, typeof(string), null,
                        cultureInfo).ToString(),
                    string.Empty, codeReferenceProvider.GetSteel(ReferenceSteel.WeldDIsigned_StrongerCriteria))
            );
            // The bolt-hole deformation row exists only in the American builder.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("BoltHoleDeformation"),
                    ync.Convert(settingsUS.Analysis.AnalysisGeneral
                        .DeformationAtBoltHoleAtServiceLoadIsDesignConsideration, typeof(string), null, cultureInfo).ToString(),
                    string.Empty, codeReferenceProvider.GetSteel(ReferenceSteel.BoltBearing_HoleDeformationCheck))
            );
            // This row cites the CrackedConcrete concrete reference. The European row uses the
            // different key CrackedConcreteUsed.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("CrackedConcrete"),
                    ync.Convert(settingsUS.Analysis.ConcreteBlock.CrackedConcrete, typeof(string), null, cultureInfo)
                        .ToString(),
                    string.Empty, codeReferenceProvider.GetConcrete(ReferenceConcrete.CrackedConcrete))
            );
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck, typeof(string), null,
                        cultureInfo).ToString(),
                    string.Empty, string.Empty)
            );
            // The limit reference uses the same common key as the European builder.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    cc.Convert(commonCalculation.Checks.LocalDeformationLimit, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetCommon(ReferenceCommon.LocalDeformationLimit)
                )
            );
            // The reference cell is a static resource string here. The European and Canadian
            // builders fetch the same key through the resource provider instead.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections, typeof(string),
                    null, cultureInfo).ToString(),
                string.Empty,
                ConModeler.Properties.Resources.AnalysisGNLTT));

            return lst;
        }

        /// <summary>
        /// Australian rows use their own label keys for friction and edge distance. References come
        /// from the AUS constants rather than the reference provider.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> Australian(SteelAUS steelSettings)
        {
            // Same pattern as the other builders: a new list, one unit sign, and separate
            // code-specific and common settings.
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            string s = GetCcUnitSign(cultureInfo);
            var settingsAUS = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // Concrete friction uses the AUS label key and leaves the reference cell empty.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoeffAUS"),
                cc.Convert(commonCalculation.Analysis.ConcreteBlock.FrictionCoefficientConcrete, typeof(string), null,
                    cultureInfo).ToString(), s, string.Empty));
            // The path SteelCommon.Translations.CodeReferences.AUS resolves, from inside this
            // namespace, to the same CodeReferences class named by the alias at the top of the
            // file.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPboltAUS"),
                cc.Convert(commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance, typeof(string),
                    null, cultureInfo).ToString(), s,
                SteelCommon.Translations.CodeReferences.AUS.PreBoltFrictionCoeff));
            // No reference is attached to plastic strain for this code.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                cc.Convert(commonCalculation.Checks.LimitPlasticStrain, typeof(string), null, cultureInfo).ToString(), s,
                string.Empty));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.Detailing, typeof(string), null, cultureInfo)
                    .ToString(), string.Empty, string.Empty));
            // The pitch row uses the "MinimumBoltPitch" label but the same symbol helper as the
            // other codes.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("MinimumBoltPitch") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                    cc.Convert(settingsAUS.Checks.DistanceBetweenBolts, typeof(string), null, cultureInfo).ToString(), s,
                    SteelCommon.Translations.CodeReferences.AUS.BoltAnchorDetailing)
            );
            // Edge distance uses its own AUS label key, while the pitch row above uses
            // MinimumBoltPitch. Both rows add a code-dependent symbol after a space.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterEdgeAUS") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltAndEdgeSymbol(codeType),
                    cc.Convert(settingsAUS.Checks.DistanceBetweenBoltsAndEdge, typeof(string), null, cultureInfo).ToString(), s,
                    SteelCommon.Translations.CodeReferences.AUS.DistanceDiameterEdge)
            );

            // Only the European, American, Australian and Indian builders add the concrete
            // breakout row. Any option outside the four mapped values throws inside the helper.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("ConcreteBreakoutResistance"),
                GetConcreteBreakoutResistanceString(settingsAUS.Analysis.AnalysisGeneral.ConcreteBreakoutResistance)
                    .ToString(),
                string.Empty, string.Empty)
            );
            // Cracked concrete has no reference for this code.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("CrackedConcrete"),
                    ync.Convert(settingsAUS.Analysis.ConcreteBlock.CrackedConcrete, typeof(string), null, cultureInfo)
                        .ToString(),
                    string.Empty, string.Empty)
            );
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck, typeof(string), null,
                        cultureInfo).ToString(),
                    string.Empty, string.Empty)
            );
            // The deformation-limit reference comes from a shared helper, not from the reference
            // provider used in the European and American builders.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    cc.Convert(commonCalculation.Checks.LocalDeformationLimit, typeof(string), null, cultureInfo).ToString(), s,
                    CodeReferencesHelper.GetLocalDeformationLimit()
                )
            );
            // The nonlinearity reference is the static resource text, as in the American, Hong
            // Kong, Indian and Russian builders. The European and Canadian builders read the same
            // key through the resource provider.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections, typeof(string),
                    null, cultureInfo).ToString(),
                string.Empty,
                ConModeler.Properties.Resources.AnalysisGNLTT));

            return lst;
        }

        /// <summary>
        /// Canadian rows start with the three resistance factors for structural steel, bolts and
        /// welds. They are shown in the order structural, bolt, weld.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> Canadian(SteelCAN steelSettings)
        {
            // The Canadian table has no concrete friction, breakout or nonlinearity-order
            // differences beyond what is listed below; it builds the same kind of list.
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            string s = GetCcUnitSign(cultureInfo);
            var settingsCAN = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // Each resistance factor is read from the code-specific CodeFactors part and cites its
            // own steel reference key.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("Structural_Fi"),
                cc.Convert(settingsCAN.Analysis.CodeFactors.StructuralSteelPhi, typeof(string), null, cultureInfo).ToString(),
                s,
                codeReferenceProvider.GetSteel(ReferenceSteel.StructuralSteelPhi)));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("Bolt_Fib"),
                cc.Convert(settingsCAN.Analysis.CodeFactors.BoltsPhib, typeof(string), null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetSteel(ReferenceSteel.BoltsPhi)));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("Weld_Fiw"),
                cc.Convert(settingsCAN.Analysis.CodeFactors.WeldPhiw, typeof(string), null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetSteel(ReferenceSteel.WeldPhi)));
            // There is no concrete friction row for this code, so friction starts with the
            // pretensioned-bolt coefficient and its CAN-specific reference.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPbolt"),
                cc.Convert(commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance, typeof(string),
                    null, cultureInfo).ToString(), s,
                codeReferenceProvider.GetSteel(ReferenceSteel.PretensionedFrictionCoefficient_CAN)));
            // Plastic strain has an empty reference here.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                cc.Convert(commonCalculation.Checks.LimitPlasticStrain, typeof(string), null, cultureInfo).ToString(), s,
                string.Empty));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.Detailing, typeof(string), null, cultureInfo)
                    .ToString(), string.Empty, string.Empty));
            // Like the American table, this one has a pitch row and no edge-distance row.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterBetween") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                    cc.Convert(settingsCAN.Checks.DistanceBetweenBolts, typeof(string), null, cultureInfo).ToString(), s,
                    codeReferenceProvider.GetSteel(ReferenceSteel.BoltsPitch_HoletoHoleDistance_CAN)));
            // The weld base-metal flag cites the CAN variant of the reference used by the American
            // builder.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("BaseMetalCapacityCodeSet"),
                ync.Convert(settingsCAN.Analysis.AnalysisGeneral.BaseMetalCapacityAtFusionFace, typeof(string), null,
                    cultureInfo).ToString(), string.Empty,
                codeReferenceProvider.GetSteel(ReferenceSteel.WeldDIsigned_StrongerCriteria_CAN)));
            // Cracked concrete has no reference for this code.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CrackedConcrete"),
                ync.Convert(settingsCAN.Analysis.ConcreteBlock.CrackedConcrete, typeof(string), null, cultureInfo)
                    .ToString(), string.Empty, string.Empty));
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck, typeof(string), null,
                        cultureInfo).ToString(), string.Empty, string.Empty)
            );
            // The deformation limit reference comes from the shared helper, as in the Australian,
            // Indian, Chinese and Russian builders.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    cc.Convert(commonCalculation.Checks.LocalDeformationLimit, typeof(string), null, cultureInfo).ToString(), s,
                    CodeReferencesHelper.GetLocalDeformationLimit()
                )
            );
            // Like the European builder, this row fetches its reference text through the resource
            // provider.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections, typeof(string),
                    null, cultureInfo).ToString(),
                string.Empty,
                connectionChecksResourceProvider.GetString("AnalysisGNLTT")));

            return lst;
        }

        /// <summary>
        /// Hong Kong rows mix code constants with static resource texts in the reference column.
        /// Material factors γM1 and γM2 cite the same clause.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> HongKongian(SteelHKG steelSettings)
        {
            // The Hong Kong table has no concrete friction, cracked-concrete or breakout rows. Its
            // concrete-related content is limited to the anchor length row.
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            string s = GetCcUnitSign(cultureInfo);
            var settingsHKG = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // The material factors have their own localized labels here instead of a γ symbol
            // built with WriteSubscriptValue.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("MatFactorGammaM1_HK"),
                cc.Convert(settingsHKG.Analysis.CodeFactors.GammaM1, typeof(string), null, cultureInfo).ToString(), s,
                CodeReferences.HK.MaterialFactor));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("MatFactorGammaM2_HK"),
                cc.Convert(settingsHKG.Analysis.CodeFactors.GammaM2, typeof(string), null, cultureInfo).ToString(), s,
                CodeReferences.HK.MaterialFactor));
            // The partial factor γM cites its own clause constant, separate from the
            // material-factor clause shared by the two rows above.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PartSafetyFactCrtGammaM_HK"),
                cc.Convert(settingsHKG.Analysis.CodeFactors.GammaM, typeof(string), null, cultureInfo).ToString(), s,
                CodeReferences.HK.PartSafetyFactCrt));
            // Plastic strain cites a static resource text. Most other builders leave this cell
            // empty.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                cc.Convert(commonCalculation.Checks.LimitPlasticStrain, typeof(string), null, cultureInfo).ToString(), s,
                ConModeler.Properties.Resources.LimitPlasticStrain));
            // The nonlinearity row comes early here, between plastic strain and friction. The
            // other builders that have it place it after the deformation rows.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections, typeof(string),
                    null, cultureInfo).ToString(),
                string.Empty,
                ConModeler.Properties.Resources.AnalysisGNLTT));
            // Friction uses a label key with an HK suffix and an HK clause constant.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPbolt_HK"),
                cc.Convert(commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance, typeof(string),
                    null, cultureInfo).ToString(), s,
                CodeReferences.HK.PreBoltFrictionCoeff));
            // This value is fixed text, not a setting. The report always states the simplified
            // weld-check method for this code.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FilletWeldCheckHK"),
                ConModeler.Properties.Resources.WeldCheckMethodSimplified, string.Empty,
                CodeReferences.HK.WeldFilletCheck));
            // An anchor length row appears only in the Hong Kong and Russian builders, each with a
            // different label key and reference.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("AnchorStiffCalcLength"),
                cc.Convert(commonCalculation.Analysis.ConcreteBlock.AnchorLengthForStiffnessCalculation, typeof(string),
                    null, cultureInfo).ToString(), s,
                ConModeler.Properties.Resources.AnchorStiffCalcLengthExplanation));
            // Unlike most builders, the detailing flag carries a reference here, taken from a
            // static resource text.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.Detailing, typeof(string), null, cultureInfo)
                    .ToString(), string.Empty, ConModeler.Properties.Resources.CheckDetailing_HK));
            // Hong Kong has a pitch row but no edge-distance row.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterBetween") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                    cc.Convert(settingsHKG.Checks.DistanceBetweenBolts, typeof(string), null, cultureInfo).ToString(), s,
                    CodeReferences.HK.DetailingDistBetweenBolts)
            );
            // For this code the deformation check and limit cite the CIDECT-based resource texts
            // instead of the shared helper.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck, typeof(string), null,
                        cultureInfo).ToString(), string.Empty, ConModeler.Properties.Resources.LocalDefCheckCIDECT)
            );
            // The limit row cites a static resource text rather than the shared helper.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    cc.Convert(commonCalculation.Checks.LocalDeformationLimit, typeof(string), null, cultureInfo).ToString(), s,
                    ConModeler.Properties.Resources.LocalDefLimitCIDECT)
            );
            // The braced flag uses the IS label key and the shared helper reference, the same pair
            // as the Indian builder.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("StiffnessFrameBracedIS"),
                ync.Convert(settingsHKG.Checks.BracedSystem, typeof(string), null, cultureInfo).ToString(),
                string.Empty,
                CodeReferencesHelper.GetBracedSystemStiffness()));
            return lst;
        }

        /// <summary>
        /// Indian rows add the bolt maximum grip length, the concrete-compression check method and
        /// the braced-frame flag, after the common rows.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> Indian(SteelIND steelSettings)
        {
            // Same list, unit-sign and settings split as the other builders. References here come
            // from the IS constants.
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            string s = GetCcUnitSign(cultureInfo);
            var settingsIND = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // Concrete friction cites an IS constant instead of a reference-provider key.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoeff"),
                cc.Convert(commonCalculation.Analysis.ConcreteBlock.FrictionCoefficientConcrete, typeof(string), null,
                    cultureInfo).ToString(), s, CodeReferences.IS.CrtBlockFrictionCoeff));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPbolt"),
                cc.Convert(commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance, typeof(string),
                    null, cultureInfo).ToString(), s, CodeReferences.IS.PreBoltShear));

            // Plastic strain has an empty reference here.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                cc.Convert(commonCalculation.Checks.LimitPlasticStrain, typeof(string), null, cultureInfo).ToString(), s,
                string.Empty));
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.Detailing, typeof(string), null, cultureInfo)
                    .ToString(),
                string.Empty, string.Empty));
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterBetween") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                    cc.Convert(settingsIND.Checks.DistanceBetweenBolts, typeof(string), null, cultureInfo).ToString(), s,
                    CodeReferences.IS.DetailingDistBetweenBolts));
            // Indian and European are the only builders with the DistanceDiameterEdge label. Both
            // join it to the code-dependent edge symbol after a space.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("DistanceDiameterEdge") + " " +
                    CodeTypeHelper.GetDistanceBetweenBoltAndEdgeSymbol(codeType),
                    cc.Convert(settingsIND.Checks.DistanceBetweenBoltsAndEdge, typeof(string), null, cultureInfo).ToString(), s,
                    CodeReferences.IS.DetailingBoltEdgeDIst));
            // The maximum grip length row appears only in the Indian builder. Its reference cell
            // holds a static resource text.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("BoltMaxGripLength"),
                cc.Convert(settingsIND.Checks.BoltMaximumGripLength, typeof(string), null, cultureInfo).ToString(), s,
                ConModeler.Properties.Resources.BoltMaxGripLengthTT
            ));
            // The helper already returns a string, so unlike the American and Australian calls no
            // ToString follows it.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("ConcreteBreakoutResistance"),
                GetConcreteBreakoutResistanceString(settingsIND.Analysis.AnalysisGeneral.ConcreteBreakoutResistance),
                string.Empty, string.Empty)
            );
            // The local Convert helper gives the same result as calling ync.Convert with
            // typeof(string), the constructor culture and no parameter.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CrackedConcrete"),
                Convert(ync, settingsIND.Analysis.ConcreteBlock.IsCrackedConcrete), string.Empty, string.Empty));
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    ync.Convert(commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck, typeof(string), null,
                        cultureInfo).ToString(), string.Empty, string.Empty)
            );
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    cc.Convert(commonCalculation.Checks.LocalDeformationLimit, typeof(string), null, cultureInfo).ToString(), s,
                    CodeReferencesHelper.GetLocalDeformationLimit()
                )
            );
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                ync.Convert(commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections, typeof(string),
                    null, cultureInfo).ToString(),
                string.Empty,
                ConModeler.Properties.Resources.AnalysisGNLTT));

            // The concrete-compression method is shown as a fixed clause string. An unmapped enum
            // value throws.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("CrtCompCheckIS"),
                    CrtCompCheckIS(settingsIND.Analysis.AnalysisGeneral.ConcreteInCompressionCheck), string.Empty,
                    string.Empty)
            );

            // The braced flag is last, with the IS label key and the shared helper reference.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("StiffnessFrameBracedIS"),
                ync.Convert(settingsIND.Checks.BracedSystem, typeof(string), null, cultureInfo).ToString(),
                string.Empty, CodeReferencesHelper.GetBracedSystemStiffness()));

            return lst;
        }

        /// <summary>
        /// Chinese rows open with five anchor partial safety factors, each citing the same
        /// formatted table reference. Weld loading is an enum shown through an enum-to-string
        /// converter.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> Chinesse(SteelCHN steelSettings)
        {
            // A new list per call. The unit sign is shared by all numeric rows below, including
            // the five factors.
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            string s = GetCcUnitSign(cultureInfo);
            // A local enum converter used only for the weld-loading row.
            var eNumToStringConverter = new EnumToStringConverter();
            var settingsCHN = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // The table word is inserted into the CHN reference format once, and t01 is then
            // shared by all five factor rows. The format string must contain a {0} placeholder;
            // any other placeholder index makes string.Format throw FormatException.
            var table = Explanations.Table;
            // Because t01 is computed once, all five factor rows show identical reference text.
            // Giving one row a different reference needs its own string.
            var t01 = string.Format(CodeReferences.CHN.PartialSafetyFactor, table);
            // These values go through the local Convert helper with the coefficient converter. The
            // result matches the inline cc.Convert calls in the European builder.
            lst.Add(new CodeSettingsTableRow(
                $"{sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInTension")} {ProtocolHelpers.WriteSubscriptValue("γ", "Rs,N")}",
                Convert(cc, settingsCHN.Analysis.CodeFactors.GammaRsN), s,
                t01));

            lst.Add(new CodeSettingsTableRow(
                $"{sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInShear")} {ProtocolHelpers.WriteSubscriptValue("γ", "Rs,V")}",
                Convert(cc, settingsCHN.Analysis.CodeFactors.GammaRsV), s,
                t01));

            lst.Add(new CodeSettingsTableRow(
                $"{sharedSettingsResourceProvider.GetString("PartialSafetyFactorForConcreteBreakoutInTension")} {ProtocolHelpers.WriteSubscriptValue("γ", "Rc,N")}",
                Convert(cc, settingsCHN.Analysis.CodeFactors.GammaRcN), s,
                t01));

            lst.Add(new CodeSettingsTableRow(
                $"{sharedSettingsResourceProvider.GetString("PartialSafetyFactorForConcreteEdgeFailure")} {ProtocolHelpers.WriteSubscriptValue("γ", "Rc,V")}",
                Convert(cc, settingsCHN.Analysis.CodeFactors.GammaRcV), s,
                t01));

            lst.Add(new CodeSettingsTableRow(
                $"{sharedSettingsResourceProvider.GetString("PartialSafetyFactorForConcretePryoutFailure")} {ProtocolHelpers.WriteSubscriptValue("γ", "Rcp")}",
                Convert(cc, settingsCHN.Analysis.CodeFactors.GammaRcp), s,
                t01));

            // Weld loading is an enum, so it goes through the enum converter and has no unit.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("WeldLoadTypeCHN"),
                Convert(eNumToStringConverter, settingsCHN.Analysis.AnalysisGeneral.WeldLoading),
                string.Empty,
                CodeReferences.CHN.WeldRes));

            // Reuses the AUS friction label key but cites the CHN constant.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPboltAUS"),
                Convert(cc, commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance),
                s,
                CodeReferences.CHN.PreBoltFrictionCoeff));

            // Plastic strain has an empty reference for this code.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                Convert(cc, commonCalculation.Checks.LimitPlasticStrain), s, string.Empty));

            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                Convert(ync, commonCalculation.Analysis.AnalysisGeneral.Detailing), string.Empty,
                string.Empty));

            // The pitch row reuses the MinimumBoltPitch label key that the Australian builder also
            // uses.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("MinimumBoltPitch") + " " +
                CodeTypeHelper.GetDistanceBetweenBoltsSymbol(codeType),
                Convert(cc, settingsCHN.Checks.DistanceBetweenBolts), s,
                (CodeReferences.CHN.BoltAnchorDetailing)));

            // Three edge-distance rows share one symbol and one reference. Only the label key
            // tells them apart: parallel to the load, perpendicular with bearing, and
            // perpendicular with preload.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("BoltToEdgeDistParToLoad") + " " +
                CodeTypeHelper.GetDistanceBetweenBoltAndEdgeSymbol(codeType),
                Convert(cc, settingsCHN.Checks.BoltToEdgeDistanceParallelToLoad), s,
                (CodeReferences.CHN.BoltAnchorDetailing)));

            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("BoltToEdgeDistPerpToLoadBearing") + " " +
                CodeTypeHelper.GetDistanceBetweenBoltAndEdgeSymbol(codeType),
                Convert(cc, settingsCHN.Checks.BoltToEdgeDistancePerpendicularToLoadBearing), s,
                (CodeReferences.CHN.BoltAnchorDetailing)));

            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("BoltToEdgeDistPerpToLoadPreloaded") + " " +
                CodeTypeHelper.GetDistanceBetweenBoltAndEdgeSymbol(codeType),
                Convert(cc, settingsCHN.Checks.BoltToEdgeDistancePerpendicularToLoadPreloaded), s,
                CodeReferences.CHN.BoltAnchorDetailing));

            // The check flag has no reference, while the limit row below uses the shared helper.
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                    Convert(ync, commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck), string.Empty,
                    string.Empty)
            );
            lst.Add(new CodeSettingsTableRow(
                    connectionChecksResourceProvider.GetString("LimitDeformation"),
                    Convert(cc, commonCalculation.Checks.LocalDeformationLimit), s,
                    CodeReferencesHelper.GetLocalDeformationLimit()
                )
            );
            // The braced flag uses a CHN-specific label key and has no reference.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("StiffnessFrameBracedCHN"),
                Convert(ync, settingsCHN.Checks.BracedSystem), string.Empty, string.Empty));

            // The reinforced-concrete pad flag appears only in the Chinese builder.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("ReinforcedConcretePad"),
                Convert(ync, settingsCHN.Analysis.ConcreteBlock.IsReinforcedConcrete), string.Empty,
                CodeReferences.CHN.ReinforcedConcretePad));

            // Cracked concrete comes last here. This table has no breakout or nonlinearity row.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CrackedConcrete"),
                Convert(ync, settingsCHN.Analysis.ConcreteBlock.IsCrackedConcrete), string.Empty,
                string.Empty));

            return lst;
        }

        /// <summary>
        /// Russian rows begin with the stop-at-limit-strain flag and use a service factor instead
        /// of partial safety factors. Two rows cite fixed EN clause strings.
        /// </summary>
        private IEnumerable<CodeSettingsTableRow> Russian(SteelRU steelSettings)
        {
            // Same list and unit-sign pattern as the other builders. References are SNIP
            // constants, the shared helper, resource texts or literals.
            List<CodeSettingsTableRow> lst = new List<CodeSettingsTableRow>();
            string s = GetCcUnitSign(cultureInfo);
            // The converter is created per call, so enum rows are rendered with a fresh instance
            // and no state is shared between reports.
            var eNumToStringConverter = new EnumToStringConverter();
            var settingsRU = steelSettings.Calculation;
            var commonCalculation = steelSettings.CalculationCommon;

            // The stop-at-limit-strain flag appears only in the Russian builder and is read from
            // the common settings.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("StopAtLimitStrain"),
                Convert(ync, commonCalculation.Analysis.AnalysisGeneral.StopAtLimitStrain), string.Empty,
                string.Empty));

            // The detailing flag cites a SNIP constant here. Most builders leave this reference
            // empty.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("CheckDetailing"),
                Convert(ync, commonCalculation.Analysis.AnalysisGeneral.Detailing), string.Empty,
                CodeReferences.SNIP.Detailing));

            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("FrictionCoefficientPboltSNIP"),
                Convert(cc, commonCalculation.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance), s,
                CodeReferences.SNIP.PreBoltFrictionCoeff));

            // The preloaded-bolt load type is an enum, rendered through the enum converter created
            // above.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("PreloadedBoltsLoadTypeSNIP"),
                Convert(eNumToStringConverter, settingsRU.Analysis.AnalysisGeneral.PreloadedBoltsLoadType),
                string.Empty,
                CodeReferences.SNIP.PreBoltLoadType));
            // The reference is a literal string and is not localized with the report culture.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("AnchorLenStiff"),
                Convert(cc, commonCalculation.Analysis.ConcreteBlock.AnchorLengthForStiffnessCalculation), s,
                "EN 1993-1-8 - Table 6.11"));

            // The service factor is read from the code-specific CodeFactors part. It is the only
            // factor row in this table.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("ServiceFactorSNIP"),
                Convert(cc, settingsRU.Analysis.CodeFactors.ServiceFactorGammaC), s,
                CodeReferences.SNIP.ServiceFactor));

            // The reference is a literal string, like the anchor-length row above.
            lst.Add(new CodeSettingsTableRow(connectionChecksResourceProvider.GetString("PlasticStrain"),
                Convert(cc, commonCalculation.Checks.LimitPlasticStrain), s, "EN 1993-1-5 - Cl.C.8"));

            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("LimitDeformationCheck"),
                Convert(ync, commonCalculation.Analysis.AnalysisGeneral.LocalDeformationCheck), string.Empty,
                string.Empty));

            // The deformation limit reference comes from the shared helper.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("LimitDeformation"),
                Convert(cc, commonCalculation.Checks.LocalDeformationLimit), s,
                CodeReferencesHelper.GetLocalDeformationLimit()));

            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("AnalysisGNL"),
                Convert(ync, commonCalculation.Analysis.AnalysisGeneral.GeometricalNonlinearityForHollowSections),
                string.Empty,
                ConModeler.Properties.Resources.AnalysisGNLTT));

            // The braced flag closes the Russian table with no reference.
            lst.Add(new CodeSettingsTableRow(
                connectionChecksResourceProvider.GetString("BracedSystem"),
                Convert(ync, settingsRU.Checks.BracedSystem), string.Empty, string.Empty));

            return lst;
        }

        /// <summary>
        /// Shortcut that renders any value through a converter using the report culture. The
        /// converter must return non-null, because ToString on a null result throws
        /// NullReferenceException.
        /// </summary>
        private string Convert(IValueConverter converter, object value)
        {
            // Used by the Indian, Chinese and Russian builders. The others call converter.Convert
            // inline with the same arguments.
            return converter.Convert(value, typeof(string), null, cultureInfo).ToString();
        }

        /// <summary>
        /// The value 1 only carries the call. The "signOnly" parameter asks the coefficient
        /// converter for its unit sign alone, which fills the unit column of numeric rows.
        /// </summary>
        private string GetCcUnitSign(CultureInfo cultureInfo)
        {
            // The culture parameter hides the field of the same name. Every caller passes the
            // field, so the sign and the values use the same culture.
            return cc.Convert(1d, typeof(string), "signOnly", cultureInfo).ToString();
        }

        /// <summary>
        /// Maps each breakout-check option to its localized label. Any value outside the four
        /// listed throws, so a new enum member needs a new arm here.
        /// </summary>
        private string GetConcreteBreakoutResistanceString(ConeBreakoutCheckType type)
        {
            // Each arm looks up a key made of the prefix ConeBreakoutCheckType and the option
            // name, for example Tension maps to ConeBreakoutCheckTypeTension. The text is whatever
            // the resource provider returns for that key.
            return type switch
            {
                ConeBreakoutCheckType.Both => connectionChecksResourceProvider.GetString("ConeBreakoutCheckTypeBoth"),
                ConeBreakoutCheckType.Tension => connectionChecksResourceProvider.GetString(
                    "ConeBreakoutCheckTypeTension"),
                ConeBreakoutCheckType.Shear => connectionChecksResourceProvider.GetString(
                    "ConeBreakoutCheckTypeShear"),
                ConeBreakoutCheckType.None => connectionChecksResourceProvider.GetString(
                    "ConeBreakoutCheckTypeNone"),
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(type)
            };
        }

        /// <summary>
        /// Maps the concrete-compression check option to a fixed clause text. These strings are not
        /// localized. Values other than IS800 and IS456 throw.
        /// </summary>
        private static string CrtCompCheckIS(CrtCompCheckIS crtCompCheckIS)
        {
            // Example: IS456 gives "IS456, Cl 34.4". Inside this class the bare name
            // CrtCompCheckIS in an expression means this method, so the arms spell out the full
            // namespace to reach the enum.
            return crtCompCheckIS switch
            {
                PrideZa.ConnectionBasicTypes.Data.CrtCompCheckIS.IS800 => "IS800, Cl 7.4",
                PrideZa.ConnectionBasicTypes.Data.CrtCompCheckIS.IS456 => "IS456, Cl 34.4",
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(crtCompCheckIS)
            };
        }

        #endregion
    }
}
