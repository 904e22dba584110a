/*
 * Loads a hardware ID through an injected binder and applies a license key supplied as a command
 * parameter, reporting the outcome as bindable text. The constructor starts the ID load without
 * waiting for it, then creates the command that runs Activate. The hardware ID and the result
 * texts reach listeners through PropertyChanged. Failures are written to the shared logger
 * together with the exception.
 */
using PrideZa.Diagnostics;
using Prism.Commands;
using Sentry;
using System;
using System.ComponentModel;
using System.Text.Json;

namespace Licensing
{
    public sealed class ActivationViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so every instance writes through the same logger.
        /// </summary>
        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger("Licensing.ActivationViewModel", LoggerCreationOptions.None);

        private string errorUserText;

        private string successUserText;

        private ILicenseHardwareBinder hardwareBinder;

        private string hardwareId;

        private DelegateCommand<object> activateCommand;

        public string HardwareId
        {
            get
            {
                return hardwareId;
            }
            private set
            {
                hardwareId = value;
            }
        }

        public string ErrorUserText
        {
            get
            {
                return errorUserText;
            }
            set
            {
                // Raises PropertyChanged only when the text actually changes, so assigning the
                // same message twice notifies once.
                if (errorUserText != value)
                {
                    errorUserText = value;
                    OnPropertyChanged("ErrorUserText");
                }
            }
        }

        public string SuccessUserText
        {
            get
            {
                return successUserText;
            }
            set
            {
                if (successUserText != value)
                {
                    successUserText = value;
                    OnPropertyChanged("SuccessUserText");
                }
            }
        }

        public DelegateCommand<object> ActivateCommand
        {
            get
            {
                return activateCommand;
            }
            set
            {
                activateCommand = value;
            }
        }

        public ActivationViewModel(ILicenseHardwareBinder hardwareBinder)
        {
            this.hardwareBinder = hardwareBinder;
            // LoadHardwareId is not awaited, so the constructor returns before the ID arrives and
            // HardwareId stays null until the lookup completes.
            LoadHardwareId();
            ActivateCommand = new DelegateCommand<object>(Activate);
        }

        private async void LoadHardwareId()
        {
            HardwareId = await hardwareBinder.HardwareIdGetter.GetHardwareIdAsync();
            // The private setter raises no notification, so the change is announced here after the
            // awaited assignment.
            OnPropertyChanged(nameof(HardwareId));
        }

        private void Activate(object parameter)
        {
            try
            {
                // Clears any earlier success message first, so a failing attempt does not leave it
                // on display.
                SuccessUserText = string.Empty;
                // The parameter is cast to string; a non-string parameter throws
                // InvalidCastException, which the general catch below handles.
                hardwareBinder.ApplyLicenseKey((string)parameter);
                SuccessUserText = "License key successfully activated.";
            }
            catch (JsonException ex)
            {
                // Concatenating the exception embeds its full ToString output, including the stack
                // trace, in the user text.
                ErrorUserText = "Communication error with Licensing server: " + ex;
                Logger.Error("Action ActivateCommand failed.", ex, AttachmentAppenderCallbacks.Callback);
            }
            catch (Exception ex2)
            {
                ErrorUserText = "Communication error with Licensing server: " + ex2;
                SentryId sentryId = Logger.Error("Action ActivateCommand failed.", ex2, AttachmentAppenderCallbacks.Callback);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
