using CI.Geometry3D;
using CI.Units;
using SyneLin.Connections;
using SyneLin.Connections.Tools;
using static CI.SteelSetup.AutoDesignRange;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Input used to change a bolt layout and plate within the plate boundaries.
    /// </summary>
    internal interface IModifierInput
    {
        IBoltsPlacementsGroup BoltsPlacementsGroup { get; }
        double RequiredPlateThickness { get; }
        IPlateBoundaryForInternalWeb PlateBoundaryForInternalWeb { get; }
        IPlateBoundaryForOutstandFlange PlateBoundaryForOutstandFlange { get; }
        IConnectedBeam ConnectedBeam { get; }
        ICrossSectionParameters CssParameters { get; }
    }
}
