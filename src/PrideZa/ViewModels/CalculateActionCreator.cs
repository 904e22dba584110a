/*
 * Builds a Redux async action that recalculates each connection point among the given items and
 * then refreshes the store. For each connection point that has connection data, it syncs the
 * project item, deletes earlier results, runs the hidden calculation service and writes the first
 * check result as XML when one comes back. It then syncs the item again. When the loop ends, one
 * combined dispatch is posted through the supplied synchronization callback to restore selection,
 * update the structure, report the calculated connections and clear the busy flag. On failure it
 * only clears the busy flag and rethrows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Result;
using SyneLin.ConnectionService.SessionViewer;
using SyneLin.OpenModel.Connection;
using Redux;
using static PrideZa.Store.Actions;
using PrideZa.ViewModels.TH;
using PrideZa.Store.States;
using PrideZa.Store.Services;
using SyneLin.OpenModel.Model;
using PrideZa.AppAutomation;
using PrideZa.Modules;
using System.Collections.Immutable;
using PrideZa.TransferCalcServiceApi;
using PrideZa.FEM_Calculation;

namespace PrideZa.ViewModels
{
	public static class CalculateActionCreator
	{
		public static AsyncActionsCreator<State> RunCalculation(IEnumerable<IModelItem> items,
		IModuleService moduleService,
		IConnHiddenCalcService connHiddenCalcService,
		Action<SendOrPostCallback, object> synchronizationContextSendOrPost
)
		{
			return async (dispatch, getState) =>
			{
				// The state is read once, before any calculation, and this snapshot feeds the
				// selection and structure actions dispatched at the end.
				var state = getState();
				dispatch(BroadcastBusy(true));
				try
				{
				var api = moduleService.GetModule<IConnectionDocApi>();
				List<IConnectionPoint> calculatedConnections = new List<IConnectionPoint>();

				var conPoints = items.OfType<IConnectionPoint>().Where(cp => cp.ConnectionData != null);
				foreach (IConnectionPoint cp in conPoints)
				{
					var itemData = moduleService.SyncConnectionData(state.Project, cp, false) as ProjItemConnectionData;

					// Old results are deleted first, so a connection whose calculation returns
					// null or no checks is left with no results directory.
					RemoveResults(itemData);

					var res = await connHiddenCalcService.StartProject_Calc_GetResult(new ProjItemConnectionData[] { itemData });

					if (res != null)
					{
						// Only a response with at least one check counts as calculated; a null or
						// empty response leaves the connection out of the reported list.
						if (res.ConnectionCheckRes.Count > 0)
						{
							CreateConnectionResults(itemData, res);
							calculatedConnections.Add(cp);
						}
					}

					// This second sync runs after every calculation, whether results were written
					// or not.
					moduleService.SyncConnectionData(state.Project, cp, true);
				}

				ImmutableList<SelectedItem> selList = null;

				if (state.SelectedItems != null)
				{
					selList = state.SelectedItems?.Select(i => i).ToImmutableList();
				}
				else
					selList = ImmutableList<SelectedItem>.Empty;

				// The final dispatch is marshalled through the supplied callback rather than run
				// on the calculation continuation.
				synchronizationContextSendOrPost(_ =>
				{
					dispatch(CombineActions(
						CombineActions(
							CombineActions(
								ConditionalAction(() => state.selectedItemList?.Count > 0, () => ChangeSelection(selList, null, null, state.activeLcInCon)),
								UpdateStructure(state.structure.Model)),
							ConnectionsCalculated(calculatedConnections.Select(c => c.Id))),
						BroadcastBusy(false)));

				}, null);
				}
				catch
				{
					// The busy flag is cleared through the same callback before the exception
					// propagates.
					synchronizationContextSendOrPost(_ => dispatch(BroadcastBusy(false)), null);
					throw;
				}
			};
		}


		/// <summary>
		/// Creates the check results and saves them in the results file
		/// </summary>
		/// <param name="itemData"></param>
		/// <param name="res"></param>
		private static void CreateConnectionResults(ProjItemConnectionData itemData, ConnectionResultsData res)
		{
			// Only the first check result is kept; the caller guarantees the list is non-empty.
			var checkbotRes = new ConnectionCheckRes
			{
				BucklingRes = res.ConnectionCheckRes[0].BucklingRes,
				ResultsControls = res.ConnectionCheckRes[0].ResultsControls,
				ConnectionElements = res.ConnectionCheckRes[0].ConnectionElements,
			};

			if (!Directory.Exists(itemData.ResultsDirectory))
			{
				Directory.CreateDirectory(itemData.ResultsDirectory);
			}

			using (var stream = new FileStream(itemData.ResultsFilePath, FileMode.OpenOrCreate, FileAccess.Write))
			{
				var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ConnectionCheckRes));
				serializer.Serialize(stream, checkbotRes);
			}
		}

		/// <summary>
		/// Only if hasResults
		/// </summary>
		/// <param name="itemData"></param>
		private static void RemoveResults(ProjItemConnectionData itemData)
		{
			if (Directory.Exists(itemData.ResultsDirectory))
			{
				Directory.Delete(itemData.ResultsDirectory, true);
			}
		}
	}
}
