/*
 * Exposes a summary check result's UnityCheckMessage and its check context, each read from the
 * Wrapper whenever a binding asks.
 */
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	public class SummaryCheckResDataVM : BaseCheckResDataVM<SummaryCheckResDataWr>
	{
		public SummaryCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public string UnityCheckMessage => Wrapper.UnityCheckMessage;
		public SummaryCheckResData.Context CheckContext => Wrapper.CheckContext;
	}
}
