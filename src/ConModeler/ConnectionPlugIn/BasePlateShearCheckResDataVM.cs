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

		public double Vr => Wrapper.Data.Vr;

		public double Pbr => Wrapper.Data.Pbr;

		public double Vcb => Wrapper.Data.Vcb;

		public double UnityCheck => Wrapper.Data.UnityCheck;
	}
}
