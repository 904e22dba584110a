/*
 * Adds notch cuts to the most recently added connection of the OpenModel, handling each selected
 * assembly of the descriptor in turn. Each assembly is matched by name against that connection's
 * beams. If both a start and an end beam match, the end beam is cut by the start beam. Otherwise a
 * contour plate assembly becomes a weld-flagged plate, which is cut by the start beam when one
 * matched.
 */
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaShared.Descriptors;
using Singletons;
using Tekla.Structures.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    /// <summary>
    /// Simple class for Tekla Structures to PrideZa conversion
    /// </summary>
    public partial class TeklaToLORDEREL
    {
        public void AddBeamNotch(OpenModel openModel, ConnectionPoint connection, ConnectionDescriptor conDescriptor)
        {
            foreach (ConnectionBeamItem assembly in conDescriptor.SelectedAssemblies)
            {
                BeamNameMatcher matcher = new BeamNameMatcher();
                matcher.member = assembly;
                // Both lookups search only the last connection, so one must already exist. Each
                // returns null when no beam matches.
                BeamData beam1 = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(matcher.MatchesStartName);
                BeamData beam2 = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(matcher.MatchesEndName);

                if (beam1 != null && beam2 != null)
                {
                    List<CutBeamByBeamData> cutBeamByBeamData = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;

                    // A new connection may have no cut list yet, so one is created and stored back
                    // before the first cut is added.
                    if (cutBeamByBeamData == null)
                    {
                        cutBeamByBeamData = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
                    }
                    CutBeamByBeamData cut = new CutBeamByBeamData();
                    cut.ModifiedObject = new ReferenceElement(beam2);
                    cut.CuttingObject = new ReferenceElement(beam1);
                    cut.IsWeld = false;
                    cut.CutPart = CutMethod.Surface;
                    cut.Orientation = CutOrientation.Parallel;
                    cut.PlaneOnCuttingObject = DistanceComparison.Closer;
                    cutBeamByBeamData.Add(cut);
                    // Once a beam-to-beam match is recorded, the plate branch is skipped, even if
                    // the main object is a contour plate.
                    continue;
                }
                ContourPlate plate = assembly.MainObject as ContourPlate;
                if (plate != null)
                {
                    List<PlateData> lastPlates = openModel.Connections[openModel.Connections.Count - 1].Plates;
                    // The next plate id follows the last plate's id, so a last Id of 7 gives 8.
                    // With no plates it starts at 1.
                    int lastplateGuid = lastPlates != null && lastPlates.Count > 0 ?
                        lastPlates[lastPlates.Count - 1].Id + 1 : 1;
                    PlateData element2 = AddPlate(openModel, plate, conDescriptor, ref lastplateGuid);
                    TeklaToOM.SetPlateForWeld(element2, value: true);
                    // A plate reached here without a start beam is still added and flagged for
                    // welding, but it gets no cut.
                    if (beam1 == null)
                    {
                        continue;
                    }

                    List<CutBeamByBeamData> cutBeamByBeamData = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;

                    if (cutBeamByBeamData == null)
                    {
                        cutBeamByBeamData = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
                    }
                    CutBeamByBeamData cut = new CutBeamByBeamData();
                    cut.ModifiedObject = new ReferenceElement(element2);
                    cut.CuttingObject = new ReferenceElement(beam1);
                    cut.IsWeld = false;
                    cut.CutPart = CutMethod.Surface;
                    cut.Orientation = CutOrientation.Parallel;
                    cut.PlaneOnCuttingObject = DistanceComparison.Closer;
                    cutBeamByBeamData.Add(cut);
                }
            }
        }
    }
}
