/*
 * Records notch cuts in the most recently added connection of the open model, one cutting part of
 * the descriptor's primary set at a time. For each part a predicate looks up a reference beam and
 * a cut beam among that connection's beams. When both are found, a cut-beam-by-beam entry links
 * them. Otherwise, if the cutting part is a contour plate, a plate flagged as a notch is created
 * and, when a reference beam exists, a cut entry is added that uses the plate's id. The
 * connection, with its beams and any plates, must already be in the model before this runs.
 */
using System.Collections.Generic;
using App.Singletons;
using CBFEM2019;
using SyneLin.OpenModel;
using PrideZa.Plugin;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.Descriptors;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Filtering.Categories;


namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
        public void AddBeamNotch(OpenModel openModel, SyneLin.OpenModel.Connection.ConnectionPoint connection,
            ConnectionDescriptor conDescriptor)
        {
            foreach (CuttingPartInfo b in conDescriptor.SetPrimaryObj)
            {
                BeamPredicate predicate = new BeamPredicate();
                predicate.Source = b;
                // Both lookups search only the last connection, so Connections must be non-empty
                // or the index of Count - 1 throws; Find gives null when no beam matches, which
                // picks the branch below.
                SyneLin.OpenModel.Connection.BeamData beamParent =
                    openModel.Connections[openModel.Connections.Count - 1].Beams.Find(predicate.IsReferenceBeam);
                SyneLin.OpenModel.Connection.BeamData beamCut =
                    openModel.Connections[openModel.Connections.Count - 1].Beams.Find(predicate.IsCutBeam);

                if (beamParent != null && beamCut != null)
                {
                    // beam by beam data
                    var beamByBeams = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                    // The list is created lazily and stored back on the connection, so later parts
                    // and the plate branch append to the same list.
                    if(beamByBeams == null)
                    {
                        beamByBeams = new List<SyneLin.OpenModel.Connection.CutBeamByBeamData>();
                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = beamByBeams;
                    }

                    SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeam = new SyneLin.OpenModel.Connection.CutBeamByBeamData();
                    cutBeamByBeam.BeamId = beamCut.Id;
                    cutBeamByBeam.ReferenceBeamId = beamParent.Id;
                    cutBeamByBeam.CutAnyway = false;
                    // The plate branch below repeats these cut settings: both planes, longitudinal
                    // orientation, distance ignored and CutAnyway off.
                    cutBeamByBeam.CutMethod = SyneLin.OpenModel.Connection.CutMethod.BothPlanes;
                    cutBeamByBeam.CutOrientation = SyneLin.OpenModel.Connection.CutOrientation.Longitudinal;
                    cutBeamByBeam.Distance1Comparison = SyneLin.OpenModel.Connection.DistanceComparison.Ignored;

                    beamByBeams.Add(cutBeamByBeam);
                }
                else
                {
                    // The as-cast gives null for any part that is not a contour plate, and then
                    // nothing at all is recorded for this part.
                    ContourPlate cp = predicate.Source.CuttingPart as ContourPlate;
                    if(cp != null)
                    {
                        int cpCount = 0;
                        if(openModel.Connections[openModel.Connections.Count - 1].Plates != null && openModel.Connections[openModel.Connections.Count - 1].Plates.Count > 0)
                        {
                            // The next id follows the last plate's Id rather than the plate count,
                            // for example a last Id of 4 gives 5, while a null or empty plate list
                            // starts at 1.
                            cpCount = openModel.Connections[openModel.Connections.Count - 1].Plates[openModel.Connections[openModel.Connections.Count - 1].Plates.Count - 1].Id + 1;
                        }
                        else
                        {
                            cpCount = 1;
                        }

                        SyneLin.OpenModel.Connection.PlateData plate = CreatePlateData(openModel, cp, conDescriptor, ref cpCount);

                        plate.Notch = true;
                        // The plate is already created and flagged as a notch at this point, so a
                        // part without a reference beam still leaves a plate but gets no cut
                        // entry.
                        if (beamParent == null)
                        {
                            continue;
                        }

                        // beam by beam data
                        var beamByBeams = openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams;
                        if(beamByBeams == null)
                        {
                            beamByBeams = new List<SyneLin.OpenModel.Connection.CutBeamByBeamData>();
                            openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = beamByBeams;
                        }

                        SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeam = new SyneLin.OpenModel.Connection.CutBeamByBeamData();
                        // The new plate's id, not a beam id, is stored as the cut item, so the
                        // notch plate is what gets cut by the reference beam.
                        cutBeamByBeam.BeamId = plate.Id;
                        // This branch is also reached when the reference beam was found but the
                        // cut beam was not; with no reference beam no cut is recorded above.
                        cutBeamByBeam.ReferenceBeamId = beamParent.Id;
                        cutBeamByBeam.CutAnyway = false;
                        cutBeamByBeam.CutMethod = SyneLin.OpenModel.Connection.CutMethod.BothPlanes;
                        cutBeamByBeam.CutOrientation = SyneLin.OpenModel.Connection.CutOrientation.Longitudinal;
                        cutBeamByBeam.Distance1Comparison = SyneLin.OpenModel.Connection.DistanceComparison.Ignored;

                        beamByBeams.Add(cutBeamByBeam);
                    }
                }                
            }
        }
    }
}
