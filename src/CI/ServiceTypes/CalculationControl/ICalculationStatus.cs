namespace CI.ServiceTypes.CalculationControl
{
	/// <summary>
	/// Progress of a calculation: the number of items to calculate, a caller's tag, and the event
	/// raised when the status changes.
	/// </summary>
	public interface ICalculationStatus
	{
		int Total { get; }

		object Tag { get; }

		event ChangedEventHandler CalculationChanged;
	}
}
