/*
 * Builds one connection into the open Tekla model. The user first picks the connection's position.
 * Beams, cuts, fittings, welds, boolean parts, plates and bolt grids from the matching
 * ConnectionData are then fetched as Tekla objects through the shared IExportContext and mostly
 * inserted, and the model is committed at the end. The context carries state between these steps:
 * the picked position, the current OpenModel and the current connection data are set before any
 * object lookups run.
 */
using SyneLin.OpenModel.Connection;
using System;
using System.Linq;
using SyneLin.OpenModel;
using PrideZa.Plugin.ConversionTables;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

using TeklaPoint = Tekla.Structures.Geometry3d.Point;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	/// <summary>
	/// Export data from data provider input tran
	/// </summary>
	internal class GeneralConectionExporter : IConnectionExporter
	{
		private readonly IExportContext context;

		public GeneralConectionExporter(IExportContext context)
		{
			this.context = context;
		}

		/// <summary>
		/// Requires a live connection to Tekla. The picked point is stored in the context as the
		/// new position; a null pick throws.
		/// </summary>
		private void SelectPositionOfConnection(ConnectionPoint connection)
		{
			if (!context.Model.GetConnectionStatus())
			{
				throw new InvalidOperationException("There is no initialized global model!!! Call function SetUpGlobalCoordSystemOfTeklaModel.");
			}
			TeklaPoint unTransCurrPosition = new Picker().PickPoint("Pick the position of connection '" + connection.Name + "'");

			if (unTransCurrPosition == null)
			{
				throw new InvalidOperationException("Current position is null!!!");
			}

			context.SetNewPosition(unTransCurrPosition);
		}

		/// <param name="openModel">loaded model</param>
		public void ModelConnection(OpenModel openModel, ConnectionPoint connection)
		{
			// The pick runs before any state is set or object inserted, so a failed pick throws
			// before the model changes.
			SelectPositionOfConnection(connection);
			context.CurrentOpenModel = openModel;
			var connectionData = openModel.Connections
				.FirstOrDefault(i => i.ConNo == connection.Id);
			context.SetCurrentConnectionData(connectionData);
			// Lazily maps the in-model beams of the connection data to member ids through
			// UnMarkShiftedSystem.GetId; it is re-evaluated for each member at the condition below
			// and is null when no ConnectionData has a ConNo equal to connection.Id.
			var beams = connectionData?.Beams.Where(b => b.IsInModel())?.Select(n => context.CurrentOpenModel.GetMember1DofId(UnMarkShiftedSystem.GetId(n.OriginalModelId)));
			foreach (var member1D in connection.ConnectedMembers)
			{
				var objOfModel = context.CurrentOpenModel.GetMember1DofId(UnMarkShiftedSystem.GetId(member1D.MemberId));
				Beam member = context.GetTeklaStructureObject<Beam>(objOfModel);

				if (member != null)
				{
					// Members listed among the connection data's in-model beams only get the
					// marker class; every other connected member is inserted.
					bool? condition = beams?.Any(n => n == objOfModel);
					if (condition ?? false)
					{
						member.Class = "Element required for connection";
					}
					else
					{
						bool ret = member.Insert();
					}
					context.CleanCache();
				}
			}

			if (connectionData != null)
			{
				foreach (var b in connectionData.Beams)
				{
					foreach (var cut in b.Cuts.EnsureNotNull())
					{
						var temp = context.GetTeklaStructureObject<TeklaPoint>(cut.PlanePoint);
						var girdNumber = context.GetTeklaStructureObject<Beam>(b);
						var points = girdNumber.GetCenterLine(false);

						var system = girdNumber.GetCoordinateSystem();
						Point startNumber = points[0] as Point;
						Point endNumber = points[points.Count - 1] as Point;
						double beamLenght = Distance.PointToPoint(startNumber, endNumber);
						double firstDirLegth = Distance.PointToPoint(startNumber, temp);
						double sectondDirLegth = Distance.PointToPoint(temp, endNumber);


						// A plane point farther than the beam length from either centerline end
						// lies outside the beam; e.g. length 6000 with distances 6500 and 500
						// triggers an extra fitting.
						if (firstDirLegth > beamLenght || sectondDirLegth > beamLenght)
						{
							var direction = system.AxisX;
							var length = direction.GetLength();

							// The beam's X axis is flipped when needed so it points the same way
							// as the cut normal, and the fitting's offset is 0.1 larger than the
							// cut's.
							if (direction.Dot(new Vector(cut.NormalVector.X, cut.NormalVector.Y, cut.NormalVector.Z)) < 0)
							{
								direction *= -1;
							}
							var newCut = new CutData()
							{
								Direction = cut.Direction,
								Offset = cut.Offset + 0.1,
								PlanePoint = cut.PlanePoint,
								NormalVector = new SyneLin.OpenModel.Geometry3D.Vector3D()
								{
									X = direction.X,
									Y = direction.Y,
									Z = direction.Z
								}
							};

							var cutFitting = context.GetTeklaStructureObject<Fitting>(newCut);
							if (cutFitting != null)
							{
								var fitting = cutFitting;
								fitting.Father = girdNumber;
								bool inserted = fitting.Insert();
							}
						}

						// The cut plane is added for every cut, whether or not a fitting was added
						// above.
						var teklaObj = context.GetTeklaStructureObject<CutPlane>(cut);
						if (teklaObj != null)
						{
							var cutPart = teklaObj;
							cutPart.Father = girdNumber;
							cutPart.Insert();
						}
					}
				}

				GetTeklaWelds(connectionData);

				foreach (var cutBeam in connectionData.CutBeamByBeams)
				{
					var booleanPart = context.GetTeklaStructureObject<BooleanPart>(cutBeam);
					// A boolean part whose identifier is already valid is not inserted again.
					var booleanAlreadyCreated = booleanPart != null && booleanPart.Identifier.IsValid();

					if (booleanPart != null)
					{
						var cutPart = booleanPart;
						if (booleanAlreadyCreated == false)
						{
							bool inserted = cutPart.Insert();
						}
					}
				}
			}

			// Plates and bolt grids also run when connectionData is null; the null-conditional
			// counts make their loops run zero times.
			GetTeklaPlates(connectionData);
			GetTeklaBoltGroups(connectionData);
			// All inserts above become part of the model only after this commit.
			bool committed = context.Model.CommitChanges();
		}

		private void GetTeklaPlates(ConnectionData connectionData)
		{
			var plates = connectionData?.Plates;
			for (var i = 0; i < plates?.Count; i++)
			{
				var plateData = plates[i];
				var cp = context.GetTeklaStructureObject<ContourPlate>(plateData);
				if (cp != null)
				{
					// Only plates carrying the same marker class that is set on connection members
					// are inserted.
					if (cp.Class == "Element required for connection")
					{
						cp.Insert();
					}
				}
			}
		}

		private void GetTeklaWelds(ConnectionData connectionData)
		{
			// Called only after the null check in ModelConnection, so connectionData is not null
			// here.
			var welds = connectionData.Welds;
			for (var i = 0; i < welds?.Count; i++)
			{
				var weldData = welds[i];
				var w = context.GetTeklaStructureObject<Weld>(weldData);
				if (w != null)
				{
					var wi = w;
					bool inserted = wi.Insert();
				}
			}

			// Each cut-beam entry is also offered to the context as a weld, besides being a
			// boolean part.
			var cutsBeam = connectionData.CutBeamByBeams;
			for (var i = 0; i < cutsBeam?.Count; i++)
			{
				var cutBeamData = cutsBeam[i];
				var w = context.GetTeklaStructureObject<Weld>(cutBeamData);
				if (w != null)
				{
					var wi = w;
					bool inserted = wi.Insert();
				}
			}
		}

		private void GetTeklaBoltGroups(ConnectionData connectionData)
		{
			var bGrid = connectionData?.BoltGrids;

			for (var i = 0; i < bGrid?.Count; i++)
			{
				var boltGridData = bGrid[i];
				var bg = context.GetTeklaStructureObject<BoltGroup>(boltGridData);
			}
		}

	}
}
