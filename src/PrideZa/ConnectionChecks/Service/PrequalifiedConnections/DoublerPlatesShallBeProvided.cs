using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// The resource names the column in slot zero, then the web thickness and the requirement.
	/// </summary>
	class DoublerPlatesShallBeProvided : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// The placeholders are filled positionally; keep the argument order in step with the
		/// resource text.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.DoublerPlatesForColumn0ShallBeProvidedColumnWebThickness1Is2, ItemName, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.DoublerPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
