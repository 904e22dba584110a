using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Reduction of plate steel in fire.</summary>
	public interface IPlateStrategy
	{
		/// <summary>The reduction factor k_y,theta of the yield strength at the temperature.</summary>
		double GetPlatekyTheta(double temperature);

		/// <summary>The degraded material curve of the steel at the temperature, null where the strategy has none.</summary>
		ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor);
	}
}
