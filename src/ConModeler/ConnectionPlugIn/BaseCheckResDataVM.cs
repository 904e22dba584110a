using SyneLin.Common;
using SyneLin.WsBase;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Base of the check result row view models: one row of a result grid over its wrapper.
	/// </summary>
	public class BaseCheckResDataVM<TWr> : DiViewModel<TWr> where TWr : class, IDiWrapper
	{
		public BaseCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
