using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Weld check row of the information grid.
	/// </summary>
	public class WeldCheckResDataInfoVM : BaseCheckResDataVM<WeldCheckResDataWr>
	{
		public WeldCheckResDataInfoVM(IUnityContainer container) : base(container)
		{
		}
	}
}
