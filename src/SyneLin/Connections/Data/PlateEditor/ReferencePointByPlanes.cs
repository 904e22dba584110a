using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>Reference point of a rectangular plate, given as the intersection of planes of the model.</summary>
    [DataContract]
    public class ReferencePointByPlanes
    {
    }
}
