using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What the detail design editor draws for a result or check: the table and item chosen, the
	/// load increment, the result type of each check, the labels and marks, and the drawing scales.
	/// </summary>
	public interface IDRDDrawingSetup
	{
		TaskIdent ActualTaskID { get; }

		CheckTypeTable SelectedTable { get; }

		ItemTableType ActualItemTableType { get; set; }

		/// <summary>The index of the row chosen in the actual item table.</summary>
		int ActualItemTable { get; }

		/// <summary>The load increment shown; -1 is the last one.</summary>
		int ActualIncrementIndex { get; }

		ArcLengthIncremetType ArcLengthIncremetType { get; }

		int? LoadId { get; }

		int? LoadEffectId { get; }

		IDRCalcCase SelectedCaseObjectItem { get; }

		IDRCalcCase SelectedCaseObjectProxyItem { get; }

		int ActualDetailResultSummaryCheckId { get; }

		SummaryCheckResData.SummaryCheckType ActualDetailResultULS { get; }

		SummaryCheckResData.SummaryCheckType ActualDetailResultSLS { get; }

		int ActualDetailResultConcrete { get; }

		int ActualDetailResultReinforcement { get; }

		int ActualDetailResultTendon { get; }

		SummaryResultType SummaryResultType { get; }

		ConcreteUlsResultType ConcreteUlsResultType { get; }

		ConcreteUlsResultType ConcreteUlsResultCutType { get; }

		ReinforcementUlsResultType ReinforcementUlsResultType { get; }

		AuxiliaryResultType AuxiliaryResultType { get; }

		BondModelResultType BondModelResultType { get; }

		StressLimitationResultType StressLimitationResultType { get; }

		CrackWidthResultType CrackWidthResultType { get; }

		DecompressionCheckResultType DecompressionCheckResultType { get; }

		DeflectionCheckResultType DeflectionCheckResultType { get; }

		SLSDeflectionType SLSDeflectionType { get; }

		SLSModelType SLSModelType { get; }

		ReinforcementModelType ReinforcementModelType { get; }

		DesignPresentationType StrutAndTieResultType { get; }

		PaletteType PaletteType { get; }

		LabelValueType ResultLabelExtreme { get; }

		double LabelExtremeTextHeight { get; }

		bool ReinforcementExtremeLabelSingleBar { get; }

		bool DisplayMemberLabel { get; }

		bool DrawInputLoad { get; }

		bool DrawReinfocement { get; }

		bool DrawResultOnSegmentPart { get; }

		bool DrawSectionResults { get; }

		bool DrawMesh { get; }

		bool DrawMeshMemberLabel { get; }

		bool DrawMeshNodeLabel { get; }

		bool DrawMeshReinf { get; }

		bool DrawMeshReinfMemberLabel { get; }

		bool DrawMeshReinfNodeLabel { get; }

		bool DrawBondStressAboveLimit { get; }

		bool DrawReinfStressAboveYeild { get; }

		bool AverageValueBond { get; }

		bool CrackWidthUnrenforcedZone { get; }

		bool DrawMarkSelectedPoint { get; }

		double MarkSelectedPointCoordinatesX { get; }

		double MarkSelectedPointCoordinatesY { get; }

		/// <summary>The scale of the drawing in Z (vertical) against X.</summary>
		double ExceededScaleZ { get; }

		double ReinforcementResultScale { get; }

		double ConcreteDirectionsScale { get; }

		double LimitTensionValue { get; }

		double LimitPressureValue { get; }

		double CrackWidthLimitTension { get; }

		/// <summary>The lower limit of the satisfied range of the semaphore drawings.</summary>
		double LowerLimitSatisfyCheck { get; }
	}
}
