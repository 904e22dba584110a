namespace PrideZa.Store.Actions
{
	using Redux;
	using SyneLin;

	/// <summary>
	/// Action is invoked when project is closed
	/// </summary>
	/// <seealso cref="ProjectAction" />
	public sealed class ProjectClosedAction : ProjectAction
	{
		/// <summary>
		/// Only passes the project to the base action and adds no data of its own.
		/// </summary>
		public ProjectClosedAction(IIdeaProject project)
			: base(project)
		{
		}
	}
}
