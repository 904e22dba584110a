namespace CI.ProjectData
{
	/// <summary>Marks the design code data of a project as steel design data.</summary>
	public interface IProjectDataSteel
	{
	}
}
