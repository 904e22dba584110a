/*
 * Contract for one plug-in task: id, text, tooltip, disabled flag, and layout requests.
 */
using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn;

public interface IPlugInTask
    {
        string ID { get; }
        string Text { get; }
        string ToolTip { get; }
        bool IsDisable { get; }

        TypeLayout Layout { get; }
        bool CustomLayout { get; }

        bool SpecialControlPlace { get; }
    }
