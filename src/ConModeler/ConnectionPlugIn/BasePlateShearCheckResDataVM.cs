using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Base plate shear resistance row.
	/// </summary>
	public class BasePlateShearCheckResDataVM : BaseCheckResDataVM<BasePlateShearCheckResDataWr>
	{
		public BasePlateShearCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public double BearingResistance => Wrapper.Data.BearingResistance;
	}
}
