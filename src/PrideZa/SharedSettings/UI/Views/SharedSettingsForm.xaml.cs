using System.Windows.Controls;

namespace PrideZa.SharedSettings.UI.Views
{
    /// <summary>
    /// Interaction logic for SharedSettingsForm.xaml
    /// </summary>
    public partial class SharedSettingsForm : UserControl
    {
        /// <summary>
        /// This control has no content or logic beyond loading its XAML.
        /// </summary>
        public SharedSettingsForm()
        {
            InitializeComponent();
        }
    }
}
