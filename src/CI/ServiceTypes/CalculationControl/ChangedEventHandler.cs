namespace CI.ServiceTypes.CalculationControl
{
	/// <summary>
	/// Handler of a change of a calculation's status: the status when the change occurred, the
	/// status object and the item being calculated.
	/// </summary>
	public delegate void ChangedEventHandler(object sender, CalculationStatus statusWhenOccured, ICalculationStatus status, object calculatedItem);
}
