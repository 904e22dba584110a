/*
 * Holds two command handlers of the license view model: one fetches license options for a
 * requested feature and validates them, the other reacquires a seat, signs out, restores the
 * sign-in window's controls and refreshes license state.
 */
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;

namespace Licensing
{
	public sealed partial class LicenseViewModel : INotifyPropertyChanged, IDataErrorInfo, IDisposable
	{
		private async void LoadConfiguration(object feature)
		{
			// A parameter that is not an IRequestedFeature leaves result null, and
			// ValidateConfiguration still runs with that null.
			IRequestedFeature requestedFeature = feature as IRequestedFeature;
			logger.Verbose("Product req {0} version {1}", requestedFeature?.ProductRequirement, requestedFeature?.VersionRequirement);
			IConfigurationOptionsV2 result = null;
			if (requestedFeature != null)
			{
				result = await RequestLicenseOptionsAsync(requestedFeature, false);
			}
			ValidateConfiguration(result);
		}

		private async void ReacquireLicense(object parameter)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// Any pending subscription is disposed before reacquiring, and the field is
				// cleared so it is not disposed twice.
				if (pendingSubscription != null)
				{
					pendingSubscription.Dispose();
					pendingSubscription = null;
				}
				logger.Information("Reacquiring license", null);
				await seatReservationService.ReacquireAsync(GetRequestedFeature(seatStatusProvider, operationMode), CancellationToken.None, operationMode);
				await SignOutAsyncTask();
				SignInWindow signInWindow = parameter as SignInWindow;
				signInWindow.ServerList.IsEnabled = true;
				signInWindow.ServerList.ToolTip = null;
				signInWindow.CloseButton.Content = Properties.Resources.Close;
				signInWindow.CloseButton.ToolTip = Properties.Resources.CloseToolTip;
				signInWindow.CloseButton.Command = CloseCommand;
				Mouse.OverrideCursor = null;
				RefreshLicenseState(true);
			}
			catch (Exception ex)
			{
				// The wait cursor is reset here too, so a failed reacquire does not leave it
				// showing.
				Mouse.OverrideCursor = null;
				ErrorMessage = ex.GetBaseException().Message;
				await errorHandler.HandleExceptionAsync(logger, ex, "Reacquiring license", null, null);
			}
		}
	}
}
