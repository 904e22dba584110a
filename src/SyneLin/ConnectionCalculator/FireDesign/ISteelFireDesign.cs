using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Fire design of bolts, welds and plates of a connection (SteelFireDesign).</summary>
	public interface ISteelFireDesign
	{
		IBoltStrategy FireBolt { get; }
		IWeldStrategy FireWeld { get; }
		IPlateStrategy FirePlate { get; }
		double GetBoltkbTheta(double temperature);
		double GetWeldkwTheta(double temperature);
		double GetPlatekyTheta(double temperature);
		ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor);
	}
}
