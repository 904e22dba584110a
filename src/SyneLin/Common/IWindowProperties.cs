/*
 * Contract for a window's title postfix, file-menu image and read-only sequence of ribbon group
 * controls.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace SyneLin.Common;

public interface IWindowProperties
{
    string MainTitlePostfix { get; set; }
    ImageSource MenuFileImage { get; set; }
    IEnumerable<Control> ListRibbonGroups { get; }
}
