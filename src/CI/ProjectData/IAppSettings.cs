using CI.ApplicationSettings;

namespace CI.ProjectData
{
	/// <summary>
	/// The settings of the application shared by a project, one section a SettingsType.
	/// </summary>
	public interface IAppSettings
	{
		/// <summary>The settings of a section; the caller casts them to the section's interface.</summary>
		object GetSettings(SettingsType type);
	}
}
