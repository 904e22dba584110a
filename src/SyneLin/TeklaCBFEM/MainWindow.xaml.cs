/*
 * Shows a window that, once loaded, reads the contact roles from the token, hands them to the
 * export object it was given, and then closes at once without waiting for the user.
 */
using System.Windows;

namespace SyneLin.TeklaCBFEM
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    private IdeaConnectionExport ideaConnectionExport;

    public MainWindow(IdeaConnectionExport ideaConnectionExport)
    {
      this.ideaConnectionExport = ideaConnectionExport;
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Get role
      string[] roles = SyneLin.OpenModel.Helpers.ContactHelpers.GetContactRolesFromCToken();
      this.ideaConnectionExport.SetRoles(roles);
      // The window closes straight after the roles are set, so it stays open only while loading.
      Close();
    }
  }
}
