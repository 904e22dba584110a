/*
 * Puts the sign-in dialog back into its editable state, fills in the stored user name, and
 * configures the given window's controls. It then reads the seat status and the requested
 * features, and chooses how to request license options. The features are sorted by name into an
 * observable collection. With several features, the configuration is validated and each feature's
 * changes are watched. With one or none, license options are requested straight away.
 */
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Licensing
{
	public sealed partial class LicenseViewModel
	{
		/// <summary>
		/// Being async void, this cannot be awaited by callers, so they cannot tell when it has
		/// finished. Only the part from the try block onward goes through the error handler below.
		/// </summary>
		private async void CheckSeat(SignInWindow view, bool forceRefresh)
		{
			// These steps reset the view-model to a ready, non-busy sign-in state before any
			// awaited work begins.
			Message = string.Empty;
			logger.LogTrace(Resources2.GetString(9843));
			loginSettings.SignInRequested = true;
			ProgressVisibility = Visibility.Hidden;
			SignInVisibility = Visibility.Visible;
			IsSignInEnabled = true;
			IsEditable = true;
			IsBusy = false;

			var userInformation = authenticationInformationProvider.GetAuthenticatedUser();
			if (userInformation != null)
			{
				loginSettings.UserEmail = userInformation.Email;
				IsSignedIn = true;
			}

			var credentials = authenticationStorage.LoadCredentials();
			if (credentials != null)
			{
				UserName = ((credentials.Password != null && credentials.UserName != null) || credentials.UserName != string.Empty) ? credentials.UserName : string.Empty;
				RememberPassword = credentials.Password != null && Password != null && Password != string.Empty;
			}

			// A null view skips all window setup; only view-model properties are set.
			if (view != null)
			{
				if (RememberPassword)
				{
					view.PasswordBox.Password = Password;
				}
				if (UseProxy)
				{
					if (ProxyPassword != string.Empty)
					{
						view.SecondPasswordBox.Password = ProxyPassword;
					}
				}
				view.TitleText.Text = Resources.SignInTitle;
				view.OkButton.Content = Resources.SignIn;
				view.OkButton.ToolTip = Resources.SignInToolTip;
				view.OkButton.Command = SignInCommand;
				view.ServerList.Items.Clear();
				view.ServerLabel.Opacity = 1d;
				view.UserNameBox.IsEnabled = false;
				// In embedded mode the right column is collapsed to zero width and the window is
				// narrowed to 350.
				if (operationMode == EmbeddedOperationMode.Embedded)
				{
					view.RightColumn.Width = new GridLength(0d);
					view.Width = 350d;
				}
			}

			logger.LogDebug(Resources2.GetString(4149), UserName, RememberPassword, loginSettings.UserEmail);

			try
			{
				var seatStatus = seatStatusProvider.GetSeatStatus(operationMode);
				logger.LogInformation(Resources2.GetString(9973));
				var requestedFeatures = await requestedFeaturesConfigurator.GetRequestedFeaturesAsync(forceRefresh, CancellationToken.None);
				// The controls are switched only when a seat status exists and a view was passed.
				if (seatStatus != null)
				{
					if (view != null)
					{
						view.ServerList.IsEnabled = false;
						view.ServerList.ToolTip = Resources.ServerListToolTip;
						view.CloseButton.Content = Resources.Close;
						view.CloseButton.ToolTip = Resources.CloseToolTip;
						view.CloseButton.Command = CloseCommand;
						IsSignInEnabled = false;
					}
				}

				// The dictionary keys are dropped, so features named "B" and "A" become the list
				// [A, B].
				var features = requestedFeatures.Select(pair => pair.Value).OrderBy(feature => feature.Name).ToList();
				features.ForEach(LogFeatureRequest);
				logger.LogDebug(Resources2.GetString(10016), features);
				RequestedFeatures = new ObservableCollection<IRequestedFeature>(features);

				// With two or more features, none is pre-selected; later property changes are
				// handled through HandlePropertyChangedAsync.
				if (RequestedFeatures.Count > 1)
				{
					ValidateConfiguration(null);
					foreach (var feature in RequestedFeatures)
					{
						feature.PropertyChanged += HandlePropertyChangedAsync;
					}
				}
				else if (RequestedFeatures.Count == 0)
				{
					logger.LogWarning(Resources2.GetString(10097));
					Message = Resources.NoFeatureRequested;
					await RequestLicenseOptionsAsync(null, true);
				}
				else
				{
					// A single feature is selected automatically and its options are requested
					// with false.
					RequestedFeatures.FirstOrDefault().IsSelected = true;
					await RequestLicenseOptionsAsync(RequestedFeatures.FirstOrDefault(), false);
				}

				// This is reached after each of the three branches, but not when an exception is
				// thrown.
				await SignOutAsyncTask();
			}
			catch (Exception ex)
			{
				// GetBaseException yields the innermost exception, so a wrapped failure shows its
				// root message.
				Message = ex.GetBaseException().Message;
				await errorHandler.HandleErrorAsync(logger, ex, Resources2.GetString(10152), null);
				await RequestLicenseOptionsAsync(null, true);
			}
		}
	}
}
