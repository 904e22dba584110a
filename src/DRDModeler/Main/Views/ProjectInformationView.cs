using System.Windows.Controls;

namespace DRDModeler.Main.Views
{
    /// <summary>Backstage page with the project information; its content is bound to the project data.</summary>
    public class ProjectInformationView : UserControl
    {
    }
}
