using System.Windows.Controls;

namespace SyneLin.WsBase
{
    /// <summary>About page of the backstage; its content is bound to the application's about data.</summary>
    public class AboutView : UserControl
    {
    }
}
