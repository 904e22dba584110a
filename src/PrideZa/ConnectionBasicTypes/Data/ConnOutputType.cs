namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Kind of check output a formulas generator is asked for. The report sections and the code
	/// object factories spell the kinds differently; each spelling is an alias of one kind.
	/// </summary>
	public enum ConnOutputType
	{
		Bolt,
		Plate,
		PreloadedBolt,
		Anchor,
		AnchorForces,
		Weld,
		ConcreteBlock,
		BasePlateShear,
		Pin,

		Bolts = Bolt,
		bolt = Bolt,
		CheckPlates = Plate,
		plate = Plate,
		CheckBolts = PreloadedBolt,
		preLoadedBolt = PreloadedBolt,
		AnchorsStressResults = Anchor,
		anchorTypeS = Anchor,
		AnchorsStressResultsInCompression = AnchorForces,
		anchorTypeC = AnchorForces,
		weld = Weld,
		ConcreteBlocks = ConcreteBlock,
		concreteBlock = ConcreteBlock,
		BasePlatesShear = BasePlateShear,
		basePlateShear = BasePlateShear,
		EN1993_1_8_Pin = Pin,
	}
}
