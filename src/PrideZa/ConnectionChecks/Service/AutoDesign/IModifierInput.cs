/*
 * Input for modifying a bolted plate design: bolt placement group, required plate thickness, web
 * and flange plate boundaries, the connected beam and its cross-section parameters.
 */
using CI.Geometry3D;
using CI.Units;
using SyneLin.Connections;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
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
