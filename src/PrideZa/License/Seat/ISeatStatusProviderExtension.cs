using PrideZa.License.Auth;
using System;
using System.Threading.Tasks;
using PrideZa.Diagnostics.Checks;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Extension of <see cref="ISeatStatusProvider"/>
	/// </summary>
	public static class ISeatStatusProviderExtension
	{
		/// <summary>Get <see cref="ISeatStatus"/></summary>
		/// <param name="seatStatusProvider"></param>
		/// <param name="signInMode"><see cref="EmbeddedOperationMode"/></param>
		/// <exception cref="InvalidOperationException">GetStatusAsync was invoked on UI thread.</exception>
		/// <returns></returns>
		public static ISeatStatus GetSeatStatus(this ISeatStatusProvider seatStatusProvider, EmbeddedOperationMode signInMode)
		{
			// Blocks until the async lookup finishes; GetResultOnNonUiThread throws
			// InvalidOperationException when called on the UI thread.
			return seatStatusProvider.GetSeatStatusAsync(signInMode).GetResultOnNonUiThread();
		}

		/// <summary>
		/// Synchronous form of EnsureSeatReservedAsync, with the same UI-thread restriction as
		/// GetSeatStatus.
		/// </summary>
		public static void EnsureSeatReserved(this ISeatStatusProvider seatStatusProvider, FeatureId[] checkedFeatures)
		{
			seatStatusProvider.EnsureSeatReservedAsync(checkedFeatures).WaitOnNonUiThread();
		}

		/// <summary>Get the seat reservation error message, or null if the seat is reserved</summary>
		/// <param name="seatStatusProvider"></param>
		/// <returns></returns>
		public static async Task<string> GetSeatReservationErrorMessageAsync(this ISeatStatusProvider seatStatusProvider)
		{
			try
			{
				// Passing null checks no specific feature list; any failure here means the seat is
				// not reserved.
				await seatStatusProvider.EnsureSeatReservedAsync(null);
				return null;
			}
			catch (Exception e)
			{
				// Every exception type becomes its message, so callers get text rather than a
				// throw; null is kept to mean success.
				return e.Message;
			}
		}

		/// <summary>Get <see cref="string"/></summary>
		/// <param name="seatStatusProvider"></param>
		/// <exception cref="InvalidOperationException">GetStatusAsync was invoked on UI thread.</exception>
		/// <returns></returns>
		public static string GetSeatReservationErrorMessage(this ISeatStatusProvider seatStatusProvider)
		{
			// Blocks on the async version, so it must not run on the UI thread.
			return seatStatusProvider.GetSeatReservationErrorMessageAsync().GetResultOnNonUiThread();
		}
	}
}
