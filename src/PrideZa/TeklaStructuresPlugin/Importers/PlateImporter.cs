using PrideZa.BimApi;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importer;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using UnitConverter = global::Singletons.UnitConverter;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	/// <summary>
	/// Importer for plates: a contour plate becomes a plate with its thickness, material, origin,
	/// local coordinate system and outline in that system, in metres.
	/// </summary>
	internal class PlateImporter : IImporter
	{
		private readonly IImportContext context;

		public PlateImporter(IImportContext context)
		{
			this.context = context;
		}

		/// <summary>
		/// The plate object for the part, keyed by the part's GUID.
		/// </summary>
		public virtual Plate GetPlateInstace(Part part)
		{
			return new Plate(context, part.Identifier.GUID.ToString());
		}

		/// <inheritdoc />
		public IIdeaObject GetIdeaObject(object no)
		{
			if (no is string globalId)
			{
				no = TeklaStructuresModel.GetModel().SelectModelObject(new Identifier(globalId));
			}

			// Only contour plates are plates; any other part yields null.
			if (!(no is ContourPlate part))
			{
				return null;
			}

			Plate plate = GetPlateInstace(part);
			double thickness = 0.0;
			part.GetReportProperty("THICKNESS", ref thickness);
			plate.Thickness = UnitConverter.ToVector3D(context, thickness, 0.0, 0.0).X;
			plate.MaterialName = part.Material.MaterialString;

			CoordinateSystem cs = part.GetCoordinateSystem();
			Vector axisX = cs.AxisX.GetNormal();
			Vector axisY = cs.AxisY.GetNormal();
			Vector axisZ = Vector.Cross(axisX, axisY).GetNormal();
			plate.OriginNo = cs.Origin;
			plate.LocalCoordinateSystem = new CoordSystemByVector
			{
				VecX = new Vector3D(axisX.X, axisX.Y, axisX.Z),
				VecY = new Vector3D(axisY.X, axisY.Y, axisY.Z),
				VecZ = new Vector3D(axisZ.X, axisZ.Y, axisZ.Z),
			};

			// The contour points in the plate's system (chamfers are not followed), closed back to
			// the first point.
			var outline = new PolyLine2D();
			foreach (Point point in part.Contour.ContourPoints)
			{
				Vector d = point - cs.Origin;
				IdeaVector3D local = UnitConverter.ToVector3D(context, Vector.Dot(d, axisX), Vector.Dot(d, axisY), 0.0);
				var local2D = new Point2D(local.X, local.Y);
				if (outline.StartPoint == null)
				{
					outline.StartPoint = local2D;
				}
				else
				{
					outline.Segments.Add(new LineSegment2D { EndPoint = local2D });
				}
			}

			if (outline.StartPoint != null)
			{
				outline.Segments.Add(new LineSegment2D { EndPoint = new Point2D(outline.StartPoint.X, outline.StartPoint.Y) });
			}

			plate.Geometry = new Region2D { Outline = outline };
			return plate;
		}
	}
}
