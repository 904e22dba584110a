using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Compressive (buckling) resistance of a stand-off anchor (gap contact); it shows the compressive
	/// force too, which the tables of anchors in compression read from BoltTensionForce.
	/// </summary>
	public class AnchorageStandOffCompressionCalculation : AnchorageCalculationDecorator
	{
		public AnchorageStandOffCompressionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltTensionForce), nameof(BoltCheckResData.StandOffGap), nameof(BoltCheckResData.CompressionResistance), nameof(BoltCheckResData.UnityCheckCompression));
		}
	}
}
