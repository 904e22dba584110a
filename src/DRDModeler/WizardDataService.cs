/*
 * Builds a fresh default WizardDataModel for a design code. SetDefaultWizardDataModel switches on
 * the code and hands off to one of two private builders. Each builder sets the path, the annex,
 * the calculation options and the frame, reinforcement and anchor material lists from
 * Constants_Materials, all for that same code. The two builders differ only in the code they pass
 * along, the partial factor definition value and the preferred rounding. Nothing is shared between
 * calls, so every call returns a new model.
 */
namespace DRDModeler
{
    using System;
    using DRDModeler.Models;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// WizardDataService.
    /// </summary>
    public class WizardDataService: IWizardDataService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardDataService"/> class.
        /// </summary>
        public WizardDataService()
        {
        }

        /// <inheritdoc />
        public WizardDataModel SetDefaultWizardDataModel(CodeType code)
        {
            // Only EN1993 and ACI have builders; any other CodeType value falls out of the switch
            // to the exception below.
            switch (code)
            {
                case CodeType.EN1993: return GetDefaultsForCodeEN();
                case CodeType.ACI: return GetDefaultsForCodeACI();
            }

            throw new ArgumentOutOfRangeException(nameof(code));
        }

        private WizardDataModel GetDefaultsForCodeEN()
        {
            WizardDataModel wizardData = new WizardDataModel();

            wizardData.SetPath(CodeType.EN1993);

            #region preand post-processing

            // The annex and the calculation options start at their defaults: the enum's zero value
            // and false.
            wizardData.SetAnnex(default(AnnexType));
            wizardData.SetCalculationOptions(false);

            #region load frame

            // Each material group gets its own MaterialData instance, so the frame, reinforcement
            // and anchor lists never share one object.
            MaterialData materialDataFrames = new MaterialData();
            materialDataFrames.SetMaterialList(Constants_Materials.DefaultMaterialsSM(CodeType.EN1993));
            wizardData.SetFrames(materialDataFrames);

            #endregion

            #region Load Reinforcement

            MaterialData materialData = new MaterialData();
            materialData.SetMaterialList(Constants_Materials.DefaultReinforcementMaterials(CodeType.EN1993));
            wizardData.SetReinforcement(materialData);

            #endregion

            #region Load Anchor

            MaterialData materialDataAnchors = new MaterialData();
            materialDataAnchors.SetMaterialList(Constants_Materials.DefaultAnchorsMaterials(CodeType.EN1993));
            wizardData.SetAnchor(materialDataAnchors);

            #endregion

            // EN1993 uses 0.02 for the partial factor definition, while the ACI builder uses
            // 0.0381.
            wizardData.SetPartialFactorDefinition(0.02);

            // The critical cross-section and both check types start as null in the EN1993
            // defaults, and the ACI builder does the same.
            wizardData.SetCriticalCrosssection(null);

            wizardData.SetCheckTypeWeb(null);

            wizardData.SetCheckTypeConcrete(null);

            wizardData.SetAuto(true);

            // For EN1993, rounding is the enum's zero value rather than a named member.
            wizardData.SetPreferredRounding(default(CI.ApplicationSettings.PreDesign.PreferredRounding));

            #endregion

            return wizardData;
        }

        private WizardDataModel GetDefaultsForCodeACI()
        {
            WizardDataModel wizardData = new WizardDataModel();

            wizardData.SetPath(CodeType.ACI);

            #region preand post-processing

            wizardData.SetAnnex(default(AnnexType));
            wizardData.SetCalculationOptions(false);

            #region load frame

            MaterialData materialDataFrames = new MaterialData();
            materialDataFrames.SetMaterialList(Constants_Materials.DefaultMaterialsSM(CodeType.ACI));
            wizardData.SetFrames(materialDataFrames);

            #endregion

            #region Load Reinforcement

            MaterialData materialData = new MaterialData();
            materialData.SetMaterialList(Constants_Materials.DefaultReinforcementMaterials(CodeType.ACI));
            wizardData.SetReinforcement(materialData);

            #endregion

            #region Load Anchor

            MaterialData materialDataAnchors = new MaterialData();
            materialDataAnchors.SetMaterialList(Constants_Materials.DefaultAnchorsMaterials(CodeType.ACI));
            wizardData.SetAnchor(materialDataAnchors);

            #endregion

            // The ACI partial factor definition is 0.0381, compared with 0.02 for EN1993.
            wizardData.SetPartialFactorDefinition(0.0381);
            wizardData.SetCriticalCrosssection(null);
            wizardData.SetCheckTypeWeb(null);
            wizardData.SetCheckTypeConcrete(null);
            wizardData.SetAuto(true);
            // Unlike EN1993, ACI names its rounding explicitly as three significant digits.
            wizardData.SetPreferredRounding(CI.ApplicationSettings.PreDesign.PreferredRounding.ThreeSignificantDigits);

            #endregion

            return wizardData;
        }
    }
}
