using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Shows the axial force of an anchor in tension (or with a force rounded to zero).
	/// </summary>
	public class AnchorageBaseTensileForceCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseTensileForceCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltTensionForce));
		}
	}
}
