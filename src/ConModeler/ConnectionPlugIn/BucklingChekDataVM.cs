using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Buckling check row.
	/// </summary>
	public class BucklingChekDataVM : BaseCheckResDataVM<BucklingChekDataWr>
	{
		public BucklingChekDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
