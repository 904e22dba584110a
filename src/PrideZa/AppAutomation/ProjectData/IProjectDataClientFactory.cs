namespace PrideZa.AppAutomation.ProjectData
{
	/// <summary>
	/// Opens clients of the project data service of the application with the given id.
	/// </summary>
	public interface IProjectDataClientFactory
	{
		IProjectDataService Create(string id);
	}
}
