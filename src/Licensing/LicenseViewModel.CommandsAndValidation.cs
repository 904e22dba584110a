/*
 * Holds the license view model's commands, its validation of sign-in input, its property-change
 * notification and its disposal. Password sign-in reads the SecureString from a PasswordBox,
 * checks its length, then sets ErrorMessage and IsValidPassword. The IDataErrorInfo indexer and
 * ValidProperties both go through GetPropertyError, so a binding's error lookup can also change
 * IsValidPassword. Subscribers join PropertyChanged through lock-free compare-and-swap loops, and
 * OnPropertyChanged raises the event on a snapshot of the handler list. Items added to an observed
 * collection are hooked for debug logging, and Dispose releases pendingSubscription only once.
 */
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using Prism.Commands;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Security;
using System.Threading;
using System.Windows.Controls;

namespace Licensing
{
    /// <summary>
    /// Represents the license setup.
    /// </summary>
    public sealed partial class LicenseViewModel : INotifyPropertyChanged, IDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Reserve seat command
        /// </summary>
        public DelegateCommand<object> ReserveSeatCommand
        {
            get { return reserveSeatCommand; }
            set { reserveSeatCommand = value; }
        }

        /// <summary>
        /// Release seat command
        /// </summary>
        public DelegateCommand<object> ReleaseSeatCommand
        {
            get { return releaseSeatCommand; }
            set { releaseSeatCommand = value; }
        }

        /// <summary>
        /// Sign command
        /// </summary>
        public DelegateCommand<object> SignInCommand
        {
            get { return refreshCommand; }
            set { refreshCommand = value; }
        }

        /// <summary>
        /// Sign out command
        /// </summary>
        public DelegateCommand<object> SignOutCommand
        {
            get { return closeCommand; }
            set { closeCommand = value; }
        }

        /// <summary>
        /// Sign In SSO Google command.
        /// </summary>
        public DelegateCommand<object> SignInSsoGoogleCommand
        {
            get { return reserveReleaseCommand; }
            set { reserveReleaseCommand = value; }
        }

        /// <summary>
        /// Sign In SSO Microsoft command.
        /// </summary>
        public DelegateCommand<object> SignInSsoMicrosoftCommand
        {
            get { return signInCommand; }
            set { signInCommand = value; }
        }

        internal bool HasStoredConfiguration()
        {
            return AuthServiceBase.IsLoggedOut(configurationStorage);
        }

        /// <summary>
        /// The command parameter must be a PasswordBox; any other object leaves passwordBox null,
        /// and reading SecurePassword then throws.
        /// </summary>
        private void SignInWithPassword(object parameter)
        {
            PasswordBox passwordBox = parameter as PasswordBox;
            string error = ValidatePassword(passwordBox.SecurePassword);
            // A failed length check logs the error, shows it through ErrorMessage and stops before
            // any sign-in state is touched.
            if (error != null)
            {
                logger.Error(Resources2.GetString(4973), error);
                ErrorMessage = error;
                return;
            }

            logger.Info(Resources2.GetString(5068), AttachmentAppenderCallbacks.Callback);
            // Any earlier message is cleared before the login state is checked.
            ErrorMessage = string.Empty;
            if (this.IsLoggedIn())
            {
                IsValidPassword = true;
            }
        }

        private void LogSsoError(object parameter)
        {
            string message = parameter as string;
            // The SSO error text is logged first and then passed to InstanceHolder009.
            logger.Error(Resources2.GetString(5129), message);
            InstanceHolder009.Invoke(message);
        }

        /// <summary>
        /// This is false as soon as any entry in requiredProperties has an error. Checking
        /// "Password" runs GetGlobalError, which also sets IsValidPassword.
        /// </summary>
        public bool ValidProperties
        {
            get
            {
                foreach (string propertyName in requiredProperties)
                {
                    if (GetPropertyError(propertyName) != null)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// With no argument, the options are built from configurationStorage. Options without a
        /// value set a fixed SeatId message, and options with a value clear SeatId.
        /// </summary>
        private void ValidateConfiguration(IConfigurationOptionsV2 configurationOptions = null)
        {
            if (configurationOptions == null)
            {
                configurationOptions = configurationStorage.ToConfigurationOptions();
            }

            if (!configurationOptions.HasValue)
            {
                SeatId = "No seat, principal was used";
                return;
            }

            SeatId = string.Empty;
        }

        /// <summary>
        /// The length checks are done in order. For example, length 0 gives "required", length 3
        /// gives "less than four", and length 4 or more returns null and marks the password valid.
        /// </summary>
        private string ValidatePassword(SecureString secureString)
        {
            if (secureString.Length == 0)
            {
                IsValidPassword = false;
                return "Password is required.";
            }

            if (secureString.Length < 4)
            {
                IsValidPassword = false;
                return "Password can't be less than four characters.";
            }

            IsValidPassword = true;
            return null;
        }

        /// <summary>
        /// The error depends only on Username. If Username is empty, this returns the SierraHolder
        /// text and clears IsValidPassword. Otherwise it returns null.
        /// </summary>
        private string GetGlobalError()
        {
            if (string.IsNullOrEmpty(Username))
            {
                IsValidPassword = false;
                return SierraHolder.Invoke();
            }

            IsValidPassword = true;
            return null;
        }

        /// <summary> 
        /// Invoked when property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Delegate.Combine builds a new delegate, and CompareExchange stores it only if the
            // field still holds the delegate that was read. If another thread changed the field in
            // the meantime, the loop retries with that newer value, so no subscription is lost.
            add
            {
                PropertyChangedEventHandler current = propertyChanged;
                while (true)
                {
                    PropertyChangedEventHandler expected = current;
                    PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref propertyChanged, combined, expected);
                    if (current == expected)
                        break;
                }
            }
            remove
            {
                // This works the same way as add. Removing a handler that was never added leaves
                // the delegate unchanged, and the loop then ends on its first pass.
                PropertyChangedEventHandler current = propertyChanged;
                while (true)
                {
                    PropertyChangedEventHandler expected = current;
                    PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref propertyChanged, reduced, expected);
                    if (current == expected)
                        break;
                }
            }
        }

        /// <summary>
        /// Invoked when property changed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // A remove on another thread could set the field to null after the check. The local
            // copy keeps the check and the call on the same delegate.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        string IDataErrorInfo.Error
        {
            // Errors are reported only per property, so there is never an object-level error.
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return GetPropertyError(propertyName); }
        }

        private string GetPropertyError(string propertyName)
        {
            // Any property other than Password returns TextHolder.Text as it is.
            string error = TextHolder.Text;
            switch (propertyName)
            {
                case nameof(Password):
                    error = GetGlobalError();
                    break;
            }

            return error;
        }

        private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are unhooked before new ones are hooked, so a Replace swaps handlers
            // cleanly. Every item must implement INotifyPropertyChanged, or the cast throws.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged -= LogPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    ((INotifyPropertyChanged)item).PropertyChanged += LogPropertyChanged;
                }
            }
        }

        private void LogPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            logger.Debug("{0}", e.PropertyName);
        }

        protected void DisposeResources(bool disposing)
        {
            // The isDisposed flag makes repeated calls do nothing. When disposing is false, only
            // the flag is set.
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (pendingSubscription != null)
                    {
                        // After the subscription is disposed, the field is replaced with
                        // DisposableHolder.Resource.
                        pendingSubscription.Dispose();
                        pendingSubscription = DisposableHolder.Resource;
                    }
                }

                isDisposed = true;
            }
        }

        public void Dispose()
        {
            DisposeResources(true);
            // All cleanup is already done, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }
    }
}
