using PrideZa.SMemberModel;
using SyneLin;

namespace CI.ProjectData
{
	/// <summary>
	/// The state of the application: the open project and the storage of its model.
	/// </summary>
	public interface IIdeaApplicationState
	{
		IIdeaProject Project { get; }

		ContainerStorageImmutable Storage { get; }
	}
}
