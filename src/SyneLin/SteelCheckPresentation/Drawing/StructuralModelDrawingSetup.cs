/*
 * Holds the options for drawing a structural model, with defaults set by the constructor and a
 * shallow copy made by Clone.
 */
using SyneLin.StructuralModelPresenter2D;

namespace SyneLin.SteelCheckPresentation.Drawing
{
	public class StructuralModelDrawingSetup
	{
		
		public StructuralModelDrawingSetup()
		{
			this.ActualDmId = -1;
			this.ActualMemberId = -1;
			this.ActualDGId = -1;
			this.DrawStationing = true;
			this.SelectableMember = false;
			this.Projection = Projection3DType.Isometric;
			this.CoordinateSystem = ProjectionCoordinateSystem.OY;
			this.StructureOffset = 1.0;
			this.DrawAllStructure = false;
			this.DrawCss = true;
		}

		public virtual object Clone()
		{
			// Shallow copy: any reference-typed property values are shared with the original, not
			// duplicated.
			return this.MemberwiseClone();
		}

		public int ActualDGId { get; set; }

		public int ActualDmId { get; set; }

		public int ActualMemberId { get; set; }

		public bool DrawStationing { get; set; }

		public bool SelectableMember { get; set; }

		public bool DrawCss { get; set; }

		public Projection3DType Projection { get; set; }

		public ProjectionCoordinateSystem CoordinateSystem { get; set; }

		public double StructureOffset { get; set; }

		public bool DrawAllStructure { get; set; }

		/// <summary>
		/// The constructor does not set this property, so it keeps its type's default value.
		/// </summary>
		public MaterialFilter MaterialFilter { get; set; }
		
	}
}
