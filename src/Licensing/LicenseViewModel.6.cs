/*
 * Reserves a licence seat for the requested features and then locks the sign-in window into a
 * close-only state. The view is disabled and a wait cursor is shown while this runs. When seat
 * licensing is off or no features are configured, it only restores the view. Any failure is shown
 * as the error message and passed to the shared error handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PrideZa.License;
using PrideZa.License.Seat;
using PrideZa.Translation;

namespace Licensing
{
	public sealed partial class LicenseViewModel : INotifyPropertyChanged, IDataErrorInfo, IDisposable
	{
		private async void AcquireSeat(object parameter)
		{
			try
			{
				IsEnabled = false;
				ErrorMessage = string.Empty;
				Mouse.OverrideCursor = Cursors.Wait;
				logger.LogDebug("Acquiring seat");

				if (loginSettings.UseSeatLicense && loginSettings.RequestedFeatures != null)
				{
					FeatureId[] requestedFeatures = loginSettings.RequestedFeatures
						.Where((IRequestedFeature f) => f.RequestMode != RequestMode.Unavailable)
						.Select((IRequestedFeature f) => f.FeatureId).ToArray();
					// If every requested feature is marked Unavailable, nothing is reserved; the
					// exception goes to the catch block and its message is shown.
					if (requestedFeatures.Length == 0)
					{
						throw new LicenseException(Translator.Translate("10503.LicenseIsNotAvailableAll"));
					}

					logger.LogDebug("Trying to reserve features {0}", requestedFeatures);
					// The reservation is kept in pendingSubscription before the current session is
					// signed out.
					pendingSubscription = await seatReservationService.ReserveAsync(requestedFeatures, CancellationToken.None, operationMode);

					await SignOutAsyncTask();

					// IsEnabled is also restored after this block when the seat path is skipped.
					IsEnabled = true;

					// If the parameter is not a SignInWindow, this gives null, and the exception
					// on the next line is reported by the catch block.
					SignInWindow signInWindow = parameter as SignInWindow;
					signInWindow.ServerList.IsEnabled = false;
					signInWindow.ServerList.ToolTip = Properties.Resources.ServerListLockedToolTip;
					signInWindow.CloseButton.Content = Properties.Resources.CloseButtonContent;
					signInWindow.CloseButton.ToolTip = Properties.Resources.CloseButtonToolTip;
					signInWindow.CloseButton.Command = CloseCommand;

					CanSignIn = false;
				}

				IsEnabled = true;
				Mouse.OverrideCursor = null;
			}
			catch (Exception ex)
			{
				// The cursor is reset before awaiting the handler, so the wait cursor does not
				// stay up during error reporting.
				Mouse.OverrideCursor = null;
				ErrorMessage = ex.GetBaseException().Message;
				await errorHandler.HandleExceptionAsync(logger, ex, "Failed to acquire seat", null);
				IsEnabled = true;
			}
		}
	}
}
