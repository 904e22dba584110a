/*
 * The window builds its XAML and then takes its DataContext from Ioc.Default. GetRequiredService
 * throws if SharedSettingsViewModel has not been registered.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using PrideZa.SharedSettings.UI.ViewModels;
using MahApps.Metro.Controls;
using System.Windows;


namespace PrideZa.SharedSettings.UI.Views
{
    /// <summary>
    /// Interaction logic for SharedSettings.xaml
    /// </summary>
    public partial class SharedSettings : MetroWindow
    {
        public SharedSettings()
        {
            InitializeComponent();

            DataContext = Ioc.Default.GetRequiredService<SharedSettingsViewModel>();
        }
    }
}
