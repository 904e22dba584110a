using System.Threading.Tasks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Stand-in for the licence server's seat reservation: there is no licence server here, so every
	/// request is refused.
	/// </summary>
	public static class SeatManager
	{
		public static Task<ISeatReservation> ReserveSeat(LicenseAppContextInfo info)
		{
			return Task.FromResult<ISeatReservation>(new Refused("No licence server: seat for " + info.Feature + " refused"));
		}

		private sealed class Refused : ISeatReservationFalse
		{
			internal Refused(string debugInfo)
			{
				DebugInfo = debugInfo;
			}

			public string DebugInfo { get; }

			public ISeatStatus SeatStatus => null;

			public void Dispose()
			{
			}
		}
	}
}
