/*
 * Base for an action that is itself a list of actions yet passes as one IAction.
 */
using Redux;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
    public abstract class AggregatedAction : List<IAction>, IAction
	{
		protected AggregatedAction()
		{
		}
    }	
}
