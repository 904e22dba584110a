using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;
using ConModeler.Properties;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// Summary result that always reports the doubler plates as fulfilled for geometry.
	/// </summary>
	class DoublerPlatesAreOK : PrequalifiedConnectionLimitCheckString
	{

		/// <summary>
		/// Gets item name specification.
		/// Each prequalified connectins manager has array of all possible itecks specifications, which should contain all possible values of the item specification.
		/// </summary>
		public override string ItemNameSpecification => Resources.DoublerPlates;

		/// <summary>
		/// Gets the Value.
		/// </summary>
		public override string Value => Resources.Fulfilled;

		/// <summary>
		/// Gets the Requirement.
		/// </summary>
		public override string Requirement => Resources.Geometry;
	}
}
