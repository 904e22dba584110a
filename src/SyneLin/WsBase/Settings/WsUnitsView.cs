using System.Windows.Controls;

namespace SyneLin.WsBase.Settings
{
    /// <summary>View of the unit settings; its content is bound to the units view model.</summary>
    public class WsUnitsView : UserControl
    {
    }
}
