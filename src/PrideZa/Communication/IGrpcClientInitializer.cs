/*
 * Defines a single call that starts the automation connections; GrpcClientInitializer implements
 * it.
 */
namespace PrideZa.Communication
{
	/// <summary>
	/// IGrpcClientInitializer
	/// </summary>
	public interface IGrpcClientInitializer
	{
		void StartAutomationService();
	}
}
