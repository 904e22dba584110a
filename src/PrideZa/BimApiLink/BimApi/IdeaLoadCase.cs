namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>Load case in a load group.</summary>
	public class IdeaLoadCase : IdeaObject<IIdeaLoadCase>, IIdeaLoadCase
	{
		public IdeaLoadCase(Identifier<IIdeaLoadCase> identifier)
			: base(identifier)
		{
		}

		public IdeaLoadCase(string id)
			: base(id)
		{
		}

		public IdeaLoadCase(int id)
			: base(id)
		{
		}

		public LoadCaseType LoadType { get; set; }

		public LoadCaseSubType Type { get; set; }

		public VariableType Variable { get; set; }

		public IIdeaLoadGroup LoadGroup { get; set; }
	}
}
