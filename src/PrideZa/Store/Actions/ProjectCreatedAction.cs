namespace PrideZa.Store.Actions
{
	using SyneLin;
	using PrideZa.Store.States;

	using GALVENO.StructModel;

	using IAppSettings = CI.ProjectData.IAppSettings;

	/// <summary>
	/// Action is invoked when new project is created.
	/// </summary>
	public sealed class ProjectCreatedAction : ProjectAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectCreatedAction"/> class.
		/// </summary>
		/// <param name="project">Project data.</param>
		/// <param name="structuralModel">Structural model.</param>
		/// <param name="sharedAppSettings">SharedAppSettings.</param>
		/// <param name="reportSettingsState">Report section settings.</param>
		public ProjectCreatedAction(IIdeaProject project, IStructuralModel structuralModel, IAppSettings sharedAppSettings, ReportSettingsState reportSettingsState)
			: base(project)
		{
			// These values are stored as given and are not checked for null.
			this.StructuralModel = structuralModel;
			this.SharedAppSettings = sharedAppSettings;
		    this.ReportSettingsState = reportSettingsState;
		}

		/// <summary>
		/// Gets the shared app settings.
		/// </summary>
		/// <value>
		/// The shared app settings.
		/// </value>
		internal IAppSettings SharedAppSettings { get; }

		/// <summary>
		/// The structural model for the new project.
		/// </summary>
		internal IStructuralModel StructuralModel { get; }

        /// <summary>
        /// Report section settings that travel with the new project.
        /// </summary>
        internal ReportSettingsState ReportSettingsState { get; }
	}
}
