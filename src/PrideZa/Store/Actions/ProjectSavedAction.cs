namespace PrideZa.Store.Actions
{
	using SyneLin;

	/// <summary>
	/// Action is invoked when project is saved.
	/// </summary>
	public sealed class ProjectSavedAction : ProjectAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectSavedAction"/> class.
		/// </summary>
		/// <param name="newProjectData">New project data.</param>
		public ProjectSavedAction(IIdeaProject newProjectData)
			: base(newProjectData)
		{
		}
	}
}
