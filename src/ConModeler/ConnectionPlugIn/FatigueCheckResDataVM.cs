using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Fatigue check row of a weld or section.
	/// </summary>
	public class FatigueCheckResDataVM : BaseCheckResDataVM<FatigueCheckResDataWr>
	{
		public FatigueCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
