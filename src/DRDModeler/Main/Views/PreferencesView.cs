using System.Windows.Controls;

namespace DRDModeler.Main.Views
{
    /// <summary>Backstage page with the application preferences; its content is bound to the preferences view model.</summary>
    public class PreferencesView : UserControl
    {
    }
}
