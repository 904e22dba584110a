/*
 * Copies calculated load cases into a connection data contract. UpdateLoadingCmdParam carries the
 * target data, the connection model used to resolve beams, the load cases, and a DataRecords list.
 * UpdateLoading turns each case into a LoadEffectData in data.Loads and each of its segment forces
 * into an InternalForcesData in data.Forces. Any percentage forces go into data.ForcesPercentage.
 * Each write is also appended to DataRecords as an update-or-insert record, so the list mirrors
 * every change made to data.
 */
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public class UpdateLoadingCmdParam
	{
		public List<WsDataRecord> DataRecords { get; set; }
		public ConnectionDataContract Data { get; set; }
		public IConnectionModel ConnectionModel { get; set; }

		public List<CalcCaseData> LoadCases { get; set; }
		public List<InternalForcesData> LoadingPattern { get; set; }
		public List<InternalForcesData> LoadingPercentagePattern { get; set; }
	}

	public class UpdateLoadingCommand
	{
		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			// The parameter must be an UpdateLoadingCmdParam; any other type becomes null here,
			// and UpdateLoading then fails on its first member access.
			UpdateLoadingCmdParam attributes = parameter as UpdateLoadingCmdParam;
			UpdateLoading(attributes);
		}



		/// <summary>
		/// Data, LoadCases, DataRecords and ConnectionModel must be non-null. The method returns
		/// true on every path that completes, and failures surface only as exceptions.
		/// </summary>
		public bool UpdateLoading(UpdateLoadingCmdParam loading)
		{
			ConnectionDataContract data = loading.Data;

			// Force ids restart at 1 on every call, so entries already in Forces with those ids
			// are replaced, not appended after.
			int forcesId = 1;
			foreach (var loadCase in loading.LoadCases)
			{
				LoadEffectData loadEffect = new LoadEffectData()
				{
					InternalForces = new List<int>(),
					Id = loadCase.Id
				};
				// An empty name falls back to the id, so case 5 named "" gets the name "5". A null
				// name is not equal to string.Empty and stays null.
				loadEffect.Name = loadCase.Name == string.Empty ? loadCase.Id.ToString() : loadCase.Name;
				loadEffect.Description = loadCase.Id.ToString();
				loadEffect.Purpose = loadCase.Purpose;
				data.Loads.Add(loadCase.Id, loadEffect);
				loading.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.rdeUpdateOrInsert,
					Id = loadCase.Id,
					Type = TypeIdent.cnLoads.ToString(),
					Value = loadEffect
				});


				// Remembers the first id used by this case so the percentage entries can reuse the
				// same range.
				int tmpForceId = forcesId;
				foreach (var forcesOnSegment in loadCase.ForcesOnSegments)
				{
					var inputForces = new InternalForcesData();
					inputForces.Id = forcesId;
					IConnectedBeam memberAcc;
					// An unknown segment id aborts the whole update. Entries written before this
					// point stay in data and DataRecords.
					if (!loading.ConnectionModel.Beams.TryGetValue(forcesOnSegment.BeamSegmentId, out memberAcc))
					{
						throw new System.Exception($"Member with ID {forcesOnSegment.BeamSegmentId} not found");
					}
					// The stored beam id is the member's OperationId, not the segment id used for
					// the lookup.
					inputForces.BeamId = memberAcc.OperationId;
					inputForces.LoadId = loadCase.Id;
					// Position 0 marks the beginning of the beam; any other position counts as the
					// end.
					inputForces.IsBegin = forcesOnSegment.Position == 0;
					inputForces.N = forcesOnSegment.N;
					// The shear forces Qz and Qy map to Vz and Vy.
					inputForces.Vz = forcesOnSegment.Qz;
					inputForces.Vy = forcesOnSegment.Qy;
					inputForces.My = forcesOnSegment.My;
					inputForces.Mz = forcesOnSegment.Mz;
					inputForces.Mx = forcesOnSegment.Mx;

					// The entry is replaced or added, so a rerun with the same ids overwrites the
					// earlier forces.
					if (data.Forces.ContainsKey(forcesId))
						data.Forces[forcesId] = inputForces;
					else
						data.Forces.Add(forcesId, inputForces);

					// Links the force to its load effect by id.
					loadEffect.InternalForces.Add(forcesId);
					loading.DataRecords.Add(new WsDataRecord()
					{
						Action = WsDataRecordAction.rdeUpdateOrInsert,
						Id = forcesId,
						Type = TypeIdent.cnIForces.ToString(),
						Value = inputForces
					});

					forcesId++;
				}

				// Rewind so the n-th percentage entry gets the same id as the n-th absolute entry,
				// e.g. both start at 1 for the first case; the next case goes on after both.
				int nextForceId = forcesId;
				forcesId = tmpForceId;
				if (loadCase.ForcesPercentageOnSegments?.Count > 0)
				{
					foreach (var forcesOnSegment in loadCase.ForcesPercentageOnSegments)
					{
						// create it or get it
						var inputForces = new InternalForcesData();
						// Unlike the absolute forces, an existing percentage object is reused and
						// changed in place, not replaced with a new one.
						if (data.ForcesPercentage.ContainsKey(forcesId))
							inputForces = data.ForcesPercentage[forcesId];

						inputForces.Id = forcesId;
						IConnectedBeam memberAcc;
						if (!loading.ConnectionModel.Beams.TryGetValue(forcesOnSegment.BeamSegmentId, out memberAcc))
						{
							throw new System.Exception($"Member with ID {forcesOnSegment.BeamSegmentId} not found");
						}
						inputForces.BeamId = memberAcc.OperationId;
						inputForces.LoadId = loadCase.Id;
						inputForces.IsBegin = forcesOnSegment.Position == 0;
						inputForces.N = forcesOnSegment.N;
						inputForces.Vz = forcesOnSegment.Qz;
						inputForces.Vy = forcesOnSegment.Qy;
						inputForces.My = forcesOnSegment.My;
						inputForces.Mz = forcesOnSegment.Mz;
						inputForces.Mx = forcesOnSegment.Mx;
						if (!data.ForcesPercentage.ContainsKey(forcesId))
						{
							data.ForcesPercentage.Add(forcesId, inputForces);
						}
						else
						{
							data.ForcesPercentage[forcesId] = inputForces;
						}

						loading.DataRecords.Add(new WsDataRecord()
						{
							Action = WsDataRecordAction.rdeUpdateOrInsert,
							Id = forcesId,
							Type = TypeIdent.cnIForcesPercentage.ToString(),
							Value = inputForces
						});

						forcesId++;
					}
				}
				// Example: a case starting at id 1 with 3 absolute and 2 percentage entries uses
				// ids 1–3 and 1–2, leaving forcesId at 3 and nextForceId at 4, so the next case
				// starts at 4. With 5 percentage entries, the next case would start at 6.
				forcesId = System.Math.Max(forcesId, nextForceId);
			}

			return true;
		}
	}
}
