using System;

namespace AnalysisModel
{
	/// <summary>
	/// A bush (spring) element between two nodes A and B: the id of its property (PBush), its
	/// orientation vector and local coordinate system.
	/// </summary>
	[Serializable]
	public class CBush : AnalysisElemBase
	{
		public int NodeA { get; set; }

		public int NodeB { get; set; }

		public int Node1 { get { return NodeA; } set { NodeA = value; } }

		public int Node2 { get { return NodeB; } set { NodeB = value; } }

		public int GetLocalA()
		{
			return NodeA;
		}

		public int GetLocalB()
		{
			return NodeB;
		}

		public int PropertyId { get; set; }

		public int PBushId { get { return PropertyId; } set { PropertyId = value; } }

		public int MatId { get; set; }

		/// <summary>Orientation vector of the element.</summary>
		public double OrientationX { get; set; }

		public double OrientationY { get; set; }

		public double OrientationZ { get; set; }

		public double X0 { get { return OrientationX; } set { OrientationX = value; } }

		public double Y0 { get { return OrientationY; } set { OrientationY = value; } }

		public double Z0 { get { return OrientationZ; } set { OrientationZ = value; } }

		public double Distance { get; set; }

		public object LocalCoordinateSystem { get; set; }
	}
}
