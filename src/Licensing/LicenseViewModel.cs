/*
 * Holds the state behind a licensing sign-in window: user name, password, remember flags, seat
 * reservation choice, proxy settings and requested features. Most of these properties read and
 * write straight through to the LoginSettings value passed to the constructor. The constructor
 * stores the authentication, storage, seat and error services and binds each command to a handler
 * method. It then seeds the proxy values, the keep-seat flag and the password error from stored
 * configuration and credentials. Setters raise PropertyChanged through OnPropertyChanged so a
 * bound view refreshes, and several of them compare old and new values first and stay silent when
 * nothing changed.
 */
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Common.Proxy;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Licensing
{
    public sealed partial class LicenseViewModel : INotifyPropertyChanged, IDataErrorInfo, IDisposable
    {
        private IIdeaProxyConfigurationStorage proxyConfigurationStorage;
        /// <summary>
        /// Fixed at construction from the run mode; it decides whether MoreVisibleModeSignInOut
        /// accepts writes.
        /// </summary>
        private readonly EmbeddedOperationMode operationMode;
        private readonly IAuthenticationService authenticationService;
        private readonly IAuthenticationStorage authenticationStorage;
        private readonly IRequestedFeaturesConfigurator requestedFeaturesConfigurator;
        private readonly IAuthenticationInformationProvider authenticationInformationProvider;
        private readonly ISeatReservationService seatReservationService;
        private readonly ISeatStatusProvider seatStatusProvider;
        private readonly IErrorHandler errorHandler;
        private IConfigurationStorage configurationStorage;
        /// <summary>
        /// Backing store for nearly all user-entered values. The properties below keep no separate
        /// copies, so a value written through a property is what its getter and any later read of
        /// loginSettings return.
        /// </summary>
        private LoginSettings loginSettings;

        /// <summary>
        /// Exposed through IsSignedIn and IsSignedOut; both start at the Visibility default,
        /// Visible, until a setter changes them.
        /// </summary>
        private Visibility signedInVisibility;
        private Visibility signedOutVisibility;
        private string authPasswordControlError;
        private string featureControlError;
        private string serverCredentialsError;
        private bool submitIsEnabled;
        private bool reserveReleaseIsEnabled;
        private IDisposable pendingSubscription;
        private bool isDisposed;

        /// <summary>
        /// Flags behind the two MoreVisibleMode properties; both start false.
        /// </summary>
        private bool moreVisibleModeSignInOutValue;
        private bool moreVisibleModeReserveReleaseValue;

        private DelegateCommand<object> hyperLinkCommand;
        private DelegateCommand<object> authPasswordChangedCommand;
        private DelegateCommand<object> proxyPasswordChangedCommand;
        private DelegateCommand<object> reserveSeatCommand;
        private DelegateCommand<object> releaseSeatCommand;
        private DelegateCommand<object> refreshCommand;
        private DelegateCommand<object> closeCommand;
        private DelegateCommand<object> reserveReleaseCommand;
        private DelegateCommand<object> signInCommand;

        private static readonly string[] requiredProperties = new string[] { nameof(UserName), "", "", "" };

        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Named after the full type name, so the debug lines written by the setters below can be
        /// traced to this view model.
        /// </summary>
        private IIdeaLogger logger = LoggerFactory.CreateIdeaLogger(typeof(LicenseViewModel).FullName, LoggerCreationOptions.Default);

        public LicenseViewModel(
            IAuthenticationService authService,
            IAuthenticationStorage authStorage,
            IConfigurationStorage cfgStorage,
            IIdeaProxyConfigurationStorage config,
            LicenseRunMode runMode,
            IRequestedFeaturesConfigurator requestedFeaturesConfigurator,
            IAuthenticationInformationProvider authInfoProvider,
            ISeatStatusProvider teamSeatsStatusProvider,
            ISeatReservationService seatService,
            LoginSettings settings,
            IErrorHandler errorHandler
            )
        {
            proxyConfigurationStorage = config;
            // LicenseRunMode.FULL maps to Training and every other run mode maps to Release, which
            // is the only mode in which MoreVisibleModeSignInOut can be changed.
            operationMode = runMode == LicenseRunMode.FULL ? EmbeddedOperationMode.Training : EmbeddedOperationMode.Release;
            authenticationService = authService;
            authenticationStorage = authStorage;
            configurationStorage = cfgStorage;
            this.requestedFeaturesConfigurator = requestedFeaturesConfigurator;
            authenticationInformationProvider = authInfoProvider;
            seatStatusProvider = teamSeatsStatusProvider;
            seatReservationService = seatService;
            loginSettings = settings;
            this.errorHandler = errorHandler;

            // Each command takes an object parameter and runs the named handler when executed.
            // HyperLinkCommand, AuthPasswordChangedCommand and ProxyPasswordChangedCommand are
            // assigned through their public setters, while the rest are stored in their fields
            // directly.
            HyperLinkCommand = new DelegateCommand<object>(SignInWithPassword);
            AuthPasswordChangedCommand = new DelegateCommand<object>(SignInSsoGoogleAsync);
            ProxyPasswordChangedCommand = new DelegateCommand<object>(SignInSsoMicrosoftAsync);
            reserveSeatCommand = new DelegateCommand<object>(ReserveSeatAsync);
            releaseSeatCommand = new DelegateCommand<object>(SignOutAsync);
            refreshCommand = new DelegateCommand<object>(LogSsoError);
            reserveReleaseCommand = new DelegateCommand<object>(ReleaseSeatAsync);
            signInCommand = new DelegateCommand<object>(SignInAsync);

            // The proxy storage is converted to option form once. A null result leaves the proxy
            // properties at whatever loginSettings already holds.
            var iphost_config = IdeaProxyHelpers.ConvertIIdeaProxyConfigurationStorageToIdeaProxyConfigurationOptions(config);
            // The 'as' cast yields null when the stored options are not the V2 shape, and then the
            // keep-seat flag keeps the value it arrived with in the supplied settings.
            var cfg = cfgStorage.ConfigurationOptionsV2 as IConfigurationOptionsV2;
            if (cfg != null)
            {
                // Written to loginSettings directly rather than through KeepSeatReserved, so no
                // notification is raised and the background configuration load that the setter
                // starts does not run during construction.
                loginSettings.KeepSeatReserved = cfg.KeepSeatReserved;
            }
            if (iphost_config != null)
            {
                this.UseProxy = iphost_config.UseProxy;
                this.UseProxy = iphost_config.UseProxy;
                // The numeric port is turned into text for the ProxyPort property, so a port of
                // 8080 becomes "8080".
                this.ProxyPort = iphost_config.ProxyPort.ToString();
                this.ProxyUrl = iphost_config.ProxyUrl;
                this.ProxyUsername = iphost_config.ProxyUsername;
            }

            // Stored credentials decide the starting password error. A non-empty stored password
            // clears it, a null or empty one sets the PasswordRequired resource text, and no
            // stored credentials at all leave the error null.
            WindowsCredentialManagerUserCredentials credentials = authenticationStorage.GetAuthenticationInformation();
            if (credentials != null)
            {
                // Assigned to the field rather than the property, so the setter's debug line and
                // change notification are skipped.
                authPasswordControlError = credentials.Password != null && credentials.Password != string.Empty
                    ? string.Empty
                    : Properties.Resources.PasswordRequired;
            }
        }

        #region Properties
        public bool MoreVisibleModeReserveRelease
        {
            get { return moreVisibleModeReserveReleaseValue; }
            set
            {
                // Notifies on every write, even when the value is unchanged.
                moreVisibleModeReserveReleaseValue = value;
                OnPropertyChanged(nameof(MoreVisibleModeReserveRelease));
            }
        }
        public bool MoreVisibleModeSignInOut
        {
            get { return moreVisibleModeSignInOutValue; }
            set
            {
                // Writes made in Training mode are dropped without notice, so for a FULL run mode
                // this flag stays false.
                if (operationMode == EmbeddedOperationMode.Release)
                {
                    moreVisibleModeSignInOutValue = value;
                    OnPropertyChanged(nameof(MoreVisibleModeSignInOut));
                }
            }
        }

        /// <summary>
        /// Gets or sets if Submit button is clickable
        /// </summary>
        public bool SubmitIsEnabled
        {
            get { return submitIsEnabled; }
            set
            {
                // The value is logged before it is stored, and the notification is raised
                // unconditionally, so setting the same value again still refreshes the bound
                // button.
                logger.Debug("SubmitIsEnabled set to {0}", value);
                submitIsEnabled = value;

                OnPropertyChanged(nameof(SubmitIsEnabled));
            }
        }
        /// <summary>
        /// Indicates when user is allowed to press Reserve/Release
        /// </summary>
        public bool ReserveReleaseIsEnabled
        {
            get { return reserveReleaseIsEnabled; }
            set
            {
                logger.Debug("ReserveReleaseIsEnabled set to {0}", value);
                reserveReleaseIsEnabled = value;
                OnPropertyChanged(nameof(ReserveReleaseIsEnabled));
            }
        }
        /// <summary>
        /// Gets or sets ServerCredentials pane error
        /// </summary>
        public string ServerCredentialsError
        {
            get { return serverCredentialsError; }
            set
            {
                logger.Debug("ServerCredentialsError set to {0}", value);
                // string.Equals treats two nulls as equal, so clearing the error to null
                // repeatedly raises at most one notification.
                if (!string.Equals(serverCredentialsError, value))
                {
                    serverCredentialsError = value;
                    OnPropertyChanged(nameof(ServerCredentialsError));
                }
            }
        }

        public string AuthPasswordControlError
        {
            get { return authPasswordControlError; }
            set
            {
                logger.Debug("AuthPasswordControlError set to {0}", value);
                if (!string.Equals(authPasswordControlError, value))
                {
                    authPasswordControlError = value;
                    OnPropertyChanged(nameof(AuthPasswordControlError));
                }
            }
        }

        /// <summary>
        /// Gets or sets active features pane error
        /// </summary>
        public string FeatureControlError
        {
            get { return featureControlError; }
            set
            {
                // Follows the same compare-then-notify rule as the other error setters but writes
                // no debug line.
                if (!string.Equals(featureControlError, value))
                {
                    featureControlError = value;
                    OnPropertyChanged(nameof(FeatureControlError));
                }
            }
        }

        /// <summary>
        /// Gets or sets visibility of "sign in" pane
        /// </summary>
        public Visibility IsSignedOut
        {
            get { return signedOutVisibility; }
            set
            {
                // Change is notified only on a real visibility change. IsFeaturesVisible depends
                // on this value, so it is notified here too.
                if (signedOutVisibility != value)
                {
                    signedOutVisibility = value;
                    OnPropertyChanged(nameof(IsSignedOut));
                    OnPropertyChanged(nameof(IsFeaturesVisible));
                }
            }
        }

        /// <summary>
        /// Gets visibility of feature grid
        /// </summary>
        public bool IsFeaturesVisible => IsSignedOut == Visibility.Visible && (Features?.Count() ?? 0) > 0;

        /// <summary>
        /// Gets or sets visibility of login info pane
        /// </summary>
        public Visibility IsSignedIn
        {
            get { return signedInVisibility; }
            set
            {
                // Only IsSignedIn itself is notified here, because IsFeaturesVisible depends on
                // IsSignedOut alone.
                if (signedInVisibility != value)
                {
                    signedInVisibility = value;
                    OnPropertyChanged(nameof(IsSignedIn));
                }
            }
        }

        /// <summary>
        /// GUI user name field
        /// </summary>
        public string UserName
        {
            get { return loginSettings.UserName; }
            set
            {
                logger.Debug("UserName set to {0}", value);
                // The incoming value is compared untrimmed while the stored one is trimmed. For
                // example, setting " user1 " stores "user1", and setting " user1 " again compares
                // unequal, so "user1" is stored and notified once more.
                if (!string.Equals(loginSettings.UserName, value))
                {
                    loginSettings.UserName = value.Trim();
                    OnPropertyChanged(nameof(UserName));
                }
            }
        }

        public string AuthPasswordControl
        {
            get
            { return loginSettings.PasswordControl; }
            set
            {
                // The password text is kept exactly as given, with no trimming and no debug line,
                // unlike UserName.
                if (!string.Equals(loginSettings.PasswordControl, value))
                {
                    loginSettings.PasswordControl = value;
                    OnPropertyChanged(nameof(AuthPasswordControl));
                }
            }
        }

        /// <summary>
        /// Indicates the remember user name check-box value
        /// </summary>
        public bool RememberUsername
        {
            get
            { return loginSettings.RememberUsername; }

            set
            {
                logger.Debug("RememberUsername set to {0}", value);
                // Notifies only on an actual change of the flag.
                if (loginSettings.RememberUsername != value)
                {
                    loginSettings.RememberUsername = value;
                    OnPropertyChanged(nameof(RememberUsername));
                }
            }
        }

        /// <summary>
        /// Indicates the remember password check-box value
        /// </summary>
        public bool RememberPassword
        {
            get
            { return loginSettings.RememberPassword; }

            set
            {
                logger.Debug("RememberPassword set to {0}", value);
                if (loginSettings.RememberPassword != value)
                {
                    loginSettings.RememberPassword = value;
                    OnPropertyChanged(nameof(RememberPassword));
                }
            }
        }

        /// <summary>
        /// If checked seat will be reserved
        /// </summary>
        public bool KeepSeatReserved
        {
            get { return loginSettings.KeepSeatReserved; }
            set
            {
                logger.Debug("KeepSeatReserved set to {0}", value);
                // A real change notifies first and then starts LoadConfigurationOptionsAsync on
                // the thread pool. The returned task is held only in a local, so the setter
                // returns without waiting, and any result or exception stays inside that task.
                if (loginSettings.KeepSeatReserved != value)
                {
                    loginSettings.KeepSeatReserved = value;
                    OnPropertyChanged(nameof(KeepSeatReserved));
                    var task = Task.Run<IConfigurationOptionsV2>(LoadConfigurationOptionsAsync);
                }
            }
        }

        /// <summary>
        /// Indicates if the user wants to use proxy
        /// </summary>
        public bool UseProxy
        {
            get { return loginSettings.UseProxy; }
            set
            {
                // Only loginSettings is updated here, and no PropertyChanged is raised for
                // UseProxy.
                loginSettings.UseProxy = value;
            }
        }
        /// <summary>
        /// Indicates the proxy URL address
        /// </summary>
        public string ProxyUrl
        {
            get { return loginSettings.ProxyUrl; }
            set
            {
                // The proxy text setters store and notify on every write, with no equality check,
                // so setting the same URL twice raises two notifications.
                loginSettings.ProxyUrl = value;
                OnPropertyChanged(nameof(ProxyUrl));
            }
        }
        /// <summary>
        /// Indicates the proxy port
        /// </summary>
        public string ProxyPort
        {
            get { return loginSettings.ProxyPort; }
            set
            {
                loginSettings.ProxyPort = value;
                OnPropertyChanged(nameof(ProxyPort));
            }
        }
        /// <summary>
        /// Indicates the proxy username
        /// </summary>
        public string ProxyUsername
        {
            get { return loginSettings.ProxyUsername; }
            set
            {
                loginSettings.ProxyUsername = value;
                OnPropertyChanged(nameof(ProxyUsername));
            }
        }
        /// <summary>
        /// Indicates the proxy password
        /// </summary>
        public string ProxyPassword
        {
            get
            {
                return loginSettings.ProxyPassword;
            }
            set
            {
                loginSettings.ProxyPassword = value;
                OnPropertyChanged(nameof(ProxyPassword));
            }
        }
        /// <summary>
        /// Features selected (incl. seats) status
        /// </summary>
        public ObservableCollection<IRequestedFeature> Features
        {
            // The getter hands out the collection held by loginSettings. Items added to or removed
            // from it are not observed by this class, so only replacing the collection through the
            // setter notifies IsFeaturesVisible.
            get { return loginSettings.Features; }
            set
            {
                loginSettings.Features = value;
                OnPropertyChanged(nameof(Features));
                // IsFeaturesVisible counts Features, treating a null collection as zero. It is
                // true only while the signed-out pane is Visible and at least one feature is
                // present, so replacing the collection must re-notify it as well.
                OnPropertyChanged(nameof(IsFeaturesVisible));
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets or sets command from HyperLink
        /// </summary>
        public DelegateCommand<object> HyperLinkCommand
        {
            get { return hyperLinkCommand; }
            // Plain get and set with no notification. The constructor assigns the
            // SignInWithPassword-bound command through this setter, so a view bound earlier would
            // not see a later replacement.
            set { hyperLinkCommand = value; }
        }

        /// <summary>
        /// Gets or sets command to automatically change password for licencing GUI
        /// </summary>
        public DelegateCommand<object> AuthPasswordChangedCommand
        {
            get { return authPasswordChangedCommand; }
            // Same plain accessor pattern; the constructor binds this command to
            // SignInSsoGoogleAsync.
            set { authPasswordChangedCommand = value; }
        }

        /// <summary>
        /// Gets or sets command to automatically change proxy password for licencing GUI
        /// </summary>
        public DelegateCommand<object> ProxyPasswordChangedCommand
        {
            get { return proxyPasswordChangedCommand; }
            // Same plain accessor pattern; the constructor binds this command to
            // SignInSsoMicrosoftAsync.
            set { proxyPasswordChangedCommand = value; }
        }
        #endregion
    }
}
