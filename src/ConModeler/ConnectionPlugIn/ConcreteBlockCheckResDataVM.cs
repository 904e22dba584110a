using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Concrete block check row.
	/// </summary>
	public class ConcreteBlockCheckResDataVM : BaseCheckResDataVM<ConcreteBlockCheckResDataWr>
	{
		public ConcreteBlockCheckResDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
