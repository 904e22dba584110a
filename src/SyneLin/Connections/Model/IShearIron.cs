using System.Windows;
using GALVENO.StructModel.Libraries.CrossSection;

namespace SyneLin.Connections.Model
{
    /// <summary>A shear iron (shear lug) under a base plate.</summary>
    public interface IShearIron
    {
        /// <summary>Offset of the shear iron in the base plate's local X and Y from the plate origin.</summary>
        Point Position { get; }

        /// <summary>Rotation of the shear iron about its own axis.</summary>
        double Rotation { get; }

        /// <summary>Length of the shear iron below the base plate.</summary>
        double Length { get; }

        ICrossSection CrossSection { get; }
    }
}
