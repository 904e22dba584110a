using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class MinMaxTendonValue1D
	{
		public ITendon2D Tendon => Member as ITendon2D;
	}
}
