/*
 * Hosts the application's main window. The constructor builds a dependency-injection container to
 * get a proxy for the view model, reads the license configuration, primes the view model's license
 * state and creates the license providers. Once the native window exists, a hook on its message
 * loop reloads the view model's license model whenever a registered license-changed broadcast
 * arrives, and it also supplies size limits. RefreshLicenceStatusAsync fills the status field from
 * authentication, seat and protection values. Window_Loaded turns any non-empty status into a
 * message box and closes the window. Closing saves the window settings.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics;
using PrideZa.ViewModels;

using PrideZa.Controls.Translation;
using GALVENO.UI.Common.Controls;

using PrideZa.Controls;
using PrideZa.Common.Proxy;
using PrideZa.AppErrorHandler;
using PrideZa.License.Tools;
using PrideZa.License.Auth;
using PrideZa.License.Seat;

using Holders;

namespace PrideZa
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Width-to-height ratio that OnClosing uses to derive the minimum saved height. It starts
		/// at 4:3 and is replaced in MainWindow_SourceInitialized. Example: at the start value the
		/// height floor is 600 / 1.3333 = 450.
		/// </summary>
		private double sizeRatio = 1.3333333333333333;
		/// <summary>
		/// Template part wired in OnApplyTemplate to close the window.
		/// </summary>
		private Button closeButton;
		/// <summary>
		/// Template part whose left-button press starts a window drag.
		/// </summary>
		private FrameworkElement titleElement;

		/// <summary>
		/// Also set as the DataContext, so the XAML bindings and the ManualButton command resolve
		/// against it.
		/// </summary>
		private ViewModel viewModel;
		/// <summary>
		/// Window_Loaded treats any non-empty value as a condition that ends the session: it shows
		/// a message and closes the window. Null or empty means no problem.
		/// </summary>
		private string status = string.Empty;

		/// <summary>
		/// Set by ReadConfig to the path under local application data, whichever file was found.
		/// </summary>
		private string configFilePath;
		/// <summary>
		/// Filled by ReadConfig(string) from the LicenseConfig, together with lKey and
		/// disabledModules; the empty list is replaced there.
		/// </summary>
		private int licType;
		private IList<int> disabledModules = new List<int>();
		private string lKey;

		/// <summary>
		/// Static, so all instances of the window share one logger.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.LogManager.CreateLogger("MainWindow", default(PrideZa.Diagnostics.LoggerCreationOptions));

		/// <summary>
		/// Passed to WidowsHelper.SetWindowMinWidthInDpi as the upper width limit.
		/// </summary>
		private const int MyMaxWidth = 1000;
		/// <summary>
		/// Used both as the DPI-aware minimum width and as the saved-width floor in OnClosing.
		/// </summary>
		private const int MyMinWidth = 600;

        /// <summary>
        /// These three providers are assigned at the end of the constructor through
        /// LicenseObjectFactory.
        /// </summary>
        private readonly ICrossProcessCommunication crossProcessCommunication;
        private readonly IAuthenticationInformationProvider authenticationInformationProvider;
        private readonly ISeatStatusProvider seatStatusProvider;
        /// <summary>
        /// Win32 returns the same number for the same string in every process, which is how WndProc
        /// recognises the broadcast. The value stays zero until OnSourceInitialized runs.
        /// </summary>
        private uint licenseMessageId;

        private IServiceCollection serviceCollection;

        /// <summary>
        /// Win32 call that maps a string to a system-wide message number. It returns zero on
        /// failure, and SetLastError keeps the error code available.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

		public MainWindow()
		{
            ideaLogger.LogDebug("Creating main window.");

            // Both configuration calls register into the same collection before it is built. If
            // neither registers ProxyHttpClientHandler, GetRequiredService throws.
            this.serviceCollection = new ServiceCollection();
			WidowsHelper.Services.ConfigureServices(serviceCollection);
			PrideZa.Controls.DependencyInjectionConfigure.ConfigureServices(serviceCollection);
            ServiceProvider serviceProvider = this.serviceCollection.BuildServiceProvider();
            var proxyHandler = serviceProvider.GetRequiredService<ProxyHttpClientHandler>();

            viewModel = new ViewModel(proxyHandler.Proxy);
            DataContext = viewModel;

            // DataContext is set before InitializeComponent, so bindings created while the XAML
            // loads find the view model at once.
            InitializeComponent();

            // The handler runs inside base.OnSourceInitialized, so it applies the width limits
            // before the message hook is added.
            SourceInitialized += this.MainWindow_SourceInitialized;

            // Loads the license type, key and disabled modules into fields before the view model
            // refreshes, converts and resets its license status.
            ReadConfig();
			viewModel.RefreshLicenceStatusModel();
			viewModel.ConvertCalcRDResults();
			viewModel.ResetCurrentStatus();
            // The providers must exist before OnSourceInitialized reads LicenseChangedBroadcastId.
            // That holds because the native handle is created only after construction.
            crossProcessCommunication = LicenseObjectFactory.CreateInstance<ICrossProcessCommunication>();
            authenticationInformationProvider = LicenseObjectFactory.CreateInstance<IAuthenticationInformationProvider>();
            seatStatusProvider = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            this.licenseMessageId = RegisterWindowMessage(this.crossProcessCommunication.LicenseChangedBroadcastId);
            // The HwndSource exists only once the native handle has been created. If the cast
            // yields null, no hook is added and neither message is handled.
            var hwndSource = PresentationSource.FromVisual(this) as HwndSource;
            hwndSource?.AddHook(WndProc);
        }

        /// <summary>
        /// Runs for every message the window receives and returns zero in every case.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == this.licenseMessageId)
            {
                // The returned task is discarded, so the message loop does not wait for the
                // reload. handled stays false, which lets default processing see the broadcast
                // too.
                _ = this.HandleLicenseChangedBroadcast(hwnd, msg, wParam, lParam);
            }
            else if (msg == (int)WindowMessage.GetMinmaxInfo)
            {
                // Size-limit message: WidowsHelper writes the limits into the structure at lParam.
                // Setting handled to true stops default processing from replacing them.
                WidowsHelper.SetMinmaxInfo(hwnd, lParam, this);
                handled = true;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Clears the license model first, awaits a fresh load, then resets the current status. The
        /// UI therefore shows the emptied state until the reload finishes.
        /// </summary>
        private async Task HandleLicenseChangedBroadcast(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            ideaLogger.LogInformation(string.Format("License has changed, details - msg: {0}, wParam: {1}, lParam: {2}", msg, wParam, lParam));
            viewModel.ClearLicenceStatusModel();
            await this.viewModel.GetLicenceModel(false);
            this.viewModel.ResetCurrentStatus();
        }

        #region override
        /// <summary>
        /// Looks up named template parts and wires each one. FindName returns null for a missing
        /// part, and the code skips it. A part of another type makes its cast throw; the catch logs
        /// this, and later parts stay unwired.
        /// </summary>
        public override void OnApplyTemplate()
		{
            try
            {
                closeButton = (Button)Template.FindName("CloseButton", this);
                if (closeButton != null)
                {
                    closeButton.Click += (sender, e) => Close();
                    if (!closeButton.Focusable)
                    {
                        closeButton.Focusable = false;
                    }
                }

                Button minimizeButton = (Button)Template.FindName("MinimizeButton", this);
                if (minimizeButton != null)
                {
                    minimizeButton.Click += (sender, e) =>
                    {
                        ideaLogger.Log(LogLevel.Information, "Clicked on 'Minimize' menu item.");
                        WindowState = WindowState.Minimized;
                    };
                }
                Button optionsButton = (Button)Template.FindName("OptionsButton", this);
                if (optionsButton != null)
                {
                    optionsButton.Click += Options_Click;
                }
                Button aboutButton = (Button)Template.FindName("AboutButton", this);
                if (aboutButton != null)
                {
                    aboutButton.Click += About_Click;
                }
                titleElement = (FrameworkElement)Template.FindName("TitlePath", this);
                if (titleElement != null)
                {
                    titleElement.MouseLeftButtonDown += TitleElement_MouseLeftButtonDown;
                }
                Button manualButton = (Button)Template.FindName("ManualButton", this);
                if (manualButton != null)
                {
                    // Binds Command by path, so it resolves ShowManualCommand on the inherited
                    // DataContext, the view model.
                    manualButton.SetBinding(Button.CommandProperty, "ShowManualCommand");
                }

                base.OnApplyTemplate();
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Some problem occured", ex);
            }
        }
        #endregion

        /// <summary>
        /// Sets status to one of three results. It is null when user or seat information exists and
        /// CheckLicenseForID passes. It is a localized organisation message when that check fails.
        /// It is the login message after an automatic authentication attempt when neither piece of
        /// information exists.
        /// </summary>
        internal async Task RefreshLicenceStatusAsync(bool reserveLicenseSeatIfNeeded = false)
        {
            var resource = new StringDecoder();

            AuthenticatedUserInformation userInformation = this.authenticationInformationProvider.GetAuthenticatedUserInformation();
            ISeatStatus seatStatus = this.seatStatusProvider.GetSeatStatus(default(EmbeddedOperationMode));

            // Either one is enough. Example: with no user information but a seat status, the seat
            // is reserved if requested and then the protection values are checked.
            if (userInformation != null || seatStatus != null)
            {
                if (reserveLicenseSeatIfNeeded)
                {
                    // Seat reservation happens before the protection values are read, so
                    // CheckLicenseForID sees any values the reservation produces.
                    await LicenseHelper.ReserveLicenseSeatAsync();
                }

                if (!this.CheckLicenseForID())
                {
                    this.status = resource.GetString("Concurrent_User_s__Your_license_is_not_visible_under_any_organisation");
                }
                else
                {
                    this.status = null;
                }
            }
            else
            {
                // Automatic authentication runs first, and the login message is stored once the
                // await completes.
                await LicenseHelper.AuthenticateAutomaticAsync();
                status = resource.GetString("Authorization_not_successful_please_login_via_PrideZa_Client");
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.WindowState == WindowState.Minimized)
            {
                // Runs only when the window is minimized. If the saved width is below 600 or the
                // saved height is below 600 / sizeRatio, both are reset to the defaults declared
                // in the settings. Example: a saved width of 500 resets both.
                if (Properties.Settings.Default.Width < MyMinWidth || Properties.Settings.Default.Height < MyMinWidth / sizeRatio)
                {
                    // DefaultValue is read as a string and parsed with the current culture.
                    double width = double.Parse(Properties.Settings.Default.Properties[nameof(Properties.Settings.Default.Width)].DefaultValue as string);
                    Properties.Settings.Default.Width = width;
                    double height = double.Parse(Properties.Settings.Default.Properties[nameof(Properties.Settings.Default.Height)].DefaultValue as string);
                    Properties.Settings.Default.Height = height;
                }
            }

            // Settings are saved before base.OnClosing raises Closing. A handler that cancels the
            // close does not undo the save.
            this.viewModel.ClearLicenceStatusModel();
            Properties.Settings.Default.Save();
            base.OnClosing(e);
        }

        #region Callback
        /// <summary>
        /// Every path with a non-empty status ends in Close and return, so the window never stays
        /// open with a status set. An empty status only leads to the connection check.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            const string loginUnsuccessfullMessageId = "Authorization_not_successful_please_login_via_PrideZa_Client";
            const string loginUnsuccessfullMessageId_Trial = "Authorization_not_successful_please_login_via_PrideZa_Client_Trial";
            const string missingFirewallRuleMessageId = "Required_firewall_rule_is_missing_Do_you_want_to_try_to_fix_it";
            const string readOnlyDataFolderId = "Data_folder_has_read_only_permission";
            const string duplicateDllMessageId = "Duplicate_PrideZa_Licensing_library_version_3_2";

            StringDecoder resource = new StringDecoder();
            System.Resources.ResourceManager resourceManager = Properties.Resources.ResourceManager;

            if (!string.IsNullOrEmpty(this.status))
            {
                switch (this.status)
                {
                    case duplicateDllMessageId:
                    case loginUnsuccessfullMessageId:
                    case loginUnsuccessfullMessageId_Trial:
                        {
                            // The key is first passed through StringDecoder, and the result is
                            // looked up in the resource manager. The trial variant replaces the
                            // text only for the trial status.
                            string message = resourceManager.GetString(resource.GetString(loginUnsuccessfullMessageId));
                            if (this.status == loginUnsuccessfullMessageId_Trial)
                            {
                                message = resourceManager.GetString(resource.GetString(loginUnsuccessfullMessageId_Trial));
                            }

                            var result = this.ShowRelativeMessageBox(message, MessageBoxButton.YesNo, MessageBoxImage.Error);
                            if (result == MessageBoxResult.Yes)
                            {
                                try
                                {
                                    // The executable is looked up in the parent of the folder that
                                    // holds the current process's main module. Example:
                                    // ...\app\bin\x.exe resolves to ...\app\ plus the named file.
                                    string exePath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Process.GetCurrentProcess()?.MainModule?.FileName)), "PrideZa.exe");
                                    // Starts the executable with the argument "repair", then
                                    // closes this window and stops.
                                    Process.Start(exePath, "repair");
                                    this.Close();
                                    return;
                                }
                                catch (Exception exc)
                                {
                                    // If the start fails, the exception text is shown and control
                                    // falls through to the Close below.
                                    MessageBoxResult res = this.ShowRelativeMessageBox(exc.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }

                            this.Close();
                            return;
                        }

                    case missingFirewallRuleMessageId:
                        // For these two cases the key is replaced by its localized text, which the
                        // shared message box below then shows.
                        status = resourceManager.GetString(resource.GetString(missingFirewallRuleMessageId));
                        break;

                    case readOnlyDataFolderId:
                        status = resourceManager.GetString(resource.GetString(readOnlyDataFolderId));
                        break;
                }

                // Any status that matches no case is shown exactly as stored.
                this.ShowRelativeMessageBox(status, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
                return;
            }

            // With no status, a failed connection check only shows an information message, and the
            // window stays open.
            if (!this.viewModel.ConnectedSuccefully())
            {
                MessageBoxResult msr = this.ShowRelativeMessageBox(Properties.Resources.No_license_no_program, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// A maximized window is set back to Normal, so the window never stays maximized. That
        /// assignment raises a second state change, which this override passes through unchanged.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }

            base.OnStateChanged(e);
        }

        /// <summary>
        /// Shows the about window modally, centred on this window. The second log line is written
        /// only after it closes.
        /// </summary>
        private void About_Click(object sender, EventArgs e)
        {
            ideaLogger.Log(LogLevel.Information, "Clicked on 'About' menu item.");

            try
            {
                var about = new AboutWindow();
                about.Owner = this;
                about.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                about.ShowDialog();

                ideaLogger.Log(LogLevel.Information, "Window 'About' was closed.");
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Some problem occured", ex);
            }
        }

        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            // Applies DPI-aware width limits, then sets sizeRatio to the actual width over the
            // requested Height. Example: 800 / 600 gives 1.333.
            WidowsHelper.SetWindowMinWidthInDpi((Window)sender, MyMinWidth, MyMaxWidth);
			sizeRatio = this.ActualWidth / this.Height; 
        }

        /// <summary>
        /// Builds a preferences model with the available languages and the current one, and shows
        /// it modally. On OK it saves the language and may replace the work-folder file.
        /// </summary>
        private void Options_Click(object sender, EventArgs e)
        {
            ideaLogger.Log(LogLevel.Information, "Clicked on 'Options' menu item.");
            try
            {
                var langRecords = OptionsControl.GetLanguageConfigItems();
                ideaLogger.LogInformation(@"LangRecords: {LangRecords}, languages in translation service.", string.Join(", ", langRecords.Select(l => l.ShortName)));

                var currentLang = PrideZa.Controls.Configuration.Default.CurrentLang;
                if (string.IsNullOrEmpty(currentLang))
                {
                    // An empty configured language falls back to the UI culture's two-letter code
                    // in upper case. Example: "de" becomes "DE".
                    currentLang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                }

                ideaLogger.LogInformation("Culture from options: {currentLang}", currentLang);

                // The match is an exact, case-sensitive comparison with ShortName. If nothing
                // matches, the English default record is used.
                PrideZa.Controls.LangRec lang = langRecords.FirstOrDefault(l => l.ShortName == currentLang);
                if (lang is null)
                {
                    ideaLogger.LogWarning(@"Culture {currentLang} not found in options. Using {defaultLang} culture as default.", currentLang, nameof(LangMessages.English));
                    lang = LangRecordDefaultProvider.Instance.GetDefault(nameof(LangMessages.English));
                }

                var optionsModel = new WsAppPreferencesVM();
                optionsModel.LangRecords = langRecords;
                optionsModel.SelectedLang = lang;
                var m = optionsModel;

                var optionsControl = new PrideZa.Controls.OptionsControl();
                optionsControl.DataContext = m;
                var controlToShowInModalDialog = optionsControl;

                var optionsDialog = new SimpleWindow();
                optionsDialog.ResizeWindow = true;
                optionsDialog.Owner = this;
                optionsDialog.ResizeMode = ResizeMode.NoResize;
                optionsDialog.Style = TryFindResource("CommonWindow") as Style;
                optionsDialog.Control = controlToShowInModalDialog;
                optionsDialog.CaptionText = SyneLin.WsApp.WsAppRes.Options;

                // Only true, the OK button, leads to saving.
                var result = optionsDialog.ShowMainAppModalDialog(MessageBoxButton.OKCancel);

                ideaLogger.Log(LogLevel.Information, "Window 'Options' was closed.");
                if(result == true)
                {
                    // The language is saved before the work-folder step, so it persists even if
                    // that step fails.
                    PrideZa.Controls.Configuration.Default.CurrentLang = m.SelectedLang.ShortName;
                    PrideZa.Controls.Configuration.Default.Save();
                    if (!string.IsNullOrEmpty(m.WorkFolder))
                    {
                        // The file moves only when the value has changed and names an existing
                        // file. An existing target is deleted first, because File.Move throws when
                        // the destination exists. Failures are logged as warnings.
                        if (!string.Equals(m.WorkFolder, m.OldWorkFolder) && File.Exists(m.WorkFolder))
                        {
                            string workFolderPath = WorkFolderHelper.GetWorkFolderPath();
                            try
                            {
                                if (File.Exists(workFolderPath))
                                {
                                    File.Delete(workFolderPath);
                                }

                                File.Move(m.WorkFolder, workFolderPath);
                            }
                            catch (Exception ex)
                            {
                                ideaLogger.LogWarning("Work folder could not be changed.", ex);
                            }
                        }
                    }
                }

            }
			catch (Exception ex)
			{
				ideaLogger.LogError("Some problem occured", ex);
			}
		}

		/// <summary>
		/// DragMove needs the left button held down, which holds inside this MouseLeftButtonDown
		/// handler. A maximized window is restored before dragging.
		/// </summary>
		private void TitleElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (this.WindowState == WindowState.Maximized)
			{
				this.WindowState = WindowState.Normal;
			}

			this.DragMove();
		}
        #endregion

        #region Private methods

        /// <summary>
        /// Read configuration file 
        /// </summary>
        private void ReadConfig()
		{
			// Builds two candidate paths, one under roaming and one under local application data.
			// configFilePath always takes the local one.
			StringDecoder resource = new StringDecoder();

			string configFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			string configFilePath1 = Path.Combine(configFolder, resource.GetString("REG_FOLDER_NAME"), resource.GetString("REG_CONFIG_FILE_NAME"));
			string loacalAppFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			string configFilePath2 = Path.Combine(loacalAppFolder, resource.GetString("REG_CONFIG_FOLDER_NAME"), resource.GetString("REG_CONFIG_FILE_NAME"));
			configFilePath = configFilePath2;

			bool srv1Exists = true;
			bool srv2Exists = true;
			if (!File.Exists(configFilePath1))
			{
				srv1Exists = false;
			}

			if (!File.Exists(configFilePath2))
			{
				srv2Exists = false;
			}

			// Cases: with both files, the local one is read. With only the roaming file, it is
			// copied to the local path and then read. With only the local file, it is read. With
			// neither, an empty path is passed.
			if (srv1Exists)
			{
				if (srv2Exists)
				{
					ReadConfig(configFilePath2);
				}
				else
				{
					File.Copy(configFilePath1, configFilePath2);
					ReadConfig(configFilePath2);
				}
			}
			else if (srv2Exists)
			{
				ReadConfig(configFilePath2);
			}
			else
			{
				ReadConfig(string.Empty);
			}
		}

		/// <summary>
		/// Fills a LicenseConfig through the protection library and copies its disabled modules,
		/// license type and key into the fields.
		/// </summary>
		private void ReadConfig(string path)
		{
			LicenseConfig config = new LicenseConfig();
			ProtectionLib.Instance.Protection.ReadConfig(858, config);

			this.disabledModules = config.DisabledModules;
			this.licType = config.LicenseType;
			this.lKey = config.LicenseKey;
		}

		/// <summary>
		/// Verify if corect license number is stored in config file
		/// </summary>
		/// <returns>
		/// True if license is valid
		/// False if license is not valid
		/// </returns>
		private bool CheckLicenseForID()
		{
			// Each value starts at zero and changes only when ReadValue returns true with a
			// non-null object. That object is unboxed as uint, so a boxed value of another type
			// throws InvalidCastException.
			uint value1026 = 0;
			uint value1021 = 0;
			uint value1020 = 0;
			uint value1008 = 0;
			uint value1001 = 0;
			uint value1002 = 0;
			uint value1009 = 0;
			uint value1010 = 0;
			uint value1016 = 0;
			uint value1028 = 0;
			uint value1042 = 0;
			uint value1043 = 0;

			if (ProtectionLib.Instance.Protection.ReadValue(1016, out object table1016) && table1016 != null)
			{
				value1016 = (uint)table1016;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1026, out object table1026) && table1026 != null)
			{
				value1026 = (uint)table1026;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1028, out object table1028) && table1028 != null)
			{
				value1028 = (uint)table1028;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1042, out object table1042) && table1042 != null)
			{
				value1042 = (uint)table1042;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1043, out object table1043) && table1043 != null)
			{
				value1043 = (uint)table1043;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1021, out object table1021) && table1021 != null)
			{
				value1021 = (uint)table1021;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1020, out object table1020) && table1020 != null)
			{
				value1020 = (uint)table1020;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1008, out object table1008) && table1008 != null)
			{
				value1008 = (uint)table1008;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1001, out object table1001) && table1001 != null)
			{
				value1001 = (uint)table1001;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1002, out object table1002) && table1002 != null)
			{
				value1002 = (uint)table1002;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1009, out object table1009) && table1009 != null)
			{
				value1009 = (uint)table1009;
			}
			if (ProtectionLib.Instance.Protection.ReadValue(1010, out object table1010) && table1010 != null)
			{
				value1010 = (uint)table1010;
			}

			uint value1019 = 0;
			if (ProtectionLib.Instance.Protection.ReadValue(1019, out object table1019) && table1019 != null)
			{
				value1019 = (uint)table1019;
			}

			uint value1033 = 0;
			if (ProtectionLib.Instance.Protection.ReadValue(1033, out object table1033) && table1033 != null)
			{
				value1033 = (uint)table1033;
			}

			uint value1037 = 0;
			if (ProtectionLib.Instance.Protection.ReadValue(1037, out object table1037) && table1037 != null)
			{
				value1037 = (uint)table1037;
			}

			uint value1041 = 0;
			if (ProtectionLib.Instance.Protection.ReadValue(1041, out object table1041) && table1041 != null)
			{
				value1041 = (uint)table1041;
			}

			uint value1046 = 0;
			if (ProtectionLib.Instance.Protection.ReadValue(1046, out object table1046) && table1046 != null)
			{
				value1046 = (uint)table1046;
			}

			// True only when at least one value in the first group is non-zero and every value in
			// the second group is non-zero. Example: value1001 = 3 with all seven second-group
			// values set gives true; the same with value1046 = 0 gives false.
			return (value1001 > 0 || value1002 > 0 || value1009 > 0 || value1010 > 0 || value1020 > 0 || value1021 > 0 || value1026 > 0 || value1028 > 0 || value1042 > 0 || value1043 > 0)
				   && (value1008 > 0 && value1016 > 0 && value1019 > 0 && value1033 > 0 && value1037 > 0 && value1041 > 0 && value1046 != 0);
		}
		#endregion
	}
} //namespace
