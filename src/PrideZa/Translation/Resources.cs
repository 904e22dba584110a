using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace PrideZa.Translation
{
	/// <summary>
	/// The shared texts of the suite, by key. <see cref="ResourceManager"/> gives any of them by name (an
	/// unknown name gives null); the texts are English for every culture.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
		{
				{ nameof(Analysis), "Analysis" },
				{ nameof(AnalysisType_FireResistance), "Fire resistance" },
				{ nameof(AnalysisType_HorizontalTying), "Horizontal tying" },
				{ nameof(AnalysisType_MaxCapacity), "Capacity" },
				{ nameof(AnalysisType_Stiffness), "Stiffness" },
				{ nameof(AnalysisType_StresStrain), "Stress, strain" },
				{ nameof(AnalysisType_TotalCapacity), "Total capacity" },
				{ nameof(AppVersionMismatchMessage), "The reserved seat is for another version of the application. Sign in again to reserve a seat for version {__currentVersionFeatureId__}." },
				{ nameof(AppearanceRibbonGroup_structure), "Structure" },
				{ nameof(ApplyPlasticWeldElements), "apply plastic weld elements" },
				{ nameof(CheckMemberSetupControl_concreteGroup_Header), "Concrete" },
				{ nameof(CheckMemberSetupControl_steelGroup_Header), "Steel" },
				{ nameof(CommonDictionary_Error), "Error" },
				{ nameof(CreateDetail), "Create detail" },
				{ nameof(CssTypeNavigator_advanced), "Advanced" },
				{ nameof(CssTypeNavigator_basic), "Basic" },
				{ nameof(CssTypeNavigator_coldformed), "Cold-formed" },
				{ nameof(CssTypeNavigator_composite), "Composite" },
				{ nameof(CssTypeNavigator_drdCss), "Detail cross-section" },
				{ nameof(CssTypeNavigator_gcssC), "General concrete" },
				{ nameof(CssTypeNavigator_rolled), "Rolled" },
				{ nameof(CssTypeNavigator_rolled_c), "Welded, composed" },
				{ nameof(CssTypeNavigator_timber), "Timber" },
				{ nameof(DRDNotCalculated), "Not calculated" },
				{ nameof(DesignCode), "Design code" },
				{ nameof(EnumValue_Automatic), "Automatic" },
				{ nameof(EquilibriumNO), "Not satisfied" },
				{ nameof(EquilibriumYes), "Satisfied" },
				{ nameof(ExportDetail), "Export detail" },
				{ nameof(FailedToReserveError), "Failed to reserve a seat for:" },
				{ nameof(ForceResultant), "Force resultant" },
				{ nameof(InvalidComputerDate), "The date of this computer is not valid." },
				{ nameof(LicenseErrorApplicationNotAuthorized), "The application is not authorized by your licence." },
				{ nameof(LicenseErrorConnectionToUrlFailed), "Connection to {0} failed." },
				{ nameof(LicenseErrorNoProductsConfigured), "No products are selected in the licence configuration." },
				{ nameof(LicenseErrorSeatIsNotReserved), "No seat is reserved." },
				{ nameof(LicenseIsInactive), "The licence is inactive." },
				{ nameof(LoadEffects), "Load effects" },
				{ nameof(MPRL_InvalidCssNamePrompt), "The name '{0}' is not valid." },
				{ nameof(MaxForceElement), "Maximal force in element" },
				{ nameof(MembersAreNotInSamePlane), "The members are not in the same plane." },
				{ nameof(MembersCreateMultipleRegions), "The members create more than one region." },
				{ nameof(MembersHaveDifferentLCS), "The members have different local coordinate systems." },
				{ nameof(MembersHaveDifferentMaterials), "The members have different materials." },
				{ nameof(MembersHaveDifferentThickness), "The members have different thicknesses." },
				{ nameof(MembersHaveInconsistentLCS), "The members have inconsistent local coordinate systems." },
				{ nameof(MergeMembers), "Merge members" },
				{ nameof(MprlUserTablesLoadErrorMessage), "The user tables of the material and cross-section library could not be loaded from '{0}': {1}" },
				{ nameof(MprlUserTablesLoadErrorTitle), "User tables not loaded" },
				{ nameof(NSLLicenseExpired), "The licence has expired." },
				{ nameof(NotAvailableResults), "Results are not available" },
				{ nameof(NumberAllowedActivationsExceeded), "The number of allowed activations is exceeded." },
				{ nameof(OutOfPlaneForcesHeadline), "Out-of-plane forces:" },
				{ nameof(OutOfPlaneForcesNegatives), "minimal sum {0} in {1}" },
				{ nameof(OutOfPlaneForcesPositives), "maximal sum {0} in {1}" },
				{ nameof(ParamAcceptableValue), "Acceptable value:" },
				{ nameof(ParamApplyFailed), "could not be applied." },
				{ nameof(ParamBoltNotFound), "Bolt assembly not found" },
				{ nameof(ParamCssNotFound), "Cross-section not found" },
				{ nameof(ParamModelLinkId), "Model link" },
				{ nameof(ParamNotBeamId), "is not a member id." },
				{ nameof(ParamNotBool), "is not a boolean value." },
				{ nameof(ParamNotCoordZ), "Not a Z coordinate:" },
				{ nameof(ParamNotDouble), "is not a number." },
				{ nameof(ParamNotNumGroup), "Not a number group:" },
				{ nameof(ParamNotOperarionId), "is not an operation id." },
				{ nameof(ParamNotPropertyId), "is not a property id." },
				{ nameof(ParamPointValueNotCorrect), "Point value is not correct" },
				{ nameof(ParamRequierd3Val), "Three values are required, given" },
				{ nameof(ParamSameValue), "The value is the same." },
				{ nameof(ParamUnknowEnum), "Unknown value" },
				{ nameof(ParamUnknowMaterial), "has an unknown material." },
				{ nameof(ParamUnknowOperationProperty), "Unknown operation property of" },
				{ nameof(ParamUnknowType), "Unknown type" },
				{ nameof(ParamUnsupported), "Unsupported parameter type" },
				{ nameof(ParamsIntFormatFail), "Not an integer" },
				{ nameof(PlasticRecommended), "plastic analysis recommended" },
				{ nameof(ProjectData_EC2_CodeENDescriptionControl_fatigue), "Fatigue" },
				{ nameof(ProjectItemReportSetup_all), "All" },
				{ nameof(ProjectItemReportSetup_allCostEstimations), "All cost estimations" },
				{ nameof(ProjectItemReportSetup_axo), "Axonometry" },
				{ nameof(ProjectItemReportSetup_bom), "Bill of material" },
				{ nameof(ProjectItemReportSetup_bw), "Black and white" },
				{ nameof(ProjectItemReportSetup_clipbox), "Clip box" },
				{ nameof(ProjectItemReportSetup_colors), "Colors" },
				{ nameof(ProjectItemReportSetup_costEstimation), "Cost estimation" },
				{ nameof(ProjectItemReportSetup_css), "Cross-section" },
				{ nameof(ProjectItemReportSetup_dirX), "Direction X" },
				{ nameof(ProjectItemReportSetup_dirY), "Direction Y" },
				{ nameof(ProjectItemReportSetup_dirZ), "Direction Z" },
				{ nameof(ProjectItemReportSetup_drawings), "Drawings" },
				{ nameof(ProjectItemReportSetup_explanation), "Explanation" },
				{ nameof(ProjectItemReportSetup_explanationTable), "Explanation table" },
				{ nameof(ProjectItemReportSetup_extreme), "Extreme" },
				{ nameof(ProjectItemReportSetup_formulas), "Formulas" },
				{ nameof(ProjectItemReportSetup_full), "Full color" },
				{ nameof(ProjectItemReportSetup_gallery), "Gallery" },
				{ nameof(ProjectItemReportSetup_model), "Model" },
				{ nameof(ProjectItemReportSetup_no), "No" },
				{ nameof(ProjectItemReportSetup_noCostEstimation), "No cost estimation" },
				{ nameof(ProjectItemReportSetup_noExplanation), "No explanation" },
				{ nameof(ProjectItemReportSetup_noFormulas), "No formulas" },
				{ nameof(ProjectItemReportSetup_results), "Results" },
				{ nameof(ProjectItemReportSetup_stress), "Stress" },
				{ nameof(ProjectItemReportSetup_summary), "Summary" },
				{ nameof(ProjectItemReportSetup_table), "Table" },
				{ nameof(ProjectItemReportSetup_tlight), "Traffic light" },
				{ nameof(QuickCheckWindow_MaterialText_Text), "Material" },
				{ nameof(ReportLanguage), "Report language" },
				{ nameof(ReportLanguageAccToApplication), "According to the application" },
				{ nameof(SeatReservationExpired), "The seat reservation has expired." },
				{ nameof(UnableToConnectToLicenseServerError), "Unable to connect to the licence server." },
				{ nameof(UserDoesNotHaveLicense), "You do not have a licence for this product." },
				{ nameof(UserMprl_TimberRect), "Timber rectangle" },
				{ nameof(ValuePresentedFor), "Value presented for" },
				{ nameof(ValuePresentedForSelected), "Value presented for selected" },
				{ nameof(VersionIsNotAllowedInLicense), "Version {0} is not allowed by your licence." },
		};

		public static ResourceManager ResourceManager { get; } = new TextsResourceManager();

		public static string Analysis => ResourceManager.GetString(nameof(Analysis));

		public static string AnalysisType_FireResistance => ResourceManager.GetString(nameof(AnalysisType_FireResistance));

		public static string AnalysisType_HorizontalTying => ResourceManager.GetString(nameof(AnalysisType_HorizontalTying));

		public static string AnalysisType_MaxCapacity => ResourceManager.GetString(nameof(AnalysisType_MaxCapacity));

		public static string AnalysisType_Stiffness => ResourceManager.GetString(nameof(AnalysisType_Stiffness));

		public static string AnalysisType_StresStrain => ResourceManager.GetString(nameof(AnalysisType_StresStrain));

		public static string AnalysisType_TotalCapacity => ResourceManager.GetString(nameof(AnalysisType_TotalCapacity));

		public static string AppVersionMismatchMessage => ResourceManager.GetString(nameof(AppVersionMismatchMessage));

		public static string AppearanceRibbonGroup_structure => ResourceManager.GetString(nameof(AppearanceRibbonGroup_structure));

		public static string ApplyPlasticWeldElements => ResourceManager.GetString(nameof(ApplyPlasticWeldElements));

		public static string CheckMemberSetupControl_concreteGroup_Header => ResourceManager.GetString(nameof(CheckMemberSetupControl_concreteGroup_Header));

		public static string CheckMemberSetupControl_steelGroup_Header => ResourceManager.GetString(nameof(CheckMemberSetupControl_steelGroup_Header));

		public static string CommonDictionary_Error => ResourceManager.GetString(nameof(CommonDictionary_Error));

		public static string CreateDetail => ResourceManager.GetString(nameof(CreateDetail));

		public static string CssTypeNavigator_advanced => ResourceManager.GetString(nameof(CssTypeNavigator_advanced));

		public static string CssTypeNavigator_basic => ResourceManager.GetString(nameof(CssTypeNavigator_basic));

		public static string CssTypeNavigator_coldformed => ResourceManager.GetString(nameof(CssTypeNavigator_coldformed));

		public static string CssTypeNavigator_composite => ResourceManager.GetString(nameof(CssTypeNavigator_composite));

		public static string CssTypeNavigator_drdCss => ResourceManager.GetString(nameof(CssTypeNavigator_drdCss));

		public static string CssTypeNavigator_gcssC => ResourceManager.GetString(nameof(CssTypeNavigator_gcssC));

		public static string CssTypeNavigator_rolled => ResourceManager.GetString(nameof(CssTypeNavigator_rolled));

		public static string CssTypeNavigator_rolled_c => ResourceManager.GetString(nameof(CssTypeNavigator_rolled_c));

		public static string CssTypeNavigator_timber => ResourceManager.GetString(nameof(CssTypeNavigator_timber));

		public static string DRDNotCalculated => ResourceManager.GetString(nameof(DRDNotCalculated));

		public static string DesignCode => ResourceManager.GetString(nameof(DesignCode));

		public static string EnumValue_Automatic => ResourceManager.GetString(nameof(EnumValue_Automatic));

		public static string EquilibriumNO => ResourceManager.GetString(nameof(EquilibriumNO));

		public static string EquilibriumYes => ResourceManager.GetString(nameof(EquilibriumYes));

		public static string ExportDetail => ResourceManager.GetString(nameof(ExportDetail));

		public static string FailedToReserveError => ResourceManager.GetString(nameof(FailedToReserveError));

		public static string ForceResultant => ResourceManager.GetString(nameof(ForceResultant));

		public static string InvalidComputerDate => ResourceManager.GetString(nameof(InvalidComputerDate));

		public static string LicenseErrorApplicationNotAuthorized => ResourceManager.GetString(nameof(LicenseErrorApplicationNotAuthorized));

		public static string LicenseErrorConnectionToUrlFailed => ResourceManager.GetString(nameof(LicenseErrorConnectionToUrlFailed));

		public static string LicenseErrorNoProductsConfigured => ResourceManager.GetString(nameof(LicenseErrorNoProductsConfigured));

		public static string LicenseErrorSeatIsNotReserved => ResourceManager.GetString(nameof(LicenseErrorSeatIsNotReserved));

		public static string LicenseIsInactive => ResourceManager.GetString(nameof(LicenseIsInactive));

		public static string LoadEffects => ResourceManager.GetString(nameof(LoadEffects));

		public static string MPRL_InvalidCssNamePrompt => ResourceManager.GetString(nameof(MPRL_InvalidCssNamePrompt));

		public static string MaxForceElement => ResourceManager.GetString(nameof(MaxForceElement));

		public static string MembersAreNotInSamePlane => ResourceManager.GetString(nameof(MembersAreNotInSamePlane));

		public static string MembersCreateMultipleRegions => ResourceManager.GetString(nameof(MembersCreateMultipleRegions));

		public static string MembersHaveDifferentLCS => ResourceManager.GetString(nameof(MembersHaveDifferentLCS));

		public static string MembersHaveDifferentMaterials => ResourceManager.GetString(nameof(MembersHaveDifferentMaterials));

		public static string MembersHaveDifferentThickness => ResourceManager.GetString(nameof(MembersHaveDifferentThickness));

		public static string MembersHaveInconsistentLCS => ResourceManager.GetString(nameof(MembersHaveInconsistentLCS));

		public static string MergeMembers => ResourceManager.GetString(nameof(MergeMembers));

		public static string MprlUserTablesLoadErrorMessage => ResourceManager.GetString(nameof(MprlUserTablesLoadErrorMessage));

		public static string MprlUserTablesLoadErrorTitle => ResourceManager.GetString(nameof(MprlUserTablesLoadErrorTitle));

		public static string NSLLicenseExpired => ResourceManager.GetString(nameof(NSLLicenseExpired));

		public static string NotAvailableResults => ResourceManager.GetString(nameof(NotAvailableResults));

		public static string NumberAllowedActivationsExceeded => ResourceManager.GetString(nameof(NumberAllowedActivationsExceeded));

		public static string OutOfPlaneForcesHeadline => ResourceManager.GetString(nameof(OutOfPlaneForcesHeadline));

		public static string OutOfPlaneForcesNegatives => ResourceManager.GetString(nameof(OutOfPlaneForcesNegatives));

		public static string OutOfPlaneForcesPositives => ResourceManager.GetString(nameof(OutOfPlaneForcesPositives));

		public static string ParamAcceptableValue => ResourceManager.GetString(nameof(ParamAcceptableValue));

		public static string ParamApplyFailed => ResourceManager.GetString(nameof(ParamApplyFailed));

		public static string ParamBoltNotFound => ResourceManager.GetString(nameof(ParamBoltNotFound));

		public static string ParamCssNotFound => ResourceManager.GetString(nameof(ParamCssNotFound));

		public static string ParamModelLinkId => ResourceManager.GetString(nameof(ParamModelLinkId));

		public static string ParamNotBeamId => ResourceManager.GetString(nameof(ParamNotBeamId));

		public static string ParamNotBool => ResourceManager.GetString(nameof(ParamNotBool));

		public static string ParamNotCoordZ => ResourceManager.GetString(nameof(ParamNotCoordZ));

		public static string ParamNotDouble => ResourceManager.GetString(nameof(ParamNotDouble));

		public static string ParamNotNumGroup => ResourceManager.GetString(nameof(ParamNotNumGroup));

		public static string ParamNotOperarionId => ResourceManager.GetString(nameof(ParamNotOperarionId));

		public static string ParamNotPropertyId => ResourceManager.GetString(nameof(ParamNotPropertyId));

		public static string ParamPointValueNotCorrect => ResourceManager.GetString(nameof(ParamPointValueNotCorrect));

		public static string ParamRequierd3Val => ResourceManager.GetString(nameof(ParamRequierd3Val));

		public static string ParamSameValue => ResourceManager.GetString(nameof(ParamSameValue));

		public static string ParamUnknowEnum => ResourceManager.GetString(nameof(ParamUnknowEnum));

		public static string ParamUnknowMaterial => ResourceManager.GetString(nameof(ParamUnknowMaterial));

		public static string ParamUnknowOperationProperty => ResourceManager.GetString(nameof(ParamUnknowOperationProperty));

		public static string ParamUnknowType => ResourceManager.GetString(nameof(ParamUnknowType));

		public static string ParamUnsupported => ResourceManager.GetString(nameof(ParamUnsupported));

		public static string ParamsIntFormatFail => ResourceManager.GetString(nameof(ParamsIntFormatFail));

		public static string PlasticRecommended => ResourceManager.GetString(nameof(PlasticRecommended));

		public static string ProjectData_EC2_CodeENDescriptionControl_fatigue => ResourceManager.GetString(nameof(ProjectData_EC2_CodeENDescriptionControl_fatigue));

		public static string ProjectItemReportSetup_all => ResourceManager.GetString(nameof(ProjectItemReportSetup_all));

		public static string ProjectItemReportSetup_allCostEstimations => ResourceManager.GetString(nameof(ProjectItemReportSetup_allCostEstimations));

		public static string ProjectItemReportSetup_axo => ResourceManager.GetString(nameof(ProjectItemReportSetup_axo));

		public static string ProjectItemReportSetup_bom => ResourceManager.GetString(nameof(ProjectItemReportSetup_bom));

		public static string ProjectItemReportSetup_bw => ResourceManager.GetString(nameof(ProjectItemReportSetup_bw));

		public static string ProjectItemReportSetup_clipbox => ResourceManager.GetString(nameof(ProjectItemReportSetup_clipbox));

		public static string ProjectItemReportSetup_colors => ResourceManager.GetString(nameof(ProjectItemReportSetup_colors));

		public static string ProjectItemReportSetup_costEstimation => ResourceManager.GetString(nameof(ProjectItemReportSetup_costEstimation));

		public static string ProjectItemReportSetup_css => ResourceManager.GetString(nameof(ProjectItemReportSetup_css));

		public static string ProjectItemReportSetup_dirX => ResourceManager.GetString(nameof(ProjectItemReportSetup_dirX));

		public static string ProjectItemReportSetup_dirY => ResourceManager.GetString(nameof(ProjectItemReportSetup_dirY));

		public static string ProjectItemReportSetup_dirZ => ResourceManager.GetString(nameof(ProjectItemReportSetup_dirZ));

		public static string ProjectItemReportSetup_drawings => ResourceManager.GetString(nameof(ProjectItemReportSetup_drawings));

		public static string ProjectItemReportSetup_explanation => ResourceManager.GetString(nameof(ProjectItemReportSetup_explanation));

		public static string ProjectItemReportSetup_explanationTable => ResourceManager.GetString(nameof(ProjectItemReportSetup_explanationTable));

		public static string ProjectItemReportSetup_extreme => ResourceManager.GetString(nameof(ProjectItemReportSetup_extreme));

		public static string ProjectItemReportSetup_formulas => ResourceManager.GetString(nameof(ProjectItemReportSetup_formulas));

		public static string ProjectItemReportSetup_full => ResourceManager.GetString(nameof(ProjectItemReportSetup_full));

		public static string ProjectItemReportSetup_gallery => ResourceManager.GetString(nameof(ProjectItemReportSetup_gallery));

		public static string ProjectItemReportSetup_model => ResourceManager.GetString(nameof(ProjectItemReportSetup_model));

		public static string ProjectItemReportSetup_no => ResourceManager.GetString(nameof(ProjectItemReportSetup_no));

		public static string ProjectItemReportSetup_noCostEstimation => ResourceManager.GetString(nameof(ProjectItemReportSetup_noCostEstimation));

		public static string ProjectItemReportSetup_noExplanation => ResourceManager.GetString(nameof(ProjectItemReportSetup_noExplanation));

		public static string ProjectItemReportSetup_noFormulas => ResourceManager.GetString(nameof(ProjectItemReportSetup_noFormulas));

		public static string ProjectItemReportSetup_results => ResourceManager.GetString(nameof(ProjectItemReportSetup_results));

		public static string ProjectItemReportSetup_stress => ResourceManager.GetString(nameof(ProjectItemReportSetup_stress));

		public static string ProjectItemReportSetup_summary => ResourceManager.GetString(nameof(ProjectItemReportSetup_summary));

		public static string ProjectItemReportSetup_table => ResourceManager.GetString(nameof(ProjectItemReportSetup_table));

		public static string ProjectItemReportSetup_tlight => ResourceManager.GetString(nameof(ProjectItemReportSetup_tlight));

		public static string QuickCheckWindow_MaterialText_Text => ResourceManager.GetString(nameof(QuickCheckWindow_MaterialText_Text));

		public static string ReportLanguage => ResourceManager.GetString(nameof(ReportLanguage));

		public static string ReportLanguageAccToApplication => ResourceManager.GetString(nameof(ReportLanguageAccToApplication));

		public static string SeatReservationExpired => ResourceManager.GetString(nameof(SeatReservationExpired));

		public static string UnableToConnectToLicenseServerError => ResourceManager.GetString(nameof(UnableToConnectToLicenseServerError));

		public static string UserDoesNotHaveLicense => ResourceManager.GetString(nameof(UserDoesNotHaveLicense));

		public static string UserMprl_TimberRect => ResourceManager.GetString(nameof(UserMprl_TimberRect));

		public static string ValuePresentedFor => ResourceManager.GetString(nameof(ValuePresentedFor));

		public static string ValuePresentedForSelected => ResourceManager.GetString(nameof(ValuePresentedForSelected));

		public static string VersionIsNotAllowedInLicense => ResourceManager.GetString(nameof(VersionIsNotAllowedInLicense));

		/// <summary>Serves the texts of the table above.</summary>
		private sealed class TextsResourceManager : ResourceManager
		{
			public override string GetString(string name) => GetString(name, null);

			public override string GetString(string name, CultureInfo culture) => name != null && Texts.TryGetValue(name, out var text) ? text : null;
		}
	}
}
