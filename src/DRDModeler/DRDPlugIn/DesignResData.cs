using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Design result of one calculation case and increment: the extreme principal stresses and the
	/// position of each in the model plane.
	/// </summary>
	public class DesignResData
	{
		public string CalcCaseName { get; set; }

		public double Increment { get; set; }

		public double Sig1Max { get; set; }

		public Vector2D Sig1MaxPos { get; set; }

		public double Sig1Min { get; set; }

		public Vector2D Sig1MinPos { get; set; }

		public double Sig2Max { get; set; }

		public Vector2D Sig2MaxPos { get; set; }

		public double Sig2Min { get; set; }

		public Vector2D Sig2MinPos { get; set; }
	}
}
