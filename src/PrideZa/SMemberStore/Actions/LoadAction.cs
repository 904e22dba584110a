/*
 * Abstract base for load actions; it adds only the IChangeModelAction interface.
 */
using CI.Common.Store.Actions;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public abstract class LoadAction : IChangeModelAction
	{
		protected LoadAction()
		{
		}

	}
}
