using System;
using GALVENO.UI.Common.Controls.ItemsTree.TreeDescriptor;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The drawing setup of the detail design editor: what IDRDDrawingSetup reads for results and
	/// checks, and what the design, topology and 3D views read. Scales start at 1, the increment at
	/// the last one.
	/// </summary>
	public class DRDDrawingSetup : IDRDDrawingSetup
	{
		public TaskIdent ActualTaskID { get; set; }

		public CheckTypeTable SelectedTable { get; set; }

		public ItemTableType ActualItemTableType { get; set; }

		public int ActualItemTable { get; set; }

		public int ActualIncrementIndex { get; set; } = -1;

		public ArcLengthIncremetType ArcLengthIncremetType { get; set; }

		public int? LoadId { get; set; }

		public int? LoadEffectId { get; set; }

		public IDRCalcCase SelectedCaseObjectItem { get; set; }

		public IDRCalcCase SelectedCaseObjectProxyItem { get; set; }

		public int ActualDetailResultSummaryCheckId { get; set; }

		public SummaryCheckResData.SummaryCheckType ActualDetailResultULS { get; set; }

		public SummaryCheckResData.SummaryCheckType ActualDetailResultSLS { get; set; }

		public int ActualDetailResultConcrete { get; set; }

		public int ActualDetailResultReinforcement { get; set; }

		public int ActualDetailResultTendon { get; set; }

		public SummaryResultType SummaryResultType { get; set; }

		public ConcreteUlsResultType ConcreteUlsResultType { get; set; }

		public ConcreteUlsResultType ConcreteUlsResultCutType { get; set; }

		public ReinforcementUlsResultType ReinforcementUlsResultType { get; set; }

		public AuxiliaryResultType AuxiliaryResultType { get; set; }

		public BondModelResultType BondModelResultType { get; set; }

		public StressLimitationResultType StressLimitationResultType { get; set; }

		public CrackWidthResultType CrackWidthResultType { get; set; }

		public DecompressionCheckResultType DecompressionCheckResultType { get; set; }

		public DeflectionCheckResultType DeflectionCheckResultType { get; set; }

		public SLSDeflectionType SLSDeflectionType { get; set; }

		public SLSModelType SLSModelType { get; set; }

		public ReinforcementModelType ReinforcementModelType { get; set; }

		public DesignPresentationType StrutAndTieResultType { get; set; }

		public PaletteType PaletteType { get; set; }

		public LabelValueType ResultLabelExtreme { get; set; }

		public double LabelExtremeTextHeight { get; set; }

		public bool ReinforcementExtremeLabelSingleBar { get; set; }

		public bool DisplayMemberLabel { get; set; }

		public bool DrawInputLoad { get; set; }

		public bool DrawReinfocement { get; set; }

		public bool DrawResultOnSegmentPart { get; set; }

		public bool DrawSectionResults { get; set; }

		public bool DrawMesh { get; set; }

		public bool DrawMeshMemberLabel { get; set; }

		public bool DrawMeshNodeLabel { get; set; }

		public bool DrawMeshReinf { get; set; }

		public bool DrawMeshReinfMemberLabel { get; set; }

		public bool DrawMeshReinfNodeLabel { get; set; }

		public bool DrawBondStressAboveLimit { get; set; }

		public bool DrawReinfStressAboveYeild { get; set; }

		public bool AverageValueBond { get; set; }

		public bool CrackWidthUnrenforcedZone { get; set; }

		public bool DrawMarkSelectedPoint { get; set; }

		public double MarkSelectedPointCoordinatesX { get; set; }

		public double MarkSelectedPointCoordinatesY { get; set; }

		public double ExceededScaleZ { get; set; } = 1d;

		public double ReinforcementResultScale { get; set; } = 1d;

		public double ConcreteDirectionsScale { get; set; } = 1d;

		public double LimitTensionValue { get; set; }

		public double LimitPressureValue { get; set; }

		public double CrackWidthLimitTension { get; set; }

		public double LowerLimitSatisfyCheck { get; set; }

		// The design, topology and 3D views.

		public eDRReinforcementMode ReinforcementMode { get; set; }

		public CaseCaseSelectType DesignTypeCase { get; set; }

		public int DesignCalcCaseId { get; set; }

		public int ActualReinforcementId { get; set; }

		public DesignPresentationType DesignResultType { get; set; }

		public TopologyPresentationType TopologyResultType { get; set; }

		public int ActualTopoDensityIndex { get; set; }

		public eDRSettingsOptimizationDraw DrawOptimizationResults { get; set; }

		public double DirectionScale { get; set; } = 1d;

		public double AreaOptimizationScale { get; set; } = 1d;

		public bool DrawMainDirections { get; set; }

		public bool DrawDimensionLines { get; set; }

		public bool DrawGrid { get; set; }

		public eSceneView SceneView { get; set; }

		public bool PerspectiveProjection { get; set; }

		// The scene of the model.

		public MainSceneMode MainSceneMode { get; set; }

		public int ActualMemberPartId { get; set; }

		public int ActualIdLoadCase { get; set; }

		public int ActualIdOfLoadEffect { get; set; }

		public double LoadReactionScale { get; set; } = 1d;

		public TreeDescriptor<Guid> TreeDescriptor { get; set; }
	}
}
