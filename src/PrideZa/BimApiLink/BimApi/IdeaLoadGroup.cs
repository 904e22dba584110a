namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>Load group with its partial and combination factors.</summary>
	public class IdeaLoadGroup : IdeaObject<IIdeaLoadGroup>, IIdeaLoadGroup
	{
		public IdeaLoadGroup(Identifier<IIdeaLoadGroup> identifier)
			: base(identifier)
		{
		}

		public IdeaLoadGroup(string id)
			: base(id)
		{
		}

		public IdeaLoadGroup(int id)
			: base(id)
		{
		}

		public Relation Relation { get; set; }

		public LoadGroupType GroupType { get; set; }

		public double GammaQ { get; set; }

		public double Dzeta { get; set; }

		public double GammaGInf { get; set; }

		public double GammaGSup { get; set; }

		public double Psi0 { get; set; }

		public double Psi1 { get; set; }

		public double Psi2 { get; set; }
	}
}
