/*
 * Picks how plates at a connected beam are cut and then finishes by cutting the connected beam.
 * CutConnectedPlates classifies both beams as built-up, solid, thin-walled or cold-formed. It then
 * takes one of three routes: a cut by the largest circular hollow component, a separate routine
 * that returns at once, or a plate cut that feeds CutConnectedBeams. For that plate cut it chooses
 * between a perpendicular cut per plate and an along-beam cut. CutPlatesSimple skips the
 * classification and always uses the along-beam cut before CutConnectedBeams.
 */
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using CI;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.ThinWall;
using System.Linq;
using System.Collections.Generic;
using System;
using Singletons;

namespace SyneLin.Connections.Commands
{

    /// <summary>
    /// Cut command
    /// </summary>
    public partial class CutCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Cuts the beam.
        /// </summary>
        /// <param name="connection">Connection.</param>
        /// <param name="context">Context.</param>
        /// <param name="supportingBeamParam">Supporting beam.</param>
        /// <param name="plates">Plates.</param>
        /// <param name="connectedBeamParam">Connected beam.</param>
        /// <param name="cutAllowanceParam">Cut allowance parameter.</param>
        /// <param name="supportingSideWeldData">Allowance of the supporting side weld.</param>
        /// <param name="connectedSideWeldData">Allowance of the connected side weld.</param>
        /// <param name="cutMethodParam">Cut method parameter.</param>
        /// <param name="boltMeshingSizeParam">Bolt meshing size.</param>
        /// <param name="sideCodeParam">Particular side used for manual cutting.</param>
        internal static void CutConnectedPlates(IConnectionModel connection, IScriptExecutionContext context, IConnectedBeam supportingBeamParam, IPlate[] plates, IConnectedBeam connectedBeamParam, double cutAllowanceParam, IWeldDataParam supportingSideWeldData, IWeldDataParam connectedSideWeldData, CutMethod cutMethodParam, double boltMeshingSizeParam = 1.0E-06, PlateSideCode sideCodeParam = PlateSideCode.Default)
        {
            // The connected beam is required and throws here, while the supporting beam may be
            // null; the checks below guard it with short-circuit tests.
            if (connectedBeamParam == null)
            {
                throw InstanceHolder01011.Call(MessageResources.GetString(33460));
            }

            // A null supporting beam makes this false, so the circular hollow route below needs a
            // supporting beam.
            bool supportingIsBuiltUp = supportingBeamParam != null && IsBuiltUpSection(supportingBeamParam) && Marker031.Invoke(supportingBeamParam) != BeamType.Solid;
            bool connectedIsBuiltUp = IsBuiltUpSection(connectedBeamParam) && Marker031.Invoke(connectedBeamParam) != BeamType.Solid;

            // SurfaceAll never takes the circular hollow route, even when both beams are built-up.
            if (supportingIsBuiltUp && connectedIsBuiltUp && cutMethodParam != CutMethod.SurfaceAll)
            {
                // Both beams must pass AreComponentsInsideLargest; otherwise both built-up beams
                // fall through to the plate cutting below.
                if (AreComponentsInsideLargest(supportingBeamParam) && AreComponentsInsideLargest(connectedBeamParam))
                {
                    IEnumerable<ICssComponent> components = (IEnumerable<ICssComponent>)InstanceHolder09012.Invoke(Sentinel67.Invoke(InstanceHolder1187.Invoke(connectedBeamParam)));
                    // Only circular hollow steel components are candidates, and the one with the
                    // largest GetHollowCircularSize is kept; with none, MaxByOrDefault gives its
                    // default.
                    ICssComponent largestHollow = components.Where(DelegateCache.Instance.IsHollowCircularSteel).MaxByOrDefault(DelegateCache.Instance.GetHollowCircularSize);
                    // The as cast yields null when the selected object is not a
                    // CssSteelCircularHollow, and that value is still passed on.
                    CutByCircularHollow(connection, context, supportingBeamParam, plates, connectedBeamParam, SingletonHolder0532.Invoke(largestHollow) as CssSteelCircularHollow, cutAllowanceParam, supportingSideWeldData, connectedSideWeldData);
                    return;
                }
            }

            int plateCount = plates.Length;
            // These lists are the defaults for the perpendicular route; the along-beam route
            // replaces both.
            List<CutSegment> origins = ValueHolder104.Call(plateCount);
            ClipperController clip = ClipperFactory.Call(5d, 1e+08, false);
            InstanceHolder11414.Invoke(clip, false);
            bool cutPlates = false;

            bool supportingNotSolid = supportingBeamParam != null && Marker031.Invoke(supportingBeamParam) != BeamType.Solid;
            bool connectedIsSolid = Marker031.Invoke(connectedBeamParam) == BeamType.Solid;

            ICrossSection connectedSection = InstanceHolder1187.Invoke(connectedBeamParam);
            // With a null section the nullable comparison is false, so a beam without a section
            // never counts as thin-walled.
            bool connectedThinWalled = ((connectedSection != null) ? new CrossSectionType?(SingletonHolder1262.Invoke(connectedSection)) : default(CrossSectionType?)) == CrossSectionType.Thin_Walled;
            CrossSectionCFGeneral coldFormedSection = connectedSection as CrossSectionCFGeneral;
            bool connectedColdFormed = coldFormedSection != null && SharedInstanceHolder006.Invoke(SingletonHolder0984.Invoke(coldFormedSection));
            bool connectedFlagged = SingletonHolder0585.Call(connectedBeamParam);

            // SingletonHolder17.Call(supportingBeamParam) runs only after supportingNotSolid is
            // true, so it never receives a null supporting beam; this flag and the next one differ
            // only in that call's result on the supporting beam.
            bool solidOnPlainSupport = supportingNotSolid && !SingletonHolder17.Call(supportingBeamParam) && !SingletonHolder17.Call(connectedBeamParam) && connectedIsSolid;
            bool solidOnMarkedSupport = supportingNotSolid && SingletonHolder17.Call(supportingBeamParam) && !SingletonHolder17.Call(connectedBeamParam) && connectedIsSolid;
            bool solidFlagged = supportingNotSolid && connectedFlagged && connectedIsSolid;
            bool solidColdFormed = supportingNotSolid && connectedColdFormed && connectedIsSolid;
            bool solidThinWalled = supportingNotSolid && connectedThinWalled && connectedIsSolid;
            bool openSurfaceCut = supportingNotSolid && (connectedFlagged || connectedColdFormed || connectedThinWalled) && !connectedIsSolid && cutMethodParam == CutMethod.SurfaceAll;

            // Example: a non-solid supporting beam, a solid connected beam with a false
            // SingletonHolder17 result, not flagged, not cold-formed and not thin-walled sets
            // cutPlates true and leaves it true.
            if (solidOnPlainSupport || solidOnMarkedSupport || cutMethodParam == CutMethod.SurfaceAll)
            {
                cutPlates = true;
            }

            // This runs after the setting step, so any of these flags forces the along-beam route
            // even under SurfaceAll.
            if (solidFlagged || solidColdFormed || solidThinWalled || openSurfaceCut)
            {
                cutPlates = false;
            }

            bool relatedToJoint = false;
            // Only thin-walled connected beams are checked for a joint relation; a failed cast
            // leaves relatedToJoint false.
            if (connectedThinWalled)
            {
                AddedParamWrapperJoint wrapper = ProtectedInstanceHolder071.Invoke(connectedBeamParam) as AddedParamWrapperJoint;
                relatedToJoint = wrapper != null && InstanceHolder0689.Call(wrapper) == MemberRelatedTo.Joint;
            }

            // A solid connected beam on a non-solid support leaves here when the MarkerHolder
            // result is 1 or it relates to a joint. Weld data and bolt meshing size are not passed
            // on, and CutConnectedBeams is skipped.
            if (supportingNotSolid && connectedIsSolid)
            {
                if (MarkerHolder.Invoke(ProtectedInstanceHolder080.Invoke(SingletonHolder0063.Invoke(connectedBeamParam))) == 1 || relatedToJoint)
                {
                    SharedInstanceHolder098.Call(connection, context, supportingBeamParam, plates, connectedBeamParam, cutMethodParam, cutAllowanceParam);
                    return;
                }
            }

            // weldedPlates is passed by ref, so each perpendicular plate cut can replace the list
            // that later calls see.
            List<(IPlate, IPlate)> weldedPlates = InstanceHolder1227.Call();
            if (cutPlates)
            {
                for (int i = 0; i < plateCount; i++)
                {
                    IPlate plate = plates[i];
                    // Every plate shares the same origins list and clip controller, so the cut
                    // segments from all plates collect in one list.
                    CutExtensions.PerpendicularCutForPlate(connection, origins, clip, supportingBeamParam, connectedBeamParam, plate, cutMethodParam, ref weldedPlates, cutAllowanceParam, 0.01);
                }
            }
            else
            {
                (List<CutSegment>, List<(IPlate, IPlate)>) tuple = CutPlatesAlongBeam(connection, supportingBeamParam, plates, connectedBeamParam, cutAllowanceParam, cutMethodParam, sideCodeParam);
                // The along-beam result replaces both lists built above.
                origins = tuple.Item1;
                weldedPlates = tuple.Item2;
            }
            // Both routes meet here, and the origins and plate pairs they produced drive the cut
            // of the connected beam.
            CutConnectedBeams(connection, context, supportingBeamParam, plates, connectedBeamParam, cutAllowanceParam, supportingSideWeldData, connectedSideWeldData, cutMethodParam, boltMeshingSizeParam, origins, weldedPlates);
        }

        /// <summary>
        /// Cuts the plates along the supporting beam and then cuts the connected beam.
        /// </summary>
        /// <param name="connection">Connection model</param>
        /// <param name="context">Script execution context</param>
        /// <param name="supportingBeamParam">Beam which is cut</param>
        /// <param name="plates">Array of plates for which the cutting is done</param>
        /// <param name="connectedBeamParam">The member for which the cutting is updated</param>
        /// <param name="cutAllowanceParam">Cut allowance</param>
        /// <param name="supportingSideWeldData">Weld data of the supporting side allowance</param>
        /// <param name="connectedSideWeldData">Weld data of the connected side allowance</param>
        /// <param name="cutMethodParam">Method of cutting</param>
        /// <param name="boltMeshingSizeParam">Desired meshing size of bolts</param>
        /// <param name="sideCodeParam">Side code</param>
        internal static void CutPlatesSimple(IConnectionModel connection, IScriptExecutionContext context, IConnectedBeam supportingBeamParam, IPlate[] plates, IConnectedBeam connectedBeamParam, double cutAllowanceParam, IWeldDataParam supportingSideWeldData, IWeldDataParam connectedSideWeldData, CutMethod cutMethodParam, double boltMeshingSizeParam = 1E-06, PlateSideCode sideCodeParam = PlateSideCode.Default)
        {
            // This is the same precondition as in CutConnectedPlates, with the same message
            // resource.
            if (connectedBeamParam == null)
            {
                throw InstanceHolder01011.Call(MessageResources.GetString(33460));
            }
            (List<CutSegment>, List<(IPlate, IPlate)>) tuple = CutPlatesAlongBeam(connection, supportingBeamParam, plates, connectedBeamParam, cutAllowanceParam, cutMethodParam, sideCodeParam);
            // No beam classification or early return happens here, so every call reaches
            // CutConnectedBeams with the along-beam result.
            List<CutSegment> origins = tuple.Item1;
            List<(IPlate, IPlate)> weldedPlates = tuple.Item2;
            CutConnectedBeams(connection, context, supportingBeamParam, plates, connectedBeamParam, cutAllowanceParam, supportingSideWeldData, connectedSideWeldData, cutMethodParam, boltMeshingSizeParam, origins, weldedPlates);
        }
    }
}
