namespace PrideZa.Store.Actions
{
	using System.Collections.Immutable;
	using System.Linq;
	using SyneLin;
	using SyneLin.OpenModel.Message;
	using PrideZa.Store.States;

	using CI.DataModel;
	using GALVENO.StructModel;

	using IAppSettings = CI.ProjectData.IAppSettings;

	/// <summary>
	/// Action is invoked when project is opened.
	/// </summary>
	public sealed class ProjectOpenedAction : ProjectAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectOpenedAction"/> class.
		/// </summary>
		/// <param name="project">Project data.</param>
		/// <param name="importMessages">Import messages.</param>
		/// <param name="sharedAppSettings">SharedAppSettings.</param>
		/// <param name="reportSettingsState">Report section settings.</param>
		/// <param name="structuralModel">Structural model.</param>
		/// <param name="readOnly">The read only.</param>
		public ProjectOpenedAction(IIdeaProject project, ImmutableList<OpenMessage> importMessages, IAppSettings sharedAppSettings, ReportSettingsState reportSettingsState, IStructuralModel structuralModel, bool readOnly = false)
			: base(project)
		{
			// readOnly defaults to false, so callers that leave it out open the project for
			// editing.
			this.IsReadOnly = readOnly;

			// Messages produced while the project was imported.
			this.ImportMessages = importMessages;
			this.SharedAppSettings = sharedAppSettings;
			this.ReportSettingsState = reportSettingsState;

			this.StructuralModel = structuralModel;
		}

		/// <summary>
		/// Gets the import messages.
		/// </summary>
		/// <value>
		/// The import messages.
		/// </value>
		internal ImmutableList<OpenMessage> ImportMessages { get; }

		/// <summary>
		/// Gets the shared app settings.
		/// </summary>
		/// <value>
		/// The shared app settings.
		/// </value>
		internal IAppSettings SharedAppSettings { get; }

		internal ReportSettingsState ReportSettingsState { get; }

		/// <summary>
		/// May be null; SelectedItem checks for that.
		/// </summary>
		public IStructuralModel StructuralModel { get; }

		public bool IsReadOnly { get; }

		/// <summary>
		/// Computed on every read, giving the first connection point in the model's storage.
		/// </summary>
		internal SelectedItem SelectedItem
		{ 
			get
			{
				IContainer<GALVENO.StructModel.Structure.IConnectionPoint> connectionPointsContainer;
				// Falls back to no selection when the model, its storage, or a connection point
				// container is absent.
				if (this.StructuralModel?.ContainerStorage != null && this.StructuralModel.ContainerStorage.TryGetContainer(out connectionPointsContainer))
				{
					// Which point counts as first depends on the container's enumeration order.
					GALVENO.StructModel.Structure.IConnectionPoint cp = connectionPointsContainer.FirstOrDefault();
					if (cp != null)
					{
						return new SelectedItem(cp.Id, typeof(GALVENO.StructModel.Structure.IConnectionPoint));
					}
				}
				// Also returned when the container is empty.
				return SelectedItem.None;
			} 
		}
	}
}
