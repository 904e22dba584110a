namespace CI.ServiceTypes.CalculationControl
{
	/// <summary>The state of a calculation reported to <see cref="ChangedEventHandler"/>.</summary>
	public enum CalculationStatus
	{
	}
}
