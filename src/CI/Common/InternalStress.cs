namespace CI.Common
{
	/// <summary>
	/// A stress load impulse; X is the stress along the member (tendon) axis.
	/// </summary>
	public class InternalStress
	{
		public double X { get; set; }
	}
}
