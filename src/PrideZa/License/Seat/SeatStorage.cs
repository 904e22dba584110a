using PrideZa.Diagnostics;

using PrideZa.Common.Tools;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Service for loading and storing the seat token in local storage.
	/// </summary>
	internal class SeatStorage : ISeatStorage
	{
		#region Constants

		internal static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.seat.storage", LoggerCreationOptions.WithPerformanceLogging);

		/// <summary>
		/// Target name for storing reservation into Windows Credential Manager.
		/// </summary>
		private static readonly string SeatReservationTokenTargetV1 = "PrideZa/v1/Token";

		/// <summary>
		/// V1 tokens are only loaded and cleared; new tokens are saved to V2 only.
		/// </summary>
		private static readonly string SeatReservationTokenTargetV2 = "PrideZa/v2/Token";

		/// <summary>
		/// Description for the storage in Windows Credential Manager.
		/// </summary>
		private static readonly string SecureStorateDescription = "PrideZa Storage";

		/// <summary>
		/// User name for the storage in Windows Credential Manager.
		/// </summary>
		private static readonly string SecureStorateUserName = "PrideZa";
		#endregion

		private IWindowsCredentialManager windowsCredentialManager;

		/// <summary>
		/// Load seat token from the storage.
		/// </summary>
		/// <returns>Seat token or <c>null</c> if the token does not exist.</returns>
		public SeatToken LoadSeatTokenV1()
		{
			var tokenCred = this.windowsCredentialManager.LoadHalvedToken(SeatReservationTokenTargetV1);
			if (!string.IsNullOrEmpty(tokenCred))
			{
				var seatToken = new SeatToken(tokenCred);

				ideaLogger.LogDebug("Loaded the seat token '{SeatToken}' from the V1 storage.", seatToken.AnonymizedValue);

				return seatToken;
			}

			ideaLogger.LogDebug("The seat token does not exist in the V1 storage.");

			return null;
		}

		/// <summary>
		/// Load seat token from the storage.
		/// </summary>
		/// <returns>Seat token or <c>null</c> if the token does not exist.</returns>
		public SeatToken LoadSeatTokenV2()
		{
			var tokenCred = this.windowsCredentialManager.LoadHalvedToken(SeatReservationTokenTargetV2);
			if (!string.IsNullOrEmpty(tokenCred))
			{
				var seatToken = new SeatToken(tokenCred);

				ideaLogger.LogDebug("Loaded the seat token '{SeatToken}' from the V2 storage.", seatToken.AnonymizedValue);

				return seatToken;
			}

			ideaLogger.LogDebug("The seat token does not exist in the V2 storage.");

			return null;
		}

		/// <summary>
		/// Clear seat token in the storage.
		/// </summary>
		public void ClearSeatTokenV1()
		{
			ideaLogger.LogDebug("Removing the seat token from the V1 storage.");

			// Saving null under a target is how the stored token is removed.
			this.windowsCredentialManager.SaveHalvedToken(SeatReservationTokenTargetV1, SecureStorateDescription, SecureStorateUserName, null);
		}

		/// <summary>
		/// Set seat token in the storage.
		/// </summary>
		/// <param name="seatToken">Seat token wrapper.</param>
		public void SaveSeatTokenV2(SeatToken seatToken)
		{
			// A null token clears the V2 entry instead of saving, so saving null works like a
			// delete.
			if (seatToken != null)
			{
				ideaLogger.LogDebug("Saving the seat token value '{SeatToken}' to the V2 storage.", seatToken.AnonymizedValue);

				windowsCredentialManager.SaveHalvedToken(SeatReservationTokenTargetV2, SecureStorateDescription, SecureStorateUserName, seatToken.PlainTextValue);
			}
			else
			{
				ideaLogger.LogDebug("Removing the seat token from the V2 storage.");

				windowsCredentialManager.SaveHalvedToken(SeatReservationTokenTargetV2, SecureStorateDescription, SecureStorateUserName, null);
			}
		}

		public SeatStorage(IWindowsCredentialManager windowsCredentialManager)
		{
			this.windowsCredentialManager = windowsCredentialManager;
		}
	}
}
