/*
 * Sends an analytics event through an IIdeaLogger, attaching the project's application, creation
 * method and material type read from the given State; any exception while gathering these or
 * logging goes to LogError instead of being thrown.
 */
using System.Collections.Generic;
using GALVENO.Services.Common;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.Store.States;

namespace PrideZa.Helpers
{
	internal static class IIdeaLoggerExtensions
	{
		public static void LogEventInformation(this IIdeaLogger ideaLogger, State state, string eventName, string eventAction, string eventLabel, int eventValue = 0)
		{
			try
			{
				ProjectInfo projectInfo = state.Project.ProjectInfo;
				// Each value is the enum's ToString name under a fixed integer key.
				Dictionary<int, string> obj = new Dictionary<int, string>
				{
					{ 10, projectInfo.Application.ToString() },
					{ 11, GetProjectCreationMethod(projectInfo.Origin).ToString() },
					{ 17, GetMaterialType(state).ToString() }
				};
				ideaLogger.LogEventInformation(new EventInformation(CheckbotAnalytics.Category, eventName, eventAction, eventLabel, eventValue), null, obj);
			}
			catch (System.Exception ex)
			{
				ideaLogger.LogError("", ex, null);
			}
		}

		private static MaterialType GetMaterialType(State state)
		{
			return state.Settings.MaterialType;
		}

		private static ProjectCreationMethod GetProjectCreationMethod(OriginType origin)
		{
			// Every origin other than MANUALLY counts as loaded from file.
			return (origin != OriginType.MANUALLY) ? ProjectCreationMethod.LoadedFromFile : ProjectCreationMethod.CreatedManually;
		}
	}
}
