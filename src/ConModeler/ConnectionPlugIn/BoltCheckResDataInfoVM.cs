using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check row of the information grid.
	/// </summary>
	public class BoltCheckResDataInfoVM : BaseCheckResDataVM<BoltCheckResDataWr>
	{
		public BoltCheckResDataInfoVM(IUnityContainer container) : base(container)
		{
		}
	}
}
