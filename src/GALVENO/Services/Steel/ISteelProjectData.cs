namespace GALVENO.Services.Steel
{
	/// <summary>
	/// The steel data of a project, kept beside the general project data it belongs to.
	/// </summary>
	public interface ISteelProjectData
	{
		int Id { get; set; }

		/// <summary>
		/// The general project data.
		/// </summary>
		CI.ProjectData.IProjectData ProjectData { get; set; }
	}
}
