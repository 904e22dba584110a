using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Weld check row.
	/// </summary>
	public class WeldCheckResDataVM : BaseCheckResDataVM<WeldCheckResDataWr>
	{
		public WeldCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
