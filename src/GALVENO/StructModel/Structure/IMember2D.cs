namespace GALVENO.StructModel.Structure
{
	public interface IMember2D
	{
		/// <summary>The 2D elements the member is made of.</summary>
		System.Collections.Generic.IList<IElement2D> Elements2D { get; }
	}
}
