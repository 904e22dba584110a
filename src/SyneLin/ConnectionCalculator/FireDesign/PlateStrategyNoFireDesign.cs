using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Plates without fire design: no reduction and no degraded curve.</summary>
	public class PlateStrategyNoFireDesign : IPlateStrategy
	{
		public double GetPlatekyTheta(double temperature)
		{
			return 1.0;
		}

		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor)
		{
			return null;
		}
	}
}
