using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
	// The field of NodeArrowScope (DRResult2DPresenter.FiltersAndClosures) that its search reads; no part file declares it.
	public static partial class DRResult2DPresenter
	{
		private sealed partial class NodeArrowScope
		{
			/// <summary>The 2D member part looked for in the scene's part sets.</summary>
			public MemberPart2D Member;
		}
	}
}
