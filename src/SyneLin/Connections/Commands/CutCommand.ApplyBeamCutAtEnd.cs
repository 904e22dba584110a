/*
 * Forwards a beam cut request to a helper, turning the chosen cut part into an integer flag while
 * passing every other argument through unchanged.
 */
using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
    public partial class CutCommand : ConnectionCommandBase
    {
        internal static void ApplyBeamCut(IScriptExecutionContext scriptContext, SyneLin.Connections.Model.IConnectionModel connectionModel, Plane3D cutPlane, SyneLin.Connections.Model.IConnectedBeam beam, double offset, 
            IWeldDataParam firstWeld, 
            IWeldDataParam secondWeld, 
            SyneLin.Connections.Data.CutOrientation orientation, 
            System.Collections.Generic.IEnumerable<SyneLin.Connections.Model.IPlate> plates, 
            SyneLin.Connections.Data.CutPart cutPart)
        {
            // Only CutPart.Begin gives 1, and any other value gives 0, so the helper sees a
            // two-state flag rather than the enum.
            int atBegin = (cutPart == SyneLin.Connections.Data.CutPart.Begin) ? 1 : 0;
            // atBegin takes the place of cutPart as the final argument, after the plates.
            cced0ec397119eb74ab4c070fbe45dcea(scriptContext, connectionModel, cutPlane, beam, offset, firstWeld, secondWeld, orientation, plates, atBegin);
        }
    }
}
