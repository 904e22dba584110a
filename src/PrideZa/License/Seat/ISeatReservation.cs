using System;

namespace PrideZa.License.Seat
{
	/// <summary>A reserved seat; disposing it releases the seat.</summary>
	public interface ISeatReservation : IDisposable
	{
		ISeatStatus SeatStatus { get; }
	}
}
