using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A continuous weld joining two weldable parts.
	/// </summary>
	public class Weld : ConnectionPartBase, IWeld
	{
		public Weld(IWeldable part1, IWeldable part2)
		{
			ConnectedParts = new[] { part1, part2 };
		}

		/// <summary>
		/// Copy constructor; the parts, material and geometry are shared with other.
		/// </summary>
		public Weld(IWeld other)
		{
			Id = other.Id;
			Name = other.Name;
			UniqueId = other.UniqueId;
			OperationId = other.OperationId;
			OperationSubId = other.OperationSubId;
			Parameters = other.Parameters;
			IsValidForAnalysis = other.IsValidForAnalysis;
			ConnectedParts = (IWeldable[])other.ConnectedParts?.Clone();
			WeldType = other.WeldType;
			Size = other.Size;
			Material = other.Material;
			Geometry = other.Geometry;
			Placement = other.Placement;
		}

		/// <summary>
		/// The repository that holds the weld.
		/// </summary>
		public object Owner { get; set; }

		/// <summary>
		/// The parameter that made the weld.
		/// </summary>
		public object CutMaker => Parameters;

		/// <summary>
		/// Weld lines on the first and second part, and the weld thickness.
		/// </summary>
		protected (IPolyLine3D Item1, IPolyLine3D Item2, double Thickness) Parts => (Geometry?.FirstLine, Geometry?.SecondLine, Size);

		public IWeldable[] ConnectedParts { get; set; }

		public IWeldable[] GetConnectedParts() => ConnectedParts;

		public WeldTypeCode WeldType { get; set; }

		public double Size { get; set; }

		public IMaterial Material { get; set; }

		public IMaterial GetMaterial() => Material;

		public WeldGeometry Geometry { get; set; }

		public WeldLinePlacemet Placement { get; set; }

		public virtual IWeld Clone() => new Weld(this);
	}
}
