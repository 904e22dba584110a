 /*
  * Abstract base for actions whose ToString gives an empty string unless a subclass overrides it.
  */
 using Redux;

namespace PrideZa.SMemberStore.Actions
{
    public abstract class ApplicationStateAction : IAction
    {
		protected ApplicationStateAction()
		{
		}

		public override string ToString()
		{
			return string.Empty;
		}
	}
}
