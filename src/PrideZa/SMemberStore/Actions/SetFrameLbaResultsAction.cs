/*
 * Declares a ResultsAction subclass whose empty constructor adds no state or behavior.
 */
using PrideZa.SMemberModel;

namespace PrideZa.SMemberStore.Actions
{
	public class SetFrameLbaResultsAction : ResultsAction
	{
		public SetFrameLbaResultsAction()
		{
		}
	}
}
