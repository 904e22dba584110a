using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate check row of the information grid.
	/// </summary>
	public class PlateCheckResDataInfoVM : BaseCheckResDataVM<PlateCheckResDataWr>
	{
		public PlateCheckResDataInfoVM(IUnityContainer container) : base(container)
		{
		}

		public double Gammaov => Wrapper.Data.OverstrengthFactor;

		public double Gammash => Wrapper.Data.StrainHardeningFactor;

		public double Cf => Wrapper.Data.Cf;

		public double MaterialFu => Wrapper.Data.MaterialFuWithoutReduction;

		public double MaterialFyFEM => Wrapper.Data.MaterialDesignFy;

		public double ResSafetyFactor => Wrapper.Data.MaterialSafetyFactor;
	}
}
