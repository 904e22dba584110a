/*
 * Loads a user control from its XAML. Its HeaderedPanel Loaded handler runs no code, so showing
 * the control does no extra work here.
 */
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Configurator.Views
{
    /// <summary>
    /// Interaction logic for MainViewNotFinished.xaml
    /// </summary>
    public partial class MainViewNotFinished : UserControl
    {
        public MainViewNotFinished()
        {
            InitializeComponent();            
        }

        private void HeaderedPanel_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
