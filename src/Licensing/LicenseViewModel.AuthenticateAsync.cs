/*
 * Runs a login attempt from a login window and supports license seat handling. AuthenticateAsync
 * disables login, saves proxy settings taken from the window, and passes the credentials to the
 * supplied authenticate delegate. On success it stores the returned user, restores the window, and
 * starts a license refresh. On failure it logs the error, shows its message and hands it to the
 * error handler. In both outcomes login is re-enabled. The other two methods log seat statuses for
 * matching requested features and load configuration options while updating seats.
 */
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;

namespace Licensing
{
    public sealed partial class LicenseViewModel : INotifyPropertyChanged, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// The delegate does the actual sign-in and returns the authenticated user string; this
        /// method only manages state, cursors and the window around it.
        /// </summary>
        private async Task AuthenticateAsync(
            object parameter,
            Func<string, string, bool, bool, EmbeddedOperationMode, CancellationToken, Task<string>> authenticate)
        {
            this.logger.LogInformation(string.Format(ResourceStringLookup.GetString(10908), ResourceStringLookup.GetString(10707)));
            this.IsLoginEnabled = false;
            Mouse.OverrideCursor = Cursors.Wait;
            LoginWindow view = parameter as LoginWindow;
            this.ErrorMessage = string.Empty;

            try
            {
                view.LoginPanel.Cursor = Cursors.Wait;
                this.logger.LogDebug(ResourceStringLookup.GetString(10923));
                // Proxy options are written before authenticating so the sign-in request can use
                // the values entered in the window.
                this.proxyConfigurationStorage.Update(options => this.ApplyProxyOptions(view, options));
                this.logger.LogDebug(ResourceStringLookup.GetString(10982));
                this.logger.LogDebug(ResourceStringLookup.GetString(11029), this.UserName);

                string result = await authenticate(
                    this.UserName,
                    view.PasswordBox.Password,
                    this.RememberMe,
                    this.RememberMe && this.SaveTokenOnDisk,
                    this.operationMode,
                    CancellationToken.None);

                this.AuthenticatedUser = result;
                Mouse.OverrideCursor = null;
                this.logger.LogDebug(ResourceStringLookup.GetString(11120));
                this.IsLoginEnabled = true;
                view.LoginButton.Background = Brushes.Transparent;
                view.LicensePanel.Cursor = Cursors.Arrow;
                view.LicensePanel.Background = Brushes.White;
                view.LicensePanel.DataContext = this.LicenseInfo;
                this.RefreshLicenseAsync(true, null);
                view.FeatureList.Items.Refresh();
                view.LoginPanel.Cursor = Cursors.Arrow;
                view.LoginPanel.Opacity = 1d;
                view.BusyIndicator.IsBusy = false;

                // In embedded mode the window closes as soon as login succeeds; otherwise it stays
                // open showing the license panel.
                if (this.operationMode == EmbeddedOperationMode.Embedded)
                {
                    view.Close();
                }
            }
            catch (Exception ex)
            {
                this.logger.LogError(ResourceStringLookup.GetString(11157), ex);
                Mouse.OverrideCursor = null;
                // GetBaseException returns the innermost exception, so the user sees the root
                // cause's message rather than a wrapper's.
                this.ErrorMessage = ex.GetBaseException().Message;
                view.LoginPanel.Cursor = Cursors.Arrow;
                await this.errorHandler.HandleErrorAsync(this.logger, ex, ResourceStringLookup.GetString(11157), null);
                this.IsLoginEnabled = true;
                this.logger.LogDebug(ResourceStringLookup.GetString(11186));
            }
        }

        private async Task RefreshSeatsAsync()
        {
            List<IFeatureSeatStatus> statuses = await this.requestedFeaturesConfigurator.GetSeatStatusesAsync();
            this.logger.LogDebug(ResourceStringLookup.GetString(11253));

            foreach (IFeatureSeatStatus status in statuses)
            {
                // A null RequestedFeatures list skips logging. ToList is needed because ForEach is
                // defined on List.
                this.RequestedFeatures?
                    .Where(feature => this.MatchesSeatName(feature, status))
                    .ToList()
                    .ForEach(feature => this.LogSeatStatus(feature, status));
            }

            this.logger.LogDebug(ResourceStringLookup.GetString(11308));
        }

        private async Task<IConfigurationOptionsV2> LoadOptionsAsync(bool forceRefresh, IRequestedFeature feature)
        {
            IConfigurationOptionsV2 options = null;

            // The options are captured from the callback, so null is returned if LoadAsync never
            // invokes it.
            await this.configurationStorage.LoadAsync(async loaded =>
            {
                options = loaded;
                await this.UpdateSeatsAsync(loaded, feature, forceRefresh);
            });

            return options;
        }
    }
}
