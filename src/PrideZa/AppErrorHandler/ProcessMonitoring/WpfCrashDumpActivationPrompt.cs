using MahApps.Metro.Controls;

using System.Windows;

namespace PrideZa.AppErrorHandler.ProcessMonitoring;

/// <summary>
/// WPF-based implementation of <see cref="ICrashDumpActivationPrompt"/> that
/// asks the user with a simple <see cref="MessageBox"/> when the WPF dispatcher
/// is available, otherwise answers no.
/// </summary>
public class WpfCrashDumpActivationPrompt : ICrashDumpActivationPrompt
{
    public bool AskUserToEnableCrashDumps()
    {
        // Show a simple yes/no message box - this works whether or not
        // the WPF app has a main window, and does not require MahApps Metro
        // theme resources to be loaded.
        MessageBoxResult result = MessageBoxResult.No;

        // Without a WPF application or dispatcher, no box is shown and the answer stays No.
        if (System.Windows.Application.Current?.Dispatcher != null)
        {
            // Invoke blocks until the user answers, so the box runs on the UI thread while the
            // caller waits.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                result = MessageBox.Show(
                    "Crash diagnostics are not currently enabled. Would you like to enable them so that future crashes produce dump files for analysis?\n\n" +
                    "This requires administrator privileges.",
                    "Enable Crash Diagnostics",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question);
            });
        }

        return result == MessageBoxResult.Yes;
    }
}
