namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>One load case of a combination with its coefficient.</summary>
	public class IdeaCombiItem : IdeaObject<IIdeaCombiItem>, IIdeaCombiItem
	{
		public IdeaCombiItem(Identifier<IIdeaCombiItem> identifier)
			: base(identifier)
		{
		}

		public IdeaCombiItem(string id)
			: base(id)
		{
		}

		public IdeaCombiItem(int id)
			: base(id)
		{
		}

		public IIdeaLoadCase LoadCase { get; set; }

		public double Coeff { get; set; }
	}
}
