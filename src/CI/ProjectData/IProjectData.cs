using CI.DataModel;

namespace CI.ProjectData
{
	/// <summary>
	/// The project data item of a model: name, number, description and author of the project, whether
	/// fire design is on, and the design code's data (IProjectDataEc, IProjectDataSteel...).
	/// </summary>
	public interface IProjectData : IModelItem
	{
		bool IsFireDesign { get; }

		object CodeData { get; }

		string ProjectName { get; }

		string ProjectNo { get; }

		string Description { get; }

		string Author { get; }
	}
}
