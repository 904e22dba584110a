using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// Different implementation of the LimitCheckMax - it should describe difference between as-built and as-admissibly bfp
	/// </summary>
	class BfpBoltsDiameter : PrequalifiedConnectionLimitCheckMax
	{
		/// <summary>
		/// The placeholders are filled as value, item name, then requirement, so the resource text
		/// must take the as-built diameter in slot zero and the item in slot one.
		/// </summary>
		public override string Description { get => string.Format(ConModeler.Properties.Resources.BoltDiameter0In1ShallBe2, GetValueStringWithUnit(), ItemName, GetRequirementStringWithUnit()); }

		/// <summary>
		/// All bolt diameter checks share this specification key.
		/// </summary>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltDiameter;

		/// <summary>
		/// Diameter is converted and shown with the GL unit, not the plate length unit used by the
		/// spacing checks.
		/// </summary>
		protected override StraightConverter Unit { get; } = new GLConverter();
	}
}
