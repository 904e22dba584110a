using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
	/// <summary>
	/// Code references of the AISC16 edition of AISC, read by key from its resources.
	/// </summary>
	public class AISC16
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC16", typeof(AISC16).Assembly);
	}
}
