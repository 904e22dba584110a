/*
 * Redux action carrying a busy flag; its text form is just the flag, "True" or "False".
 */
using Redux;

namespace PrideZa.Store.Actions
{
	public class SetBusyStateAction : IAction
	{
		public SetBusyStateAction(bool busy)
		{
			IsBusy = busy;
		}

		internal bool IsBusy { get; }

		public override string ToString()
		{
			return IsBusy.ToString();
		}
	}
}
