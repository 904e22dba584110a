namespace PrideZa.License.Seat
{
	/// <summary>A refused seat reservation.</summary>
	public interface ISeatReservationFalse : ISeatReservation
	{
		/// <summary>Why the seat was refused.</summary>
		string DebugInfo { get; }
	}
}
