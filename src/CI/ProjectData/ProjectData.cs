using System;

namespace CI.ProjectData
{
	/// <summary>The header data of a project: its file, status, description, author and date.</summary>
	public class ProjectData
	{
		public string FileName { get; set; }

		public string Status { get; set; }

		public string Description { get; set; }

		public string Author { get; set; }

		public DateTime DateTime { get; set; }
	}
}
