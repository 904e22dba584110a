/*
 * Answers two yes/no questions about a pair of beams during conversion. The first asks whether the
 * newest OpenModel connection records one beam cut by the other with a given weld flag. The second
 * asks whether an Advance Steel weld point covers both beams. The first reads only the passed
 * OpenModel, the second only the connectionDescriptor field.
 */
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.Connection.SaveLoadData;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.BimApiLink.Converter.Conversion;
using PrideZa.BimApiLink.Extensions;
using PrideZa.Diagnostics;
using PrideZa.Plugin.Utilities;
using PrideZa.Plugin.Utilities.Converter.ModelExtensions;
using PrideZa.Plugin.Utilities.ModelExtensions;
using PrideZa.Plugin.Utilities.ModelIdeaDesigns;
using MathNet.Spatial.Euclidean;
using OMath = MathNet.Spatial.Euclidean.Point3D;
using System.Collections.Generic;
using PrideZa.AdvanceSteelPlugin.Commands;
using PrideZa.AdvanceSteelPlugin.FE_Elements;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToLORDEREL
	{
		#region private methods

		/// <summary>
		/// Only the last entry of openModel.Connections is searched, so the list must hold at least
		/// one connection; direction matters, with mainBeam as the cut beam and secondaryBeam as
		/// the cutting one.
		/// </summary>
		private bool AreBeamsCutBetween(BeamData mainBeam, BeamData secondaryBeam, bool isWeld, OpenModel openModel)
		{
			foreach (CutBeamByBeamData cutBeamByBeamData in openModel.Connections[openModel.Connections.Count - 1]
				.CutBeamByBeams)
			{
				CutBeamByBeamData cbb = cutBeamByBeamData;
				BeamData beamData = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(
					(BeamData x) => x.Id == cbb.ModifiedObject.Id);
				BeamData beamData2 = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(
					(BeamData x) => x.Id == cbb.CuttingObject.Id);

				// Both ids must resolve to beams of that connection, so a cut record naming a beam
				// absent from it is skipped even when its id matches.
				if (beamData != null && beamData.Id == mainBeam.Id && beamData2 != null
					&& beamData2.Id == secondaryBeam.Id)
				{
					// A matching pair with the other weld flag does not end the search, since a
					// later record may still match.
					if (cbb.IsWeld == isWeld)
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool HasWeldBetweenBeams(Beam primary, Beam secondary)
		{
			foreach (WeldPoint item in connectionDescriptor.WeldPoints)
			{
				// Only weld points flagged as end markers are checked for the beams they cover.
				if (!item.EndMarker)
				{
					continue;
				}

				UserAutoConstructionObject advanceSteelObject =
					item.DatabaseObject as UserAutoConstructionObject;
				if (advanceSteelObject == null)
				{
					continue;
				}

				IEnumerable<ObjectId> selectedObjectsIds = advanceSteelObject.GetSelectedObjectsInPlates();
				bool foundMainBeam = false;
				bool foundSecondaryBeam = false;
				foreach (ObjectId selectedBeamId in selectedObjectsIds)
				{
					if (selectedBeamId.GetObject().Handle.Value ==
						primary.Handle.Value)
					{
						foundMainBeam = true;
					}

					// With a null secondary this flag stays false, so the method returns false.
					if (secondary != null && selectedBeamId.GetObject().Handle.Value ==
						secondary.Handle.Value)
					{
						foundSecondaryBeam = true;
					}
				}

				if (foundMainBeam && foundSecondaryBeam)
				{
					return true;
				}
			}

			return false;
		}

		#endregion
	}
}
