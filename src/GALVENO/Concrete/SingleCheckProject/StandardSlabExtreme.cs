namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>An extreme of a slab section without construction stages.</summary>
	public class StandardSlabExtreme : SectionExtremeBase
	{
		public InputLoadsSlab LoadingInSlab { get; } = new InputLoadsSlab();
	}
}
