using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>The contact layer (mortar, grout) between a base plate and its concrete block.</summary>
    public interface IBasePlateContact
    {
        BasePlateContactType Type { get; }

        /// <summary>Thickness of the layer.</summary>
        double Thickness { get; }
    }
}
