using System.Collections.Generic;
using CI.Geometry3D;
using System;
using SyneLin.Connections.Structure;
using SyneLin.OpenModel.Material;
using SyneLin.Connections.Wrapper;
using System.Windows.Media.Media3D;
using PrideZa.ConDesignProposer.Common;
using System.Linq;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections.Model
{
	public static partial class ConnectionModelExtensions
	{
		/// <summary>
		/// Moves model by vector
		/// </summary>
		/// <param name="model"></param>
		/// <param name="vector"></param>
		public static void MoveModel(this IConnectionModel model, System.Windows.Media.Media3D.Vector3D vector)
		{
			// Welds, plates and blocks use the CI.Geometry3D vector; grids, members and the
			// coordinate system origins use the WPF vector.
			var move = new CI.Geometry3D.Vector3D(vector.X, vector.Y, vector.Z);
			// weld line points
			for (int i = model.Welds.Count - 1; i >= 0; i--)
			{
				KeyValuePair<int, IWeld> weld = model.Welds.ElementAt(i);
				var weldWrapper = weld.Value;
				var line = weldWrapper.Line;
				line.P1 += move;
				line.P2 += move;
				// The line is assigned back so the change is written through Line.
				weldWrapper.Line = line;
			}
			// move beams
			foreach (var beam in model.Beams)
			{
				var b = beam.Value;
				b.TransformByMatrix(vector);
			}
			// move fastener grids
			foreach (var grid in model.ConnectorGrids)
			{
				var gridWrapper = grid.Value;
				Point3D origin = gridWrapper.LCS.Origin.ToMediaPoint();
				// Only the grid's origin moves; its axes are kept, so the move is a pure
				// translation.
				origin = Point3D.Add(origin, vector);
				((Matrix44)gridWrapper.LCS).SetOrigin(origin);
			}
			// move plates
			foreach (var conPart in model.Parts.Values)
			{
				// Exact type test, so subclasses of Plate are not moved.
				if (conPart.GetType() == typeof(Plate))
				{
					Plate plate = conPart as Plate;
					Point3D center = plate.LocalCoordinateSystem.Origin.ToPoint3D();
					// The Origin point is moved along with the coordinate system origin.
					plate.Origin.Add(move);
					center = Point3D.Add(center, vector);
					((Matrix44)plate.LocalCoordinateSystem).SetOrigin(center);
					// Cleared after the move so that stale geometry is not reused.
					plate.Geometry = null;
				}
			}
			// move concrete blocks
			foreach (var blockWrapper in model.ConcreteBlocks)
			{
				var block = blockWrapper.Value;
				Point3D center = block.LCS.Origin.ToMediaPoint();
				block.Origin.Add(move);
				center = Point3D.Add(center, vector);
				((Matrix44)block.LCS).SetOrigin(center);
			}
		}

		/// <summary>
		/// Gets a list of <see cref="IFastenerGrid"/> that are connecting the plate. Gussets are also included.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="plate"></param>
		/// <returns></returns>
		public static System.Collections.Generic.IEnumerable<IFastenerGrid> GetConnectorGridByPlate(this IConnectionModel model, IPlate plate)
		{
			var connectorGrids = new List<IFastenerGrid>();

			foreach (var grid in model.ConnectorGrids.Values)
			{
				// For gusset, connecting and fin plates any part of the grid may be owned by the
				// plate. Otherwise only the first part counts, so a grid whose first part belongs
				// to another plate is skipped even if a later part belongs to this one.
				if (plate.Assembly is TimberGussetPlateWrp || plate.Assembly is TimberConnectingPlateWrp || plate.Assembly is FinPlateParamWrp)
				{
					if (grid.ConnectedParts.Any(p => Object.ReferenceEquals(p.Plate, plate)))
					{
						connectorGrids.Add(grid);
					}
				}
				else if (Object.ReferenceEquals(grid.ConnectedParts[0].Plate, plate))
				{
					connectorGrids.Add(grid);
				}
			}

			// Returns null, not an empty sequence, when nothing matches, so callers must
			// null-check. GetFastenerGridsOnBeam returns an empty list instead.
			if (connectorGrids.Count == 0)
				return null;
			else
				return connectorGrids;
		}
		public static System.Collections.Generic.IEnumerable<IFastenerGrid> GetConnectorGridsConnectingThePlate(this IConnectionModel model, IPlate plate)
		{
			var connectorGrids = new List<IFastenerGrid>();

			foreach (var grid in model.ConnectorGrids.Values)
			{
				foreach (var connector in grid.ConnectedParts)
				{
					if (ReferenceEquals(connector.Plate, plate))
					{
						connectorGrids.Add(grid);
						break;
					}
				}
			}

			if (!connectorGrids.Any())
				return null;

			return connectorGrids;
		}

		/// <summary>
		/// Checks whether in connection bolts or welds are connecting a beam. Either the beam is an owner
		/// of a connector-grid or the beam is in its substructure and the welds
		/// belong to the beam.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="beam"></param>
		/// <returns></returns>
		public static System.Collections.Generic.IEnumerable<IFastenerGrid> GetFastenerGridsOnBeam(this IConnectionModel model, IConnectedBeam beam)
		{
			var grids = new List<IFastenerGrid>();
			// beam can be a part of substructure
			IConnectedBeam parent = ((beam as MemberInSubstructure) != null) ? (beam as MemberInSubstructure).OriginalMember : null;
			foreach (var grid in model.ConnectorGrids.Values)
			{
				foreach (var gridPart in grid.ConnectedParts)
				{
					// The grid part is owned by a plate, and that plate's owner is the member
					// being compared.
					var owner = gridPart.Plate?.Assembly;
					if (owner != null)
					{
						if (ReferenceEquals(owner, beam) || ReferenceEquals(owner, parent))
						{
							grids.Add(grid);
							break;
						}
					}
				}
			}

			return grids;
		}

		/// <summary>
		/// Gets the plates joined by each connector, keyed by the connector id.
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static IDictionary<int, System.Collections.Generic.IList<IPlate>> GetFastenerPlates(this IConnectionModel model)
		{
			var gridPlatesDict = new Dictionary<int, System.Collections.Generic.IList<IPlate>>();
			foreach (var grid in model.ConnectorGrids.Values)
			{
				var plates = new List<IPlate>();
				foreach (var gridPart in grid.ConnectedParts)
				{
					plates.Add(gridPart.Plate);
				}

				foreach (var conn in grid.Fasteners)
				{
					// Throws if two grids list the same connector Id. Every connector of one
					// grid shares a single plate list instance, so changing the list for one
					// connector changes it for all of them.
					gridPlatesDict.Add(conn.Id, plates);
				}
			}

			return gridPlatesDict;
		}

		/// <summary>
		/// Temperature for weld based on its connected plates
		/// </summary>
		/// <param name="connectionModel"></param>
		/// <param name="connectedPlates"></param>
		/// <param name="temp"></param>
		/// <returns></returns>
		public static double GetBoltWeldTemperatureFromConnectedPlatesTemperatureComponents(IConnectionModel connectionModel, System.Collections.Generic.IList<IPlate> connectedPlates, double temp)
		{
			// Without temperature components the passed-in temp is returned unchanged. With any
			// component, the result restarts at 0 and becomes the highest temperature among
			// components that touch any connected plate. If none touch, it stays 0, not the input.
			if (connectionModel.TemperatureComponents.Count() > 0)
			{
				temp = 0;
				foreach (var tempComponent in connectionModel.TemperatureComponents.Values)
				{
					foreach (var plate in connectedPlates)
					{
						foreach (var connectionPart in tempComponent.TemperatureParts)
						{
							if (connectionPart is IConnectedBeam beam)
							{
								// A member component matches when its original construction owns
								// the plate. A plate component matches only when it is that same
								// plate instance.
								if (beam.ConstructionOriginal.Plates.Contains(plate) && tempComponent.Temperature > temp)
									temp = tempComponent.Temperature;
							}
							else if (connectionPart is IPlate plateComp)
							{
								if (plateComp == plate)
								{
									if (tempComponent.Temperature > temp)
										temp = tempComponent.Temperature;
								}
							}
						}
					}
				}
				return temp;
			}
			return temp;
		}
	}
}
