using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Values of one anchor result that the concrete checks and the report formulas of anchors read:
	/// whether the anchor group may be checked as one (same type, no interaction with anchors of
	/// another base plate, one Winkler surface), the cone breakout setting, the integral forces and
	/// the detailing checks of the anchor.
	/// </summary>
	public interface IAnchorFormulasContext
	{
		bool AreBasePlatesAnchorsOfSameType { get; }

		bool IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate { get; }

		bool IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate { get; }

		bool AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces { get; }

		ConeBreakoutCheckType ConeBreakoutCheckType { get; }

		bool ConcreteConeCheckInTensionFailed { get; }

		bool ConcreteConeCheckInShearFailed { get; }

		double IntegralNormalForce { get; }

		double IntegralShearForce { get; }

		IDetailingChecksAnchor DetailingChecksAnchor { get; }
	}
}
