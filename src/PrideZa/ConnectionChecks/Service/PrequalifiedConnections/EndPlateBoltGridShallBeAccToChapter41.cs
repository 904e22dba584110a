using ConModeler.Properties;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// Class corresponding to PrequalifiedConnectionInputCheck.
	/// Used to check user input.
	/// </summary>
	class EndPlateBoltGridShallBeAccToChapter41 : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// Gets description of the check.
		/// The description must not contain any value or requirement informations.
		/// </summary>
		public override string Description => string.Format(Resources.EndPlate0ShallBeConnectedToColumnFlangeByOneBoltGradeA325A325A325MA490A490MF1852OrF2280, ItemName);

		/// <summary>
		/// Gets item name specification.
		/// Each prequalified connectins manager has array of all possible itecks specifications, which should contain all possible values of the item specification.
		/// </summary>
		public override string ItemNameSpecification => Resources.BoltGridGrade;
	}
}
