using System.Windows.Controls;

namespace SyneLin.WsBase.Controls
{
    /// <summary>Content host that wraps one setup part of a view.</summary>
    public class ControlForWrapper : ContentControl
    {
    }
}
