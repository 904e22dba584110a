using System.Windows.Controls;

namespace DRDModeler.Main.Views
{
    /// <summary>Wizard page of the backstage that creates a new project item; its content is bound to the wizard view model.</summary>
    public class NewProjectItemWizardView : UserControl
    {
    }
}
