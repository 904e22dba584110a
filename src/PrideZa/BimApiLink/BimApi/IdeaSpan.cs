namespace PrideZa.BimApiLink.BimApi
{
	using PrideZa.BimApi;

	/// <summary>Span of a member, with the cross-sections at its start and end.</summary>
	public class IdeaSpan : IdeaObject<IIdeaSpan>, IIdeaSpan
	{
		public IdeaSpan(int id)
			: base(id)
		{
		}

		public virtual IIdeaCrossSection StartCrossSection { get; set; }

		public virtual IIdeaCrossSection EndCrossSection { get; set; }
	}
}
