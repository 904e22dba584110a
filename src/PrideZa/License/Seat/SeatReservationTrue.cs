namespace PrideZa.License.Seat
{
	/// <summary>A granted seat reservation (the stand-in <see cref="SeatManager"/> grants none).</summary>
	public abstract class SeatReservationTrue : ISeatReservation
	{
		public abstract ISeatStatus SeatStatus { get; }

		public abstract void Dispose();
	}
}
