/*
 * Handles Tekla parts whose profile the catalog reports as PROFILE_UNKNOWN by turning them into
 * plate data and, when possible, recording a cut of a connection member by that plate. The Beam
 * and PolyBeam methods run the same steps. A conversion state object holds the part so its
 * IsCurrentPart predicate can pick the matching descriptor element. A search context then holds
 * that element so its IsCutMember predicate can find the beam to cut. Both methods write to the
 * last entry of model.Connections, so a connection must already exist before either is called.
 */
namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		private void AddBeamCuts(SyneLin.OpenModel.OpenModel model, global::Tekla.Structures.Model.Beam beam, PrideZa.TeklaShared.Descriptors.ConnectionDescriptor descriptor, ref int idCounter)
		{
			BeamConversionState state = new BeamConversionState();
			state.Beam2 = beam;
			global::Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem = new global::Tekla.Structures.Catalogs.LibraryProfileItem();
			// The lookup uses the part's profile string, and only profiles the catalog reports as
			// unknown continue; catalog profiles get no plate or cut here.
			libraryProfileItem.Select(state.Beam2.Profile.ProfileString);
			if (libraryProfileItem.ProfileItemType == global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
			{
				BeamPlateSearchContext context = new BeamPlateSearchContext();
				// CreatePlateData runs before either lookup, so it is called and receives
				// idCounter by reference even when no cut ends up being recorded.
				SyneLin.OpenModel.Connection.PlateData plateData = CreatePlateData(model, state.Beam2, descriptor, ref idCounter);
				// The first descriptor element accepted by IsCurrentPart becomes the reference;
				// with no match the method ends after the plate has been created.
				context.Reference = descriptor.Elements.Find(new System.Predicate<App.Singletons.CuttingPartInfo>(state.IsCurrentPart));
				if (context.Reference != null)
				{
					// Only the most recently added connection is searched; on an empty Connections
					// list this index throws.
					SyneLin.OpenModel.Connection.BeamData beamData = model.Connections[model.Connections.Count - 1].Beams.Find(new System.Predicate<SyneLin.OpenModel.Connection.BeamData>(context.IsCutMember));
					if (beamData != null)
					{
						// The plate is flagged as negative only on this path, where a matching
						// beam was found and a cut is recorded for it.
						plateData.IsNegativeObject = true;
						System.Collections.Generic.List<SyneLin.OpenModel.Connection.CutBeamByBeamData> list = model.Connections[model.Connections.Count - 1].CutBeamByBeams;
						// CutBeamByBeams may be null on a fresh connection; the new list is stored
						// back so later calls append to the same list.
						if (list == null)
						{
							list = new global::System.Collections.Generic.List<global::SyneLin.OpenModel.Connection.CutBeamByBeamData>();
							model.Connections[model.Connections.Count - 1].CutBeamByBeams = list;
						}
						// The plate is the cutting object and the found beam is the modified one,
						// cut without a weld using the bounding method, parallel orientation and
						// the closer plane.
						SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeamData = new global::SyneLin.OpenModel.Connection.CutBeamByBeamData();
						cutBeamByBeamData.CuttingObject = new global::SyneLin.OpenModel.ReferenceElement(plateData);
						cutBeamByBeamData.ModifiedObject = new global::SyneLin.OpenModel.ReferenceElement(beamData);
						cutBeamByBeamData.IsWeld = false;
						cutBeamByBeamData.CutPart = global::SyneLin.OpenModel.Connection.CutMethod.Bounding;
						cutBeamByBeamData.Orientation = global::SyneLin.OpenModel.Connection.CutOrientation.Parallel;
						cutBeamByBeamData.PlaneOnCuttingObject = global::SyneLin.OpenModel.Connection.DistanceComparison.Closer;
						list.Add(cutBeamByBeamData);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors AddBeamCuts for polybeams, so a change to either method's steps or cut settings
		/// needs the same change in the other.
		/// </summary>
		private void AddPolyBeamCuts(SyneLin.OpenModel.OpenModel model, global::Tekla.Structures.Model.PolyBeam polyBeam, PrideZa.TeklaShared.Descriptors.ConnectionDescriptor descriptor, ref int idCounter)
		{
			PolyBeamConversionState state = new PolyBeamConversionState();
			state.PolyBeam2 = polyBeam;
			global::Tekla.Structures.Catalogs.LibraryProfileItem libraryProfileItem = new global::Tekla.Structures.Catalogs.LibraryProfileItem();
			libraryProfileItem.Select(state.PolyBeam2.Profile.ProfileString);
			if (libraryProfileItem.ProfileItemType == global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN)
			{
				PolyBeamPlateSearchContext context = new PolyBeamPlateSearchContext();
				SyneLin.OpenModel.Connection.PlateData plateData = CreatePlateData(model, state.PolyBeam2, descriptor, ref idCounter);
				context.Reference = descriptor.Elements.Find(new System.Predicate<App.Singletons.CuttingPartInfo>(state.IsCurrentPart));
				if (context.Reference != null)
				{
					SyneLin.OpenModel.Connection.BeamData beamData = model.Connections[model.Connections.Count - 1].Beams.Find(new System.Predicate<SyneLin.OpenModel.Connection.BeamData>(context.IsCutMember));
					if (beamData != null)
					{
						plateData.IsNegativeObject = true;
						System.Collections.Generic.List<SyneLin.OpenModel.Connection.CutBeamByBeamData> list = model.Connections[model.Connections.Count - 1].CutBeamByBeams;
						if (list == null)
						{
							list = new global::System.Collections.Generic.List<global::SyneLin.OpenModel.Connection.CutBeamByBeamData>();
							model.Connections[model.Connections.Count - 1].CutBeamByBeams = list;
						}
						SyneLin.OpenModel.Connection.CutBeamByBeamData cutBeamByBeamData = new global::SyneLin.OpenModel.Connection.CutBeamByBeamData();
						cutBeamByBeamData.CuttingObject = new global::SyneLin.OpenModel.ReferenceElement(plateData);
						cutBeamByBeamData.ModifiedObject = new global::SyneLin.OpenModel.ReferenceElement(beamData);
						cutBeamByBeamData.IsWeld = false;
						cutBeamByBeamData.CutPart = global::SyneLin.OpenModel.Connection.CutMethod.Bounding;
						cutBeamByBeamData.Orientation = global::SyneLin.OpenModel.Connection.CutOrientation.Parallel;
						cutBeamByBeamData.PlaneOnCuttingObject = global::SyneLin.OpenModel.Connection.DistanceComparison.Closer;
						list.Add(cutBeamByBeamData);
					}
				}
			}
		}
	}
}
