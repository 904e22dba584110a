namespace App
{
	/// <summary>
	/// Keys of the startup commands: the texts that <see cref="StringParser"/> gives by key, the
	/// messages their failures are logged with, and the service data they read. Each key is its name.
	/// </summary>
	internal static class MessageKey
	{
		public const string ActiveGenerator = nameof(ActiveGenerator);

		public const string EditModelerData = nameof(EditModelerData);

		public const string SynchronizeProjects = nameof(SynchronizeProjects);

		public const string SynchronizeProjectsDesc = nameof(SynchronizeProjectsDesc);

		public const string UpdateSourceProject = nameof(UpdateSourceProject);
	}
}
