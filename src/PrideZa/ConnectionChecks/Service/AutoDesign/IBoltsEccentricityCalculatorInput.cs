using CI.Geometry3D;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Model;
using SyneLin.Connections;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    // Inputs are given in BeamPlaneLCS
    // Values in the BeamPlaneLCS are available thanks to the DeterminingLCS parameter
    internal interface IBoltsEccentricityCalculatorInput
    {
        /// <summary>
        /// Every value here is expressed in the beam-plane coordinate system set by DeterminingLCS.
        /// </summary>
        IBoltsPlacementsGroup BoltsPlacementsGroup { get; }
        ICrossSectionParameters CssParameters { get; }
        IConnectedBeam ConnectedMember { get; }
        IMatrix44 DeterminingLCS { get; }
        /// <summary>
        /// Bolt geometry before any modification, kept for comparison with the new layout.
        /// </summary>
        IBoltsGroupGeometry OriginalBoltsGroupGeometry { get; }
        IFastenerGrid OriginalFastenerGrid { get; }
        IPlateBoundaryForOutstandFlange PlateBoundaryForOutstandFlange { get; }
        IPlateBoundaryForInternalWeb PlateBoundaryForInternalWeb { get; }
    }
}
