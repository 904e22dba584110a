using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate check row.
	/// </summary>
	public class PlateCheckResDataVM : BaseCheckResDataVM<PlateCheckResDataWr>
	{
		public PlateCheckResDataVM(IUnityContainer container) : base(container)
		{
		}

		public string MaterialName => Wrapper.Data.MaterialName;

		public double Gammaov => Wrapper.Data.OverstrengthFactor;

		public double Gammash => Wrapper.Data.StrainHardeningFactor;

		public double Cf => Wrapper.Data.Cf;

		public bool LimitCheckStatus => Wrapper.Data.LimitCheckStatus;
	}
}
