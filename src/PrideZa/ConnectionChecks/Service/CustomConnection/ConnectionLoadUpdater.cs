/*
 * Re-applies a list of load cases to a stored connection. Equilibrium and percentage-load flags
 * are set first, then each case is converted between absolute and percentage forces according to
 * the flag. The force sets of the first stored load are kept as a pattern. Every stored load and
 * force set is recorded as a web-service deletion and cleared. UpdateLoadingCommand then rebuilds
 * the loading from the cases and patterns, and the updated project data is returned.
 */
using CI.ServiceTypes;
using ConModeler;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using System.Collections.Generic;
using System.Linq;
using WsServiceTypes = SyneLin.WsCommon;

namespace PrideZa.ConnectionChecks.Service.CustomConnection
{
	/// <summary>
	/// A simple class to manage load re-evaluation.
	/// </summary>
	public class ConnectionLoadUpdater : IConnectionLoadUpdater
	{
		/// <summary>
		/// Updates the connection loading.
		/// </summary>
		/// <param name="connectionProject">The connection project.</param>
		/// <param name="conId">The connection identifier.</param>
		/// <param name="loading">The loading.</param>
		/// <param name="equilibrium">if set to <c>true</c> [equilibrium].</param>
		/// <param name="percentageLoad">if set to <c>true</c> [percentage load].</param>
		/// <returns></returns>
		public ConModeler.Data.ConDataContract UpdateConnectionLoading(
			IConnectionProject connectionProject,
			int conId,
			List<CalcCaseData> loading,
			bool? equilibrium = null,
			bool? percentageLoad = null)
		{
			// get connection in the project
			IConnectionInProject connectionInProject = connectionProject.GetConnection(conId);
			ConnectionDataContract modelData = connectionInProject.GetPersitentData().DataWs;
			// model and modelData refer to the same object, so the header changes below are also
			// seen through model.
			ConnectionDataContract model = modelData;

			IConnectionModel connModel = connectionInProject.GetModel().ConnectionModel;

			// A null flag leaves the stored header value unchanged.
			if (equilibrium.HasValue)
				modelData.HeaderData.CheckEquilibrium = equilibrium.Value;
			if (percentageLoad.HasValue)
				modelData.HeaderData.PercentageLoad = percentageLoad.Value;

			// Calculate if calc cases are percentage
			foreach (var calcCaseData in loading)
			{
				// Update the Force or Percentage
				if (modelData.HeaderData.PercentageLoad == true)
				{
					// In percentage mode the absolute forces are rebuilt from the percentage
					// entries. An entry whose BeamSegmentId is not a beam of the model is dropped.
					calcCaseData.ForcesOnSegments.Clear();
					foreach (InternalForceOnSegmentData internalForce in calcCaseData.ForcesPercentageOnSegments)
					{
						IConnectedBeam beam;
						if (connModel.Beams.TryGetValue(internalForce.BeamSegmentId, out beam))
						{
							var forceData = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CalculatePercentage(internalForce, beam, connectionInProject.CodeBridge);
							calcCaseData.ForcesOnSegments.Add(forceData);
						}
					}

					// Skips the reverse conversion below, so a percentage case keeps its
					// percentage entries as given.
					continue;
				}

				// In absolute mode the percentage list is regenerated from the forces, but only
				// when the list exists; a null list stays null.
				if (calcCaseData.ForcesPercentageOnSegments != null)
				{
					calcCaseData.ForcesPercentageOnSegments.Clear();
					foreach (InternalForceOnSegmentData internalForcePercentageData in calcCaseData.ForcesOnSegments)
					{
						IConnectedBeam beam;
						if (connModel.Beams.TryGetValue(internalForcePercentageData.BeamSegmentId, out beam))
						{
							var forcePercentageData = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CalculateForce(internalForcePercentageData, beam, connectionInProject.CodeBridge);
							calcCaseData.ForcesPercentageOnSegments.Add(forcePercentageData);
						}
					}
				}
			}

			var dataRecords = new List<WsDataRecord>();
			var loadingPattern = new List<InternalForcesData>();
			var loadingPercentagePattern = new List<InternalForcesData>();


			// The pattern comes from the first load in the dictionary's enumeration order. Only
			// ids present in Forces or ForcesPercentage are kept.
			if (model.Loads.Count > 0)
			{
				try
				{
					KeyValuePair<int, LoadEffectData> firstLoad = model.Loads.First();
					foreach (int id in firstLoad.Value.InternalForces)
					{
						if (model.Forces.ContainsKey(id)) loadingPattern.Add(model.Forces[id]);
					}
					foreach (int id in firstLoad.Value.InternalForces)
					{
						if (model.ForcesPercentage.ContainsKey(id)) loadingPercentagePattern.Add(model.ForcesPercentage[id]);
					}
				}
				catch
				{
					// On any exception only the absolute pattern is set to null. The percentage
					// pattern keeps whatever was gathered before the failure.
					loadingPattern = null;
				}
			}

			// delete stored loads
			// and add ws deletions
			foreach (var staticLoad in model.Loads)
			{
				// Deletion records are built before the collections are cleared, so each record
				// still holds the removed key and value.
				dataRecords.Add(new WsDataRecord() { Action = WsDataRecordAction.dcaDelete, Id = staticLoad.Key, Value = staticLoad.Value, Type = "cnLoads" });
			}
			model.Loads.Clear();

			foreach (var internalForce in model.Forces)
			{
				dataRecords.Add(new WsDataRecord() { Action = WsDataRecordAction.dcaDelete, Id = internalForce.Key, Value = internalForce.Value, Type = "cnIForces" });
			}
			model.Forces.Clear();
			foreach (var internalForcePercentage in model.ForcesPercentage)
			{
				dataRecords.Add(new WsDataRecord() { Action = WsDataRecordAction.dcaDelete, Id = internalForcePercentage.Key, Value = internalForcePercentage.Value, Type = "cnIForcesPercentage" });
			}
			model.ForcesPercentage.Clear();


			// update of static loads (create sets of internal forces, according to pattern, then the loads)
			var cmdParam = new UpdateLoadingCmdParam
			{
				LoadCases = loading,
				Data = model,
				DataRecords = dataRecords,
				LoadingPattern = loadingPattern,
				LoadingPercentagePattern = loadingPercentagePattern,
				ConnectionModel = connModel
			};
			// The command receives the model with loads and force sets already emptied. It
			// rebuilds them from LoadCases, following the patterns.
			var cmd = new UpdateLoadingCommand();
			cmd.Execute(cmdParam);

			// The result comes from the project after it takes in the changed connection data.
			return connectionProject.UpdateProjectData(connectionInProject);
		}
	}
}
