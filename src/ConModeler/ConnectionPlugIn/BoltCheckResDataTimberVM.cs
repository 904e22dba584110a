using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check row of the timber bolt grid.
	/// </summary>
	public class BoltCheckResDataTimberVM : BaseCheckResDataVM<BoltCheckResDataWr>
	{
		public BoltCheckResDataTimberVM(IUnityContainer container) : base(container)
		{
		}
	}
}
