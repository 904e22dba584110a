namespace CI.ProjectData
{
	/// <summary>Marks the design code data of a project as Eurocode data.</summary>
	public interface IProjectDataEc
	{
	}
}
