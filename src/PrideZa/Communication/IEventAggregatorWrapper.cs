namespace PrideZa.Communication
{
	/// <summary>
	/// Publishes the automation error status through the application's event aggregator.
	/// </summary>
	public interface IEventAggregatorWrapper
	{
		void GetAndPublish();
	}
}
