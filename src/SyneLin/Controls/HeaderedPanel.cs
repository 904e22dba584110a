using System.Windows.Controls;

namespace SyneLin.Controls
{
    /// <summary>Panel with a header above its content.</summary>
    public class HeaderedPanel : HeaderedContentControl
    {
    }
}
