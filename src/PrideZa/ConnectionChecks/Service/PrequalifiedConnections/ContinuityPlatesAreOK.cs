using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;
using ConModeler.Properties;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// Summary result that always reports the continuity plates as fulfilled for geometry and
	/// welding.
	/// </summary>
	class ContinuityPlatesAreOK : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// Gets item name specification.
		/// Each prequalified connectins manager has array of all possible itecks specifications, which should contain all possible values of the item specification.
		/// </summary>
		public override string ItemNameSpecification => Resources.ContinuityPlates;

		/// <summary>
		/// Gets the Value.
		/// </summary>
		public override string Value => Resources.Fulfilled;

		/// <summary>
		/// Gets the Requirement.
		/// </summary>
		public override string Requirement => Resources.GeometryWelding;
	}
}
