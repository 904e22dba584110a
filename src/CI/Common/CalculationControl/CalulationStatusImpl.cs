using CI.ServiceTypes.CalculationControl;

namespace CI.Common.CalculationControl
{
	/// <summary>
	/// The status object of a calculation run; reused across runs, so it is reset before each.
	/// </summary>
	public class CalulationStatusImpl : ICalculationStatus
	{
		public int Total { get; set; }

		public object Tag { get; set; }

		public event ChangedEventHandler CalculationChanged;

		/// <summary>Clears the total and the tag of the previous run; the handlers stay attached.</summary>
		public void Reset()
		{
			Total = 0;
			Tag = null;
		}
	}
}
