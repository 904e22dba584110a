namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Bolt or anchor assembly: its material, catalogue entry and dimensions (metres).</summary>
	public class IdeaBoltAssembly : IdeaObject<IIdeaBoltAssembly>, IIdeaBoltAssembly
	{
		public IdeaBoltAssembly(Identifier<IIdeaBoltAssembly> identifier)
			: base(identifier)
		{
		}

		public IdeaBoltAssembly(string id)
			: base(id)
		{
		}

		public virtual IIdeaMaterial Material { get; set; }

		public string Standard { get; set; }

		public string Grade { get; set; }

		public string Description { get; set; }

		public double Diameter { get; set; }

		public double HeadDiameter { get; set; }

		public double DiagonalHeadDiameter { get; set; }

		public double HeadHeight { get; set; }

		public double BoreHole { get; set; }

		public double HoleTolerance { get; set; }

		public double NutDiameter { get; set; }

		public double NutThickness { get; set; }

		public double WasherWidth { get; set; }

		public double WasherLength { get; set; }

		public double Length { get; set; }

		public double AnchoringLength { get; set; }

		public double TotalLength { get; set; }
	}
}
