namespace PrideZa.AppAutomation.ProjectData
{
	/// <summary>
	/// Which data of the project the project data service is asked for.
	/// </summary>
	public enum ProjectData
	{
	}
}
