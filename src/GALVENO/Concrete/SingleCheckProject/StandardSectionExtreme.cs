namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>An extreme of a non-staged section.</summary>
	public class StandardSectionExtreme : SectionExtremeBase
	{
		public InputLoads LoadingInSection { get; } = new InputLoads();
	}
}
