using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
	/// <summary>
	/// Code references of the AISC22 edition of AISC, read by key from its resources.
	/// </summary>
	public class AISC22
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC22", typeof(AISC22).Assembly);
	}
}
