namespace PrideZa.ConnectionBasicTypes.Check.Helpers
{
	/// <summary>
	/// Which concrete checks of an anchor were left out because its anchor group interacts with the
	/// anchors of another base plate (see AnchorageTypeFactory: the cone breakout and pryout checks
	/// need no interaction in tension, the edge failure check none in shear).
	/// </summary>
	public static class AnchorCheckResultsHelper
	{
		public static bool ShouldShowBreakoutInTensionAndConcretePryoutWarning(IAnchorFormulasContext ctx) =>
			ctx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate;

		public static bool ShouldShowConcreteEdgeFailureWarning(IAnchorFormulasContext ctx) =>
			ctx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate;
	}
}
