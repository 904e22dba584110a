/*
 * Declares a SetStorageAction subclass whose empty constructor adds no state or behavior.
 */
using PrideZa.SMemberModel;

namespace PrideZa.SMemberStore.Actions
{
	public class TaperedMemberAction : SetStorageAction
	{
		public TaperedMemberAction()
		{
		}
	}
}
