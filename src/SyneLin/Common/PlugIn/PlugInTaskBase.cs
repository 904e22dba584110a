using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// A task of a plug-in as the plug-in lists it in its header: the values of
    /// <see cref="IPlugInTask"/>, set when the task is made.
    /// </summary>
    public class PlugInTaskBase : IPlugInTask
    {
        public string ID { get; set; }

        public string Text { get; set; }

        public string ToolTip { get; set; }

        /// <summary>True when the task is disabled.</summary>
        public bool IsDisable { get; set; }

        public TypeLayout Layout { get; set; }

        public bool CustomLayout { get; set; }

        public bool SpecialControlPlace { get; set; }
    }
}
