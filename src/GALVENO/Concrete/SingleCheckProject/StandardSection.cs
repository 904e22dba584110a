namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>A checked section without construction stages.</summary>
	public class StandardSection : SectionBase
	{
		protected override SectionExtremeBase NewSectionExtreme()
		{
			return new StandardSectionExtreme();
		}
	}
}
