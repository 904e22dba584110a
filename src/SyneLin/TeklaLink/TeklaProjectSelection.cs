namespace SyneLin.TeklaLink
{
	public partial class TeklaProjectSelection
	{
		public string ProjectDir { get; set; }

		public string NameCompleteModel { get; set; }

		public int DesignCode { get; set; }
	}
}
