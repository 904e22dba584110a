namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Bolts without fire design: no reduction at any temperature.</summary>
	public class BoltStrategyNoFireDesign : IBoltStrategy
	{
		public double GetBoltkbTheta(double temperature)
		{
			return 1.0;
		}
	}
}
