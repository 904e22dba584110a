using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check row.
	/// </summary>
	public class BoltCheckResDataVM : BaseCheckResDataVM<BoltCheckResDataWr>
	{
		public BoltCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
