/*
 * Runs a member-hidden check on a thread-pool thread. It builds a client from a factory made over
 * the combo-box list and links the aggregator's cancel event to the client's Cancel. It then opens
 * the project, applies the design for the given substructure and publishes the results. Cleanup
 * always runs: it unsubscribes the cancel handler, disposes the client and publishes a
 * progress-change event.
 */
using System;
using System.Threading.Tasks;
using GALVENO.UI.Common.Events;
using CI.WS.ConServices.Contracts.WsBase.Connections;
using CI.WS.ConServices.Contracts.WsBase.Connections.Partition;
using CI.WS.ConServices.Contracts.WsBase.Connections.ResultModels;
using PrideZa.Plugin;
using Prism.Events;
using PrideZa.Store;
using PrideZa.Store.Services;

namespace PrideZa.Services
{
	public class MemberHiddenCalcService : IMemberHiddenCalcService
	{
		private MemberHiddenClientFactory reasonMap;

		// events
		private readonly ProgressChangeEvent progressChangedEvent;
		private readonly CancelEvent cancelEvent;
		

		public MemberHiddenCalcService(IEventAggregator aggregator)
		{
			reasonMap = new MemberHiddenClientFactory(ComboBoxModel.GetList());
			this.progressChangedEvent = aggregator.GetEvent<ProgressChangeEvent>();
			this.cancelEvent = aggregator.GetEvent<CancelEvent>();
		}

		public ProgressChangeEvent ProgressEvent
		{
			get { return this.progressChangedEvent; }
		}
		
		public CancelEvent CancelEvent
		{
			get { return this.cancelEvent; }
		}

		/// <inheritdoc />
		public Task<string> CalculateAsync(string projectLocation, int subStructureId)
		{
			// explicit run in a threadpool, because we don't want this method to run in the UI thread
			return Task.Run(() =>
			{
				string result = null;

				// deallocated in the finally block
				MemberHiddenCheckClient client = (MemberHiddenCheckClient)this.reasonMap.Build();
				// The delegate is kept in a variable so that Unsubscribe receives the same
				// instance that was subscribed; a new lambda would leave this handler attached.
				Action cancelAction = () => client.Cancel();
				cancelEvent.Subscribe(cancelAction);
				try
				{
					// If any call throws, the later calls are skipped, the finally block still
					// cleans up, and the exception faults the returned task.
					client.OpenProject(projectLocation);
					client.ApplyDesign(subStructureId);
					client.PublishResults2Passport();
				}
				finally
				{
					if (client != null)
					{
						// Unsubscribing before Dispose keeps a cancel that is published later from
						// reaching a disposed client.
						cancelEvent.Unsubscribe(cancelAction);

						// dispose client
						client.Dispose();
					}
					// This runs on success and on failure, publishing a false flag with empty
					// strings once the work stops.
					progressChangedEvent?.Publish(new ProgressChangeArgs(false, "", ""));
				}

				return result;
			});
		}
	}
}
