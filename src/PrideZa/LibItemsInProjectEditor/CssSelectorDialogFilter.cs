/*
 * Holds init-only flags that choose which cross-section categories a selector dialog offers, plus
 * four preset instances. Any flag a preset does not set stays false.
 */
namespace PrideZa.LibItemsInProjectEditor
{
	public class CssSelectorDialogFilter
	{
		public bool GeneralCss { get; init; }
		public bool ConcreteBasic { get; init; }
		public bool ConcreteAdvanced { get; init; }
		public bool SteelRolled { get; init; }
		public bool SteelWeldedComposed { get; init; }
		public bool ColdFormed { get; init; }
		public bool Composite { get; init; }
		public bool DRD { get; init; }
		public bool Timber { get; init; }

		/// <summary>
		/// Enables the general, rolled, welded/composed and cold-formed categories, with timber
		/// off.
		/// </summary>
		public static readonly CssSelectorDialogFilter Steel = new()
		{
			GeneralCss = true,
			SteelRolled = true,
			SteelWeldedComposed = true,
			ColdFormed = true,
			Timber = false,
		};

		/// <summary>
		/// Same as Steel except that GeneralCss is false.
		/// </summary>
		public static readonly CssSelectorDialogFilter SteelWithoutGeneral = new()
		{
			GeneralCss = false,
			SteelRolled = true,
			SteelWeldedComposed = true,
			ColdFormed = true,
			Timber = false,
		};

		/// <summary>
		/// Enables only the two concrete categories.
		/// </summary>
		public static readonly CssSelectorDialogFilter Concrete = new()
		{
			GeneralCss = false,
			ConcreteBasic = true,
			ConcreteAdvanced = true,
		};

		/// <summary>
		/// Same as Steel except that Timber is true.
		/// </summary>
		public static readonly CssSelectorDialogFilter ConnectionSteel = new()
		{
			GeneralCss = true,
			SteelRolled = true,
			SteelWeldedComposed = true,
			ColdFormed = true,
			Timber = true,
		};
	}
}
