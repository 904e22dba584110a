using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// What a drawing of a 2D detail model shows: the model parts (grid, loads, supports,
	/// reinforcement, solver data), the item that is selected or edited, the results and their
	/// palette, and the scales of the drawn values.
	/// </summary>
	public class DRModel2DPresenterSetup
	{
		public bool DrawGrid { get; set; }

		public bool DrawInputLoad { get; set; }

		public bool DrawSupports { get; set; }

		public bool DrawSolverData { get; set; }

		public bool DrawReinforcement { get; set; }

		public bool DrawHangingAsReinforcement { get; set; }

		public bool DrawCutLine { get; set; }

		public bool DrawLcs { get; set; }

		public bool FillRegion { get; set; }

		public bool DrawResultOnSegmentPart { get; set; }

		public bool LabelModelItemName { get; set; }

		public bool ReinforcementResultDiameter { get; set; }

		public bool StructureVisible { get; set; }

		public bool SupportsVisible { get; set; }

		public bool ShowParametricSupports { get; set; }

		public bool ShowProfilePreview { get; set; }

		public bool IncludeTopScaleRuler { get; set; }

		public bool IsDeformedShape { get; set; }

		/// <summary>Which model item types are drawn.</summary>
		public IDictionary<Type, bool> TypeDictionaryDrawFlags { get; set; } = new Dictionary<Type, bool>();

		public eLoadReactionDrawItem LoadAndReactionDrawItems { get; set; }

		/// <summary>The calculation case whose loads are drawn.</summary>
		public int ActualCalcCase { get; set; }

		public int CombinationIndex { get; set; }

		/// <summary>The item drawn as the actual one when DrawActualItem is set.</summary>
		public int ActualItemId { get; set; }

		public Guid ActualItemCommandId { get; set; }

		public bool DrawActualItem { get; set; }

		/// <summary>The command being run; items it may not change are drawn as existing ones.</summary>
		public Guid CommandGuid { get; set; }

		public int SelectedForPresent { get; set; }

		public int MemberPartIndex { get; set; }

		public string TypeIdentStr { get; set; }

		public ReinforcementMode ReinforcementMode { get; set; }

		public TypeOfTopoResult TypeOfResult { get; set; }

		public PaletteSettingData PaletteSetting { get; set; }

		/// <summary>The scale of the drawing in Z (vertical) against X.</summary>
		public double ExceededScaleZ { get; set; } = 1d;

		/// <summary>The transparency of the drawn items, 0 for opaque.</summary>
		public double Transparency { get; set; }

		/// <summary>The drawing length of a unit force; 0 lets the presenter choose.</summary>
		public double ForcesStepSize { get; set; }

		/// <summary>The drawing length of a unit moment; 0 lets the presenter choose.</summary>
		public double MomentsStepSize { get; set; }

		/// <summary>The drawing length of a unit strain; 0 lets the presenter choose.</summary>
		public double StrainsStepSize { get; set; }

		/// <summary>The factor of the least relative normal force drawn (0.1 times it).</summary>
		public double NRelFactorMin { get; set; } = 1d;
	}
}
