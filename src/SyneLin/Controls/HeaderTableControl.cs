using System.Windows.Controls;

namespace SyneLin.Controls
{
    /// <summary>Title row shown above a table of settings.</summary>
    public class HeaderTableControl : HeaderedContentControl
    {
    }
}
