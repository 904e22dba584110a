namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Advance Steel).
	public interface IIdeaBoltAssembly : IIdeaObject
	{
		IIdeaMaterial Material { get; }
		string Standard { get; }
		string Grade { get; }
		string Description { get; }
		double Diameter { get; }
		double HeadDiameter { get; }
		double DiagonalHeadDiameter { get; }
		double HeadHeight { get; }
		double BoreHole { get; }
		double HoleTolerance { get; }
		double NutDiameter { get; }
		double NutThickness { get; }
		double WasherWidth { get; }
		double WasherLength { get; }
		double Length { get; }
		double AnchoringLength { get; }
		double TotalLength { get; }
	}
}
