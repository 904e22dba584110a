/*
 * Keeps at most one license seat reservation for the whole process. Reserving stores the result in
 * shared static state, and releasing hands it back to the service and clears it.
 */
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Threading.Tasks;

namespace PrideZa
{
	public static class SeatController
	{
		static ISeatReservation reservedSeat;
		static readonly ISeatReservationService seatReservationService;

		static SeatController()
		{
			seatReservationService = LicenseObjectFactory.CreateInstance<ISeatReservationService>();
		}

		public static async Task ReserveSeatAsync()
		{
			reservedSeat = await seatReservationService.ReserveSeatAsync();	
		}

		public static async Task ReserveSeatIfInvalidAsync()
		{
			if (reservedSeat == null)
			{
				await ReserveSeatAsync();
			}
		}

        public static Task ReleaseSeatAsync()
		{
			if (reservedSeat != null)
			{
				seatReservationService.ReleaseSeatAsync(reservedSeat);
				// Clearing the field lets a later ReserveSeatIfInvalidAsync call reserve a seat
				// again.
				reservedSeat = null;
			}
			return Task.CompletedTask;
		}
	}
}
