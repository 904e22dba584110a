namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>An extreme of a staged section, checked at a time (s).</summary>
	public class StagedSectionExtreme : SectionExtremeBase
	{
		public InputLoadsStagedSectionExtreme LoadingInSection { get; } = new InputLoadsStagedSectionExtreme();

		public double Time { get; set; }
	}
}
