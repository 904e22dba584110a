namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Welds without fire design: no reduction at any temperature.</summary>
	public class WeldStrategyNoFireDesign : IWeldStrategy
	{
		public double GetWeldkwTheta(double temperature)
		{
			return 1.0;
		}
	}
}
