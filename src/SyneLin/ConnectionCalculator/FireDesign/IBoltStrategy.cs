namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Reduction of bolt strength in fire.</summary>
	public interface IBoltStrategy
	{
		/// <summary>The reduction factor k_b,theta of bolts at the temperature.</summary>
		double GetBoltkbTheta(double temperature);
	}
}
