namespace SyneLin.ConnectionCalculator.FireDesign
{
	/// <summary>Reduction of weld strength in fire.</summary>
	public interface IWeldStrategy
	{
		/// <summary>The reduction factor k_w,theta of welds at the temperature.</summary>
		double GetWeldkwTheta(double temperature);
	}
}
