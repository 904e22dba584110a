namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>A checked section built in stages: its reinforced section and the actions along the time axis.</summary>
	public class StagedSection : SectionBase
	{
		public ActionStages ActionStages { get; } = new ActionStages();

		protected override SectionExtremeBase NewSectionExtreme()
		{
			return new StagedSectionExtreme();
		}
	}
}
