namespace PrideZa.BimApiLink.BimApi
{
	using PrideZa.BimApi;

	/// <summary>Two-dimensional member (an area of the host model).</summary>
	public class IdeaMember2D : IdeaPersistentObject<IIdeaMember2D>, IIdeaMember2D
	{
		public IdeaMember2D(string id)
			: base(id)
		{
		}
	}
}
