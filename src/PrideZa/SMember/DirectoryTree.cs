using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;

namespace PrideZa.SMember
{
	/// <summary>
	/// Class used to generate image of model for documentation
	/// </summary>
	internal static class DirectoryTree
	{

		/// <summary>
		/// Description creation for given data in current project
		/// </summary>
		/// <param name="data"></param>
		public static void UpdateISInfo_CurrentProject(ConDataContract data)
		{
			IDictionary<int, object> projectParams = ProjectContext.Current?.Params;
			if (projectParams != null)
			{
				// The flag is written only when both a current project and data exist; otherwise
				// nothing is stored.
				if (data != null)
					ProjectContext.Current.Params[875] = data.UseAllConnections;
			}
		}

		#region Create report
		/// <summary>
		/// Generates reports for checked connections
		/// </summary>
		/// <param name="data"></param>
		/// <param name="connectionId"></param>
		internal static void CreateReport(ConDataContract data, int connectionId = 0)
		{
			ProjectContext.Current.Params.TryGetValue(1030, out object singleConnection);
			bool useAllConnections = data.UseAllConnections;
			// Unboxing requires the stored value to be a boxed uint; any other boxed type throws
			// InvalidCastException. A missing key leaves null, which counts as not single.
			bool isSingleConnection = singleConnection != null && (uint)singleConnection != 0u;
			// Connections are refreshed when all connections are used or a single-connection flag
			// is set.
			data.UpdateConnections = useAllConnections | isSingleConnection;

			data.ImageResolution = ImageResolution.FromDpi(200);

			// remember the state of the model used for the report
			data.ReportStateKey = HashHelper.Compute(GetStateKey(data, connectionId));

			// create document
			ReportBuilder.CreateDocument(data);
		}

		/// <summary>
		/// Regenerates the report only when the model has changed since the last generation
		/// </summary>
		/// <param name="data"></param>
		internal static void UpdateReport(ConDataContract data)
		{
			ProjectContext.Current.Params.TryGetValue(1030, out object singleConnection);
			bool useAllConnections = data.UseAllConnections;
			bool isSingleConnection = singleConnection != null && (uint)singleConnection != 0u;
			data.UpdateConnections = useAllConnections | isSingleConnection;

			// Single connection is updated
			if (singleConnection != null && (uint)singleConnection > 0u)
			{
				// In single-connection mode without all connections, the report is always rebuilt,
				// skipping the state comparison.
				if (!data.UseAllConnections)
				{
					CreateReport(data, 0);
					return;
				}
			}

			// A changed key (beams, operations, description, all-connections flag or current
			// connection) forces a full regeneration; otherwise the existing data is rendered
			// again.
			if (data.ReportStateKey != HashHelper.Compute(GetStateKey(data, 0)))
			{
				// Regeneration must refresh connections even when neither flag requested it,
				// because the model changed.
				data.UpdateConnections = true;
				data.ImageResolution = ImageResolution.FromDpi(200);

				// remember the state of the model used for the report
				data.ReportStateKey = HashHelper.Compute(GetStateKey(data, 0));

				// create document
				ReportBuilder.CreateDocument(data);

				// set current project
				data.CurrentProject = EditorHelper.GetProjectName(data.ProjectFileName, "");
				return;
			}

			// create document
			ReportBuilder.CreateDocument(data);
		}

		#endregion

		#region Utils
		/// <summary>
		/// Builds a key describing the state of all connections
		///		- beams,
		///		- operations,
		///		- description,
		///		- connection
		/// </summary>
		/// <param name="data"></param>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		internal static string GetStateKey(ConDataContract data, int connectionId = 0)
		{
			string key = "";

			//do for all connection data
			foreach (KeyValuePair<int, ConnData> connection in data.Connections)
			{
				ConnData conData = connection.Value;

				//do for all beams in connection
				foreach (KeyValuePair<int, BeamData> beam in conData.Beams)
				{
					BeamData beamData = beam.Value;
					// Order follows dictionary enumeration, so the same content enumerated in a
					// different order yields a different key and triggers regeneration.
					key = string.Concat(key, beamData.Name, beamData.IsActive.ToString());
				}

				//do for all operations in connection
				foreach (KeyValuePair<int, OpCommandData> operation in conData.Operations)
				{
					OpCommandData opData = operation.Value;
					key = string.Concat(key, opData.Name, opData.IsActive.ToString());
				}
			}

			string description = data.Description;
			bool useAllConnections = data.UseAllConnections;
			string allConnections = useAllConnections.ToString();
			// A connectionId of zero or less falls back to the data's current connection, so
			// CreateReport's default and UpdateReport's 0 compare the same key.
			int conId = connectionId > 0 ? connectionId : data.CurrentConnectionId;
			return string.Concat(description, allConnections, conId.ToString(), key);
		}
		#endregion


	}
}
