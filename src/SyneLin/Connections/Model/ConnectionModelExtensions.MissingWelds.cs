/*
 * Reports plate pairs in a connection model that lack a weld between them.
 * GetConnectedPlatesWithMissingWelds splits the model's plates into four groups: plates of
 * beam-only connected beams, plates of the other connected beams, plates marked MultipleOnBeam,
 * and the rest. From these groups it builds three sets of plate pairs. GetMissingWelds runs each
 * set, handing every pair to CollectMissingWelds together with the model's welds and fastener
 * grids. GetConnectionPoint separately returns the center of the bounding box of all parts for
 * substructure models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;

namespace SyneLin.Connections.Model
{
	public static partial class ConnectionModelExtensions
	{
		/// <summary>
		/// Gets the plates that are connected to a beam plate but without missing welds.
		/// The beam plates can be in a connected beam or in a multiple connection.
		/// </summary>
		/// <param name="model">Connection model.</param>
		public static IEnumerable<MissingWeldInfo> GetConnectedPlatesWithMissingWelds(this IConnectionModel model, double plateDistanceTolerance = 0.00001, double plateParallelTolerance = 0.00001)
		{
			// Without connected beams no pair sets are built, and an empty list is returned.
			if (!model.GetConnectedBeams().Any())
			{
				return new List<MissingWeldInfo>();
			}

			// Beams connected at BeamOnly level supply one group of beam plates. The Except below
			// gives the plates of every other connected beam.
			var beamOnlyConnectedBeamsMap = model.GetConnectedBeams().Where(cb => cb.Value.Level == BeamConnectionLevel.BeamOnly);
			var beamPlateMainIds = beamOnlyConnectedBeamsMap.SelectMany(cb => cb.Value.Component.Plates).ToList();

			var beamPlatesInMultipleConnectionMap = model.AllPlates.Values.Where(p => p.ConnectionLevel == PlateConnectionLevel.MultipleOnBeam);
			var beamPlateMainIdsInBeamInMultipleConnectionIds = model.GetConnectedBeams()
				.Except(beamOnlyConnectedBeamsMap).SelectMany(cb => cb.Value.Component.Plates).ToList();

			// These are the plates left after removing both beam-plate groups and the
			// MultipleOnBeam plates. MultipleOnBeam plates take part in none of the pair sets
			// below.
			var connectedPlatesWithoutBeamPlate =
				model.AllPlates.Values
					.Except(beamPlateMainIdsInBeamInMultipleConnectionIds)
					.Except(beamPlateMainIds)
					.Except(beamPlatesInMultipleConnectionMap)
					.ToList();

			// Each plate is paired with every later plate in the list, so each unordered pair
			// appears once. The range stops one short because the last plate has no later partner.
			// For plates A, B, C this yields (A,B), (A,C), (B,C); for zero or one plate it yields
			// none. A pair made of the same reference twice is skipped.
			var platesPairsToCheckWeldInMultipleConnection = Enumerable
				.Range(0, beamPlateMainIdsInBeamInMultipleConnectionIds.Count > 0 ? beamPlateMainIdsInBeamInMultipleConnectionIds.Count - 1 : 0)
				.Select(index => new { Index = index, Plate = beamPlateMainIdsInBeamInMultipleConnectionIds[index] })
				.SelectMany(x => beamPlateMainIdsInBeamInMultipleConnectionIds.Skip(x.Index + 1), (x, p) => new { x, p })
				.Where(pair => pair.x.Plate != pair.p)
				.Select(pair => (pair.x.Plate, pair.p));

			// This uses the same pairing scheme for the remaining plates, without the
			// identical-reference filter.
			var platesCombinationToCompareWeld = Enumerable
				.Range(0, connectedPlatesWithoutBeamPlate.Count > 0 ? connectedPlatesWithoutBeamPlate.Count - 1 : 0)
				.Select(index => new { Index = index, Plate = connectedPlatesWithoutBeamPlate[index] })
				.SelectMany(x => connectedPlatesWithoutBeamPlate.Skip(x.Index + 1), (x, p) => (x.Plate, p));

			// Every remaining plate is crossed with every plate from the connected beams, so
			// each plate-to-beam-plate pair is checked once.
			var platesPairsToCheckWeld = connectedPlatesWithoutBeamPlate
				.SelectMany(x => beamPlateMainIdsInBeamInMultipleConnectionIds.Concat(beamPlateMainIds), (x, p) => (x, p));

			// One weld collection and one grid collection are passed by ref to all three calls, so
			// a reassignment made by one call is seen by the next.
			ICollection<IWeld> allWelds = model.Welds.All;
			ICollection<IFastenerGrid> allBGrids = model.ConnectorGrids.Values;

			// Each pair set is enumerated inside its call. The results are joined in a different
			// order from the calls: multiple-connection, then beam-plate, then remaining-plate
			// pairs.
			var missingWeldInMultipleConnection = GetMissingWelds(platesPairsToCheckWeldInMultipleConnection, ref allWelds, ref allBGrids, plateDistanceTolerance, plateParallelTolerance);
			var missingWeldToCompareWeld = GetMissingWelds(platesCombinationToCompareWeld, ref allWelds, ref allBGrids, plateDistanceTolerance, plateParallelTolerance);
			var missingWeldForBeamPlate = GetMissingWelds(platesPairsToCheckWeld, ref allWelds, ref allBGrids, plateDistanceTolerance, plateParallelTolerance);
			return missingWeldInMultipleConnection.Concat(missingWeldForBeamPlate).Concat(missingWeldToCompareWeld);
		}

		public static IPoint3D GetConnectionPoint(this IConnectionModel model)
		{
			// Models that are not substructure models get this default-constructed point.
			IPoint3D connectionPoint = new Point3D();
			if (model is IConnInSubstructModel connInSubstructModel)
			{
				connectionPoint = connInSubstructModel.GetAllPartsBoundingBox().Center();
			}
			return connectionPoint;
		}


		/// <summary>
		/// Get a list of Missing welds.
		/// </summary>
		public static IEnumerable<MissingWeldInfo> GetMissingWelds(
			IEnumerable<(IPlate plate1, IPlate plate2)> platesPair,
			ref ICollection<IWeld> allWelds,
			ref ICollection<IFastenerGrid> allBgrids,
			double plateDistanceTolerance,
			double plateParallelTolerance,
			bool calculateAll_hollow_orUncoiled_Sections = false,
			bool checkMissingWeldsAlsoForSwappedPlatesPair = true)
		{
			// Results from every pair accumulate in this one list, which is returned once all
			// pairs are processed.
			IList<MissingWeldInfo> missingWeldInfos = new List<MissingWeldInfo>();

			IList<(ICompoundConnectionPart compoundConnectionPart, IPlate coilShellPlate)> coilPlatesToCalculate = new List<(ICompoundConnectionPart compoundConnectionPart, IPlate coilShellPlate)>();
			// One clipper is created per call and shared by all its pairs, with thread-safety
			// switched off.
			ClipperController clipper = new ClipperController(5d, 1e+08, false);
			clipper.SetThreadSafe(false);

			foreach ((IPlate plate1, IPlate plate2) in platesPair)
			{
				CollectMissingWelds(
					plate1,
					plate2,
					clipper,
					ref missingWeldInfos,
					ref allWelds,
					ref allBgrids,
					ref coilPlatesToCalculate,
					plateDistanceTolerance,
					plateParallelTolerance,
					calculateAll_hollow_orUncoiled_Sections);

				// With the default flag each pair is checked in both orders, so (A,B) is examined
				// as (A,B) and as (B,A).
				if (checkMissingWeldsAlsoForSwappedPlatesPair)
				{
					CollectMissingWelds(
						plate2,
						plate1,
						clipper,
						ref missingWeldInfos,
						ref allWelds,
						ref allBgrids,
						ref coilPlatesToCalculate,
						plateDistanceTolerance,
						plateParallelTolerance,
						calculateAll_hollow_orUncoiled_Sections);
				}
			}

			return missingWeldInfos;
		}
	}
}
