/*
 * Runs three project queries on the thread pool, and all of them follow the same sequence with
 * their own client, obtained from the shared clientFactory. Each query registers a cancel handler
 * tied to that client and loads the project. It then reads the project info and, when that info
 * yields a non-empty collection, builds its result from the first entry only. A finally block
 * removes the handler, acts on the client, and passes a fresh ProgressChangeArgs(false, "", "")
 * onward, so this runs on success and on failure alike. The progress and cancel events are
 * resolved once, in the constructor.
 */
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using PrideZa.Store.Services;
using System;
using System.Threading.Tasks;
using GALVENO.UI.Common.Events;
using Prism.Events;
using PrideZa.Plugin;
using System.Linq;

namespace PrideZa.Services
{
	public class ConnHiddenCalcService : IConnHiddenCalcService, IDisposable
	{
		/// <summary>
		/// Shared by every query; each one asks it for a client at the start of its Task.Run body.
		/// </summary>
		private ConnHiddenClientFactory clientFactory;
		private readonly ProgressChangeEvent progressEvent;
		private readonly CancelEvent cancelEvent;
		private bool disposed;

		private readonly IIdeaLogger logger = ValroTra.VectorContext.RebuildBookmark(ValroTra.ClientDesigner.RebuildBookmark(29726),
			PrideZa.Diagnostics.LoggerCreationOptions.KeepSameForAllClasses);

		public ConnHiddenCalcService(IEventAggregator aggregator)
		{
			this.clientFactory = new ConnHiddenClientFactory(ValroTra.DomainStack.RebuildBookmark(ValroTra.VectorLayout.RebuildBookmark()));
			// Both events are resolved once here and exposed unchanged by the properties below, so
			// every caller sees the same instances.
			progressEvent = aggregator.GetEvent<ProgressChangeEvent>();
			cancelEvent = aggregator.GetEvent<CancelEvent>();
		}

		public ProgressChangeEvent ProgressEvent
		{
			get
			{
				return progressEvent;
			}
		}

		public CancelEvent CancelEvent
		{
			get
			{
				return cancelEvent;
			}
		}

		/// <summary>
		/// Exceptions inside the body aren't caught, so they fault the returned task after finally
		/// has run. A project with no usable connection entry completes with null instead.
		/// </summary>
		public Task<ConnectionResultsData> CalculateAsync(string project)
		{
			return Task.Run(() =>
			{
				var client = ValroTra.ToolboxTreeStreamSite.RebuildBookmark(this.clientFactory);
				// The same delegate instance goes to the registration call below and to the
				// removal call in finally, so removal can match it by reference.
				Action cancelHandler = () =>
				{
					ValroTra.OutlineSettingsStreamSite.RebuildBookmark(client);
				};
				ValroTra.ContextTreeStreamSite.RebuildBookmark(ValroTra.BookmarkStreamStreamSite.RebuildBookmark(this), cancelHandler);

				ConnectionResultsData results = null;

				try
				{
					ValroTra.ProcessCollectionStreamSite.RebuildBookmark(client, project);
					var connectionProjectInfo = ValroTra.NetworkSettingsStreamSite.RebuildBookmark(client);

					// Example: if the info is present but its collection is empty, Any() is false,
					// results stays null, and null is returned. The collection is fetched again
					// for each check and for First().
					if (connectionProjectInfo != null &&
							ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo) != null && ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo).Any())
					{
						var activeConnection = ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo).First();
						results = ValroTra.ContextCollectionStreamSite.RebuildBookmark(client, ValroTra.DriveDesignerStreamSite.RebuildBookmark(activeConnection));
					}

					ValroTra.MenuSerializerStreamSite.RebuildBookmark(client);
					return results;
				}
				finally
				{
					// When client is null, handler removal and client cleanup are skipped, but the
					// final progress call below still runs.
					if (client != null)
					{
						ValroTra.LineListStreamSite.RebuildBookmark(
							ValroTra.BookmarkStreamStreamSite.RebuildBookmark(this),
							cancelHandler);
						ValroTra.DomainTreeStreamSite.RebuildBookmark(client);
					}
					ValroTra.PartitionDesignerStreamSite.RebuildBookmark(ValroTra.PathFactoryStreamSite.RebuildBookmark(this), new ProgressChangeArgs(false, "", ""));
				}
			});
		}

		/// <summary>
		/// Same sequence as CalculateAsync, differing only in the call that builds the result from
		/// the first connection entry. Exceptions likewise fault the returned task.
		/// </summary>
		public Task<ConnectionData> GetConnectionModel(string project)
		{
			var task = Task.Run(() =>
			{
				var client = ValroTra.ToolboxTreeStreamSite.RebuildBookmark(this.clientFactory);
				Action cancelHandler = () =>
				{
					ValroTra.OutlineSettingsStreamSite.RebuildBookmark(client);
				};
				ValroTra.ContextTreeStreamSite.RebuildBookmark(ValroTra.BookmarkStreamStreamSite.RebuildBookmark(this), cancelHandler);

				ConnectionData codata = null;

				try 
				{ 
					ValroTra.ProcessCollectionStreamSite.RebuildBookmark(client, project);

					var connectionProjectInfo = ValroTra.NetworkSettingsStreamSite.RebuildBookmark(client);

					if (connectionProjectInfo != null && ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo) != null && ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo).Any())
					{
						var activeConnection = ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo).First();
						codata = ValroTra.ContextProviderStreamSite.RebuildBookmark(client, ValroTra.DriveDesignerStreamSite.RebuildBookmark(activeConnection));
					}

					ValroTra.MenuSerializerStreamSite.RebuildBookmark(client);

					return codata;
				}
				finally
				{
					if (client != null)
					{
						ValroTra.LineListStreamSite.RebuildBookmark(
							ValroTra.BookmarkStreamStreamSite.RebuildBookmark(this), 
							cancelHandler);
						ValroTra.DomainTreeStreamSite.RebuildBookmark(client);
					}
					ValroTra.PartitionDesignerStreamSite.RebuildBookmark(ValroTra.PathFactoryStreamSite.RebuildBookmark(this), new ProgressChangeArgs(false, "", ""));
				}
			});

			return task;
		}

		/// <summary>
		/// Unlike the other two queries, this first passes the logger and a value built from the
		/// project to a call. Its body never throws out: any exception is turned into the result
		/// string, and finally still runs.
		/// </summary>
		public Task<string> GetAllConnectionData(string project)
		{
			var task = Task.Run(() =>
			{
				ValroTra.StoreOptions.RebuildBookmark(
					this.logger,
					ValroTra.PcitureManager.RebuildBookmark(ValroTra.ClientDesigner.RebuildBookmark(59284), project, ValroTra.ClientDesigner.RebuildBookmark(2683)), null);

				// Stays empty when no connection entry is found, so callers get an empty string
				// rather than null.
				var result = string.Empty;

				var client = ValroTra.ToolboxTreeStreamSite.RebuildBookmark(this.clientFactory);
				Action cancelHandler = () =>
				{
					ValroTra.OutlineSettingsStreamSite.RebuildBookmark(client);
				};
				var readyHandler = ValroTra.ContextTreeStreamSite.RebuildBookmark(ValroTra.BookmarkStreamStreamSite.RebuildBookmark(this), cancelHandler);
				try 
				{ 
					ValroTra.ProcessCollectionStreamSite.RebuildBookmark(client, project);
					var connectionProjectInfo = ValroTra.NetworkSettingsStreamSite.RebuildBookmark(client);

					if (connectionProjectInfo != null && ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo) != null && ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo).Any())
					{
						var activeConnection = ValroTra.StreamProviderStreamSite.RebuildBookmark(connectionProjectInfo).First();
						result = ValroTra.PackageDictionaryStreamSite.RebuildBookmark(client, ValroTra.DriveDesignerStreamSite.RebuildBookmark(activeConnection));
					}

					ValroTra.MenuSerializerStreamSite.RebuildBookmark(client);
				}
				catch (Exception ex)
				{
					// The error text is built from the caught exception and replaces any partial
					// result.
					result = ValroTra.PackageManager.RebuildBookmark(ValroTra.ClientDesigner.RebuildBookmark(59365), ValroTra.TemplateManager.RebuildBookmark(ex));
				}
				finally
				{
					if (client != null)
					{
						ValroTra.LineListStreamSite.RebuildBookmark(
							ValroTra.BookmarkStreamStreamSite.RebuildBookmark(this),
							cancelHandler);
						ValroTra.DomainTreeStreamSite.RebuildBookmark(client);
					}
					ValroTra.PartitionDesignerStreamSite.RebuildBookmark(ValroTra.PathFactoryStreamSite.RebuildBookmark(this), new ProgressChangeArgs(false, "", ""));
				}

				return result;
			});

			return task;
		}
		/// <summary>
		/// Sets the flag on the first call; later calls find it set and do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				this.disposed = true;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
		}
	}
}
