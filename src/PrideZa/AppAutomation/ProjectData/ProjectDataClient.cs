/*
 * Opens a WCF named-pipe channel to a local data storage endpoint chosen by id and forwards
 * GetData calls over it, logging each request and the size of the reply. The binding and address
 * are built by static helpers because they are needed before the base channel exists.
 */
using PrideZa.Diagnostics;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows;

namespace PrideZa.AppAutomation.ProjectData
{
	/// <summary>
	/// ProjectDataClient
	/// </summary>
	internal class ProjectDataClient : ClientBase<IProjectDataService>, IProjectDataService
	{
		protected static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.projectdataclient");

		public ProjectDataClient(string id) : base(GetBinding(), GetAddress(id))
		{
			ideaLogger.LogDebug("ProjectDataClient id = " + id);
		}

		private static Binding GetBinding()
		{
			// Timeouts at TimeSpan.MaxValue mean opening, sending or waiting for a reply never
			// times out, and size limits at int.MaxValue let large byte arrays through.
			NetNamedPipeBinding binding = new()
			{
				OpenTimeout = TimeSpan.MaxValue,
				CloseTimeout = TimeSpan.MaxValue,
				ReceiveTimeout = TimeSpan.MaxValue,
				SendTimeout = TimeSpan.MaxValue,
				MaxReceivedMessageSize = int.MaxValue,
				MaxBufferSize = int.MaxValue
			};

			return binding;
		}

		private static EndpointAddress GetAddress(string id)
		{
			var address = string.Format("net.pipe://localhost/PrideZaDataStorage{0}", id);
			ideaLogger.LogDebug("GetAddress : address = '" + address + "'");
			return new EndpointAddress(address);
		}

		public byte[] GetData(ProjectData projectData)
		{
			ideaLogger.LogDebug($"GetData : projectData = '{projectData}'");
			byte[] res = this.Channel.GetData(projectData);
			// If res is null, the null-conditional logs an empty count instead of throwing.
			ideaLogger.LogDebug("GetData : '" + res?.Length + "' bytes received ");
			return res;
		}
	}
}
