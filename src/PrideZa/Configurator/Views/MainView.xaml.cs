/*
 * Loads the configurator's main view from its XAML. The module registers this control for
 * navigation as "ConfiguratorView". Its two button click handlers run no code of their own.
 */
using System.Windows.Controls;

namespace PrideZa.Configurator.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }

        #region Button

        private void Button_ClickLoadDefinition(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void Button_ClickFinish(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        #endregion Button
        
    }
}
