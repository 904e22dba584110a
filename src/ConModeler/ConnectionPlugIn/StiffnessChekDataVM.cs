using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Stiffness check row.
	/// </summary>
	public class StiffnessChekDataVM : BaseCheckResDataVM<StiffnessChekDataWr>
	{
		public StiffnessChekDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
