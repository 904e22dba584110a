/*
 * Builds a poly beam whose profile string matches no catalog profile as a plate through
 * ProcessPlateBeam. When the descriptor lists a column with the beam's name and the model's last
 * connection holds a beam of that name, it marks the plate negative and has that beam cut it by
 * surface.
 */
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaShared.Descriptors;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		private void AddBeamCuts(OpenModel teklaModel, PolyBeam beam, ConnectionDescriptor descriptor, ref int numSkipped)
		{
			LibraryProfileItem profileItem = new LibraryProfileItem();
			profileItem.Select(beam.Profile.ProfileString);
			// Only unknown profiles go on; a beam with a catalog profile adds nothing here.
			if (profileItem.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
			{
				var plate = ProcessPlateBeam(teklaModel, beam, descriptor, ref numSkipped);
				var column = descriptor.Columns.Find(c => c.Name == beam.Name);
				if (column != null)
				{
					// Reads the last connection in the list, so Connections must not be empty at
					// this point.
					var lastConnection = teklaModel.Connections[teklaModel.Connections.Count - 1];
					var beamData = lastConnection.Beams.Find(b => b.Name == column.Name);
					if (beamData != null)
					{
						plate.IsNegativeObject = true;
						List<CutBeamByBeamData> CutBeamsByBeam = lastConnection.CutBeamByBeams;
						// Creates and attaches the cut list when it is missing, so the new cut is
						// kept on the connection.
						if (CutBeamsByBeam == null)
						{
							List<CutBeamByBeamData> newCuts;
							lastConnection.CutBeamByBeams = newCuts = new List<CutBeamByBeamData>();
							CutBeamsByBeam = newCuts;
						}
						CutBeamByBeamData CutStiffenerByBeam = new CutBeamByBeamData();
						// The plate is the object being modified and the matched column beam is
						// the cutter.
						CutStiffenerByBeam.ModifiedObject = new ReferenceElement(plate);
						CutStiffenerByBeam.CuttingObject = new ReferenceElement(beamData);
						CutStiffenerByBeam.IsWeld = false;
						CutStiffenerByBeam.CutMethod = CutMethod.Surface;
						CutStiffenerByBeam.Orientation = CutOrientation.Parallel;
						CutStiffenerByBeam.PlaneOnCuttingObject = DistanceComparison.Closer;
						CutsBeamsAdd(CutBeamsByBeam, CutStiffenerByBeam);
					}
				}
			}
		}

		private static void CutsBeamsAdd(List<CutBeamByBeamData> cuts, CutBeamByBeamData cut)
		{
			cuts.Add(cut);
		}
	}
}
