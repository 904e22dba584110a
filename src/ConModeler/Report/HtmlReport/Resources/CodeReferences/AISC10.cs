using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
	/// <summary>
	/// Code references of the AISC10 edition of AISC, read by key from its resources.
	/// </summary>
	public class AISC10
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC10", typeof(AISC10).Assembly);
	}
}
