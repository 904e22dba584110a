namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	internal partial class Member1D
	{
		/// <summary>Whether the member's axis is curved.</summary>
		public bool AxisCurved { get; set; }
	}
}
