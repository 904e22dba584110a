/*
 * Returns a new named-pipe ProjectDataClient for the given id on each Create call, with no
 * caching.
 */
using PrideZa.Diagnostics;

namespace PrideZa.AppAutomation.ProjectData
{
	/// <summary>
	/// ProjectDataClientFactory
	/// </summary>
	internal class ProjectDataClientFactory : IProjectDataClientFactory
	{
		public IProjectDataService Create(string id)
		{
			return new ProjectDataClient(id);
		}
	}
}
