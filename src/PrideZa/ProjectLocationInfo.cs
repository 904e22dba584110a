namespace PrideZa
{
	/// <summary>Where the files of an open project lie.</summary>
	public class ProjectLocationInfo
	{
		/// <summary>The root folder of the project's files.</summary>
		public string Root { get; set; }
	}
}
