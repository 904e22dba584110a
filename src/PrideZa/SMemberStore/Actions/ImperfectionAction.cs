/*
 * Abstract Redux action base that keeps the load case id its subclasses target.
 */
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public abstract class ImperfectionAction : IAction
	{
		internal int LoadCaseId { get; }

		protected ImperfectionAction(int loadCaseId)
		{
			this.LoadCaseId = loadCaseId;
		}
	}
}
