namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>Load combination: its items and how it is evaluated.</summary>
	public class IdeaCombiInput : IdeaObject<IIdeaCombiInput>, IIdeaCombiInput
	{
		public IdeaCombiInput(Identifier<IIdeaCombiInput> identifier)
			: base(identifier)
		{
		}

		public IdeaCombiInput(string id)
			: base(id)
		{
		}

		public IdeaCombiInput(int id)
			: base(id)
		{
		}

		public TypeOfCombiEC TypeCombiEC { get; set; }

		public TypeCalculationCombiEC TypeCalculationCombi { get; set; }

		public List<IIdeaCombiItem> CombiItems { get; set; } = new List<IIdeaCombiItem>();
	}
}
