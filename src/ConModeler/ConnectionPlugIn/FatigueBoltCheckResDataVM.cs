using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Fatigue check row of a bolt.
	/// </summary>
	public class FatigueBoltCheckResDataVM : BaseCheckResDataVM<FatigueBoltCheckResDataWr>
	{
		public FatigueBoltCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
