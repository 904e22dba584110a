namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApi.Results;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Model;

	/// <summary>Member: its elements, cross-section and placement, and the results read for it.</summary>
	public class IdeaMember1D : IdeaPersistentObject<IIdeaMember1D>, IIdeaMember1D
	{
		public IdeaMember1D(Identifier<IIdeaMember1D> identifier)
			: base(identifier)
		{
		}

		public IdeaMember1D(string id)
			: base(id)
		{
		}

		public IdeaMember1D(int id)
			: base(id)
		{
		}

		public Member1DType Type { get; set; }

		public List<IIdeaElement1D> Elements { get; set; } = new List<IIdeaElement1D>();

		public virtual IIdeaCrossSection CrossSection { get; set; }

		public bool MirrorY { get; set; }

		public bool MirrorZ { get; set; }

		public IIdeaTaper Taper { get; set; }

		public Alignment Alignment { get; set; }

		public List<IIdeaResult> Results { get; set; } = new List<IIdeaResult>();

		public IEnumerable<IIdeaResult> GetResults()
		{
			return Results;
		}
	}
}
