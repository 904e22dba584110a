/*
 * Chooses the pre-design strategy for an operation. GetInstanceForPreDesign fetches the
 * operation's parameter object from the connection model, and GetStrategy maps the interface that
 * object implements to a new strategy built with the given pre-design settings. Passing the first
 * method's result to the second gives null when the operation has no parameters or its parameter
 * type is not listed.
 */
namespace ConModeler.ConnectionPlugIn
{
	using CI.ApplicationSettings.PreDesign;
	using SyneLin.Connections;
	using SyneLin.Connections.Model;
	using PrideZa.ConnectionChecks.Service.PDesign;

	public class PDSelection : IPDSelection
	{
		/// <summary>
		/// GetInstanceForPreDesign
		/// </summary>
		public object GetInstanceForPreDesign(IConnectionModel connectionModel, int operationId)
		{
			// The TryGetValue result is ignored; a missing operation id leaves res at its default,
			// which for a standard dictionary is null.
			connectionModel.Parameters.TryGetValue(operationId, out var res);
			return res;
		}

        /// <summary>
        /// GetStrategy
        /// </summary>
        public IPDStrategy GetStrategy(IPDSettings pDSettings, object dataForPreDesign)
        {
			// Stays null when the data is null or matches none of the listed parameter interfaces.
			IPDStrategy strategy = null;

			// Tests run in order and the first match wins, so an object implementing several of
			// these interfaces gets the strategy of the earliest one.
			if (dataForPreDesign is IFinPlateParam)
			{
				strategy = new FinPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IPlateOpeningParam)
			{
				strategy = new OpeningStrategy(pDSettings);
			}
			else if (dataForPreDesign is ICutBeamParam)
			{
				strategy = new CutBeamStrategy(pDSettings);
			}
			else if (dataForPreDesign is IStiffenerParam)
			{
				strategy = new StiffenerStrategy(pDSettings);
			}
			else if (dataForPreDesign is IColumnWidenerParam)
			{
				// Column wideners and plate wideners both map to WidenerStrategy.
				strategy = new WidenerStrategy(pDSettings);
			}
			else if (dataForPreDesign is IRibParam)
			{
				strategy = new RibStrategy(pDSettings);
			}
			else if (dataForPreDesign is IEndPlateParam)
			{
				strategy = new EndPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is ISpliceParam)
			{
				strategy = new SpliceStrategy(pDSettings);
			}
			else if (dataForPreDesign is IAddedMemberParam)
			{
				strategy = new AddedMemberStrategy(pDSettings);
			}
			else if (dataForPreDesign is ISolidParam)
			{
				// Solid parameters are handled by NegativeVolumeStrategy.
				strategy = new NegativeVolumeStrategy(pDSettings);
			}
			else if (dataForPreDesign is IBasePlateParam)
			{
				strategy = new BasePlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IGussetParam)
			{
				strategy = new GussetPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is ICutPlateParam2)
			{
				strategy = new CutPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IBeamSegmentStubParam)
			{
				strategy = new StubStrategy(pDSettings);
			}
			else if (dataForPreDesign is IPlateWidenerParam)
			{
				strategy = new WidenerStrategy(pDSettings);
			}
			else if (dataForPreDesign is IPlate2PlateParam)
			{
				strategy = new Plate2PlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IGeneralWeldParam)
			{
				strategy = new GeneralWeldStrategy(pDSettings);
			}
			else if (dataForPreDesign is ICleatParam)
			{
				strategy = new CleatStrategy(pDSettings);
			}
			else if (dataForPreDesign is IGeneralPlateParam)
			{
				strategy = new GeneralPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is ITonguePlateParam)
			{
				strategy = new TonguePlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IEndPlateOnFlangesParam)
			{
				strategy = new EndPlateOnFlangesStrategy(pDSettings);
			}
			else if (dataForPreDesign is ITimberConnectingPlateParam)
			{
				strategy = new TimberConnectingPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is ITimberGussetPlateParam)
			{
				// Timber gusset plates get EmptyStrategy, a non-null strategy, rather than falling
				// through to null.
				strategy = new EmptyStrategy(pDSettings);
			}

			return strategy;
		}
	}
}
