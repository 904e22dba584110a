using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Checks;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	using System;

	/// <summary>
	/// Seat reservation info.
	/// </summary>
	internal class SeatReservation : ISeatReservation, IDisposable
	{
		private SeatStatus seatStatus;

		private readonly SeatTokenHandlerBase seatTokenHandlerBase;
			
		private readonly EmbeddedOperationMode embeddedOperationMode;

		public ISeatStatus SeatStatus => seatStatus;

		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(
			"license.seat.reservation",
			LoggerCreationOptions.WithPerformanceLogging);

		/// <summary>
		/// Constructor. The seat is released when the reservation is disposed.
		/// </summary>
		/// <param name="seatStatus">Seat status.</param>
		/// <param name="seatTokenHandlerBase">Seat token handler base instance.</param>
		/// <param name="embeddedOperationMode">Embedded operation mode used when releasing the seat.</param>
		public SeatReservation(SeatStatus seatStatus, SeatTokenHandlerBase seatTokenHandlerBase, EmbeddedOperationMode embeddedOperationMode)
		{
			this.seatStatus = seatStatus;
			this.seatTokenHandlerBase = seatTokenHandlerBase;
			this.embeddedOperationMode = embeddedOperationMode;
		}
		
		/// <inheritdoc />
		public void Dispose()
		{
			// Disposing a reservation releases its seat with the mode it was reserved in; the
			// release is not done for all apps.
			this.ideaLogger.LogDebug("Disposing the seat reservation object.");

			// Release runs on the thread pool and is waited on synchronously, because Dispose
			// cannot be async.
			Task.Run(async () =>
				{
					await this.seatTokenHandlerBase.ReleaseSeatAsync(this.seatStatus, false, this.embeddedOperationMode);
				}).
				WaitOnNonUiThread();
		}
	}
}
