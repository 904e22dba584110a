using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>Editor state of a fastener or anchor grid (plate editor).</summary>
    [DataContract]
    public class AnchoringEditorData2
    {
        /// <summary>The shared default editor data.</summary>
        public static AnchoringEditorData2 Default { get; } = new AnchoringEditorData2();
    }
}
