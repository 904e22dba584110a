/*
 * Loads the data view from its XAML, then applies the shared Telerik default grid skin to its
 * listMembersInSMember grid.
 */
using System.Windows.Controls;

namespace PrideZa.Configurator.Views
{
    /// <summary>
    /// Interaction logic for DataView.xaml
    /// </summary>
    public partial class DataView : UserControl
    {
        public DataView()
        {
            this.InitializeComponent();

            SyneLin.Controls.TelerikHelpers.DefaultGridViewSkin(this.listMembersInSMember);
        }
    }
}
