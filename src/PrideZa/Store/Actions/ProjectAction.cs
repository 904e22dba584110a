using Redux;
using SyneLin;

namespace PrideZa.Store.Actions
{
	/// <summary>Base of the actions on the project as a whole (created, opened, saved, closed).</summary>
	public abstract class ProjectAction : IAction
	{
		protected ProjectAction(IIdeaProject project)
		{
			Project = project;
		}

		/// <summary>The project the action is about.</summary>
		public IIdeaProject Project { get; }
	}
}
