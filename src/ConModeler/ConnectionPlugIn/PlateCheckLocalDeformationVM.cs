/*
 * Presents one plate local deformation check result: thickness, Csize, maximum deformation and its
 * ratio, limit deformation and load case. Each value is read from the Wrapper on access.
 */
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	public class PlateCheckLocalDeformationVM : BaseCheckResDataVM<PlateCheckLocalDeformationWr>
	{
		public PlateCheckLocalDeformationVM(IUnityContainer container) : base(container)
		{
		}

		public double Thickness => Wrapper.Thickness;

		public double Csize => Wrapper.Csize;

		public double MaxDeformation => Wrapper.MaxDeformation;

		public double MaxDeformationRatio => Wrapper.MaxDeformationRatio;

		public double LimitDeformation => Wrapper.LimitDeformation;

		public string LoadCase => Wrapper.LoadCase;
	}
}
