namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Sizes and weights of the network that estimates the utilization of a weld (see WeldEstimation).
	/// </summary>
	public interface IWeldEstimationConstants
	{
		int NumberOfConvolutionalFilter();

		int LengthOfConolutionalFilter();

		float[] ConvolutionalFilterW();

		float[] ConvolutionalFilterB();

		int NumberOfNeurons();

		float[] FirrstNeuronsW();

		float[] FirrstNeuronsB();

		float[] SecoundNeuronsW();

		float SecoundNeuronsB();
	}
}
