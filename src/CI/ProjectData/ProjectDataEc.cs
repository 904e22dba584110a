using GALVENO.Services.Setup;

namespace CI.ProjectData
{
	/// <summary>The Eurocode data of a project: national annex and concrete design preferences.</summary>
	public class ProjectDataEc : IProjectDataEc
	{
		public NationalAnnexCode NationalAnnex { get; set; }

		public bool BucklingReduced { get; set; }

		public bool PreferredStandardCSDiagrams { get; set; }
	}
}
