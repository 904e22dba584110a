using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A plate of the connection model: a planar region of a given thickness, placed by its LCS,
	/// with the welds attached to it. Its Region (also Geometry) holds the outline and openings in
	/// global coordinates; the plate's plane passes through the LCS origin.
	/// </summary>
	public class Plate : ConnectionPartBase, IPlate
	{
		private IRegion3D geometry;

		private IMatrix44 lcs;

		// plate normal recomputed by Refresh; null while the normal is the LCS Z axis
		private Vector3D normal;

		/// <summary>
		/// An empty plate: an outline with no segment for the caller to fill, the identity LCS.
		/// </summary>
		public Plate()
		{
			geometry = new Region3D(new PolyLine3D());
			lcs = new Matrix44();
			MyWelds = new List<IWeld>();
			RelatedPlates = new List<IPlate>();
		}

		/// <summary>
		/// An empty plate with the given id, made by the operation that runs in the context.
		/// </summary>
		public Plate(int id, IScriptExecutionContext context)
			: this()
		{
			Id = id;
			OperationId = context.CurrentOperationId;
		}

		/// <summary>
		/// Copy constructor. Region, original geometry and LCS are copied into new objects, so the
		/// copy can be moved or cut without changing the source; ids, owner, parameters, assembly,
		/// material and the related plates are taken over. The source's welds join the source, so
		/// the copy starts with none.
		/// </summary>
		public Plate(IPlate source)
		{
			Id = source.Id;
			Name = source.Name;
			UniqueId = source.UniqueId;
			OperationId = source.OperationId;
			OperationSubId = source.OperationSubId;
			Parameters = source.Parameters;
			IsValidForAnalysis = source.IsValidForAnalysis;
			if (source is ConnectionPartBase part)
			{
				IsGeometryInvalidated = part.IsGeometryInvalidated;
				AssemblyMatrix = part.AssemblyMatrix != null ? new Matrix44(part.AssemblyMatrix) : null;
			}

			if (source is Plate plate)
			{
				Owner = plate.Owner;
				normal = plate.normal != null ? new Vector3D(plate.normal) : null;
			}

			Assembly = source.Assembly;
			Thickness = source.Thickness;
			Material = source.Material;
			MyWelds = new List<IWeld>();
			geometry = CopyRegion(source.Geometry);
			OriginalGeometry = CopyRegion(source.OriginalGeometry);
			OriginalRegion = CopyRegion(source.OriginalRegion);
			lcs = source.LCS != null ? new Matrix44(source.LCS) : null;
			PartType = source.PartType;
			PlateType = source.PlateType;
			IsCopy = source.IsCopy;
			SubIndex = source.SubIndex;
			RelatedPlates = source.RelatedPlates != null ? new List<IPlate>(source.RelatedPlates) : new List<IPlate>();
			PartTypeSequenceNum = source.PartTypeSequenceNum;
			OriginalModelId = source.OriginalModelId;
		}

		/// <summary>
		/// The repository that holds the plate.
		/// </summary>
		public object Owner { get; set; }

		public double Thickness { get; set; }

		public IMaterial Material { get; set; }

		public IList<IWeld> MyWelds { get; private set; }

		public ICompoundConnectionPart Assembly { get; set; }

		/// <summary>
		/// Outline and openings of the plate, the same region as <see cref="Region"/>.
		/// </summary>
		public IRegion3D Geometry => geometry;

		public IRegion3D OriginalGeometry { get; private set; }

		public IRegion3D Region
		{
			get => geometry;
			set => geometry = value;
		}

		public IRegion3D OriginalRegion { get; set; }

		public IMatrix44 LCS
		{
			get => lcs;
			set
			{
				lcs = value;
				normal = null;
			}
		}

		/// <summary>
		/// Normal of the plate's plane: the LCS Z axis, or the normal of the outline once
		/// <see cref="Refresh"/> has recomputed it.
		/// </summary>
		public Vector3D Normal => normal ?? lcs?.AxisZ;

		/// <summary>
		/// Mid-plane of the plate, through the LCS origin.
		/// </summary>
		public Plane3D Plane => CenterPlane;

		public PlateSurface CenterPlane => GetSurface(0.0);

		/// <summary>
		/// The face half the thickness away along the normal.
		/// </summary>
		public PlateSurface UpperPlane => GetSurface(0.5 * Thickness);

		/// <summary>
		/// The face half the thickness away against the normal.
		/// </summary>
		public PlateSurface LowerPlane => GetSurface(-0.5 * Thickness);

		public ConnectionPartType PartType { get; set; }

		public PlateType PlateType { get; set; }

		public bool IsCopy { get; set; }

		public int SubIndex { get; set; }

		public IList<IPlate> RelatedPlates { get; set; }

		public int PartTypeSequenceNum { get; set; }

		public string OriginalModelId { get; set; }

		/// <summary>
		/// The connection model the plate belongs to (<see cref="SetModel"/>); null until it is set.
		/// </summary>
		public IConnectionModel Model { get; private set; }

		/// <summary>
		/// Binds the plate to the connection model it is made for.
		/// </summary>
		public void SetModel(IConnectionModel model)
		{
			Model = model;
		}

		/// <summary>
		/// True for a negative plate (a volume cut out of other parts, not a structural plate).
		/// </summary>
		public bool IsNegative() => PlateType == PlateType.Negative;

		/// <summary>
		/// Box of the outline and openings (arcs by their start, middle and end points).
		/// </summary>
		public BoundingBox3D GetBoundingBox()
		{
			BoundingBox3D box = new BoundingBox3D();
			if (geometry?.Outline != null)
			{
				box.Inflate(geometry.Outline);
				foreach (IPolyLine3D opening in geometry.Openings)
				{
					box.Inflate(opening);
				}
			}

			return box;
		}

		/// <summary>
		/// Recomputes the plate's normal from its current outline (Newell's method, so its sense
		/// follows the outline's winding); an outline with no area keeps the LCS Z axis.
		/// </summary>
		public void Refresh()
		{
			IMatrix44 outlinePlane = geometry?.Outline != null && geometry.Outline.Segments.Count > 0 ? GeomOperation.GetMatrixPlane(geometry) : null;
			normal = outlinePlane?.AxisZ;
		}

		/// <summary>
		/// Drops the modified geometry: the plate takes pltGeometry as its geometry and as the
		/// original one, or, when it is null, goes back to a copy of the original geometry.
		/// </summary>
		public void ResetGeometry(IRegion3D pltGeometry = null)
		{
			if (pltGeometry != null)
			{
				OriginalGeometry = pltGeometry;
				geometry = CopyRegion(pltGeometry);
			}
			else if (OriginalGeometry != null)
			{
				geometry = CopyRegion(OriginalGeometry);
			}
		}

		/// <summary>
		/// Replaces the geometry by the modified one; the geometry before the first change is kept
		/// as the original.
		/// </summary>
		public void SetModifiedGeometry(IRegion3D modifiedGeometry)
		{
			if (OriginalGeometry == null)
			{
				OriginalGeometry = geometry;
			}

			geometry = modifiedGeometry;
		}

		public SyneLin.Connections.Data.PlateEditor.PlateEditorSource GetPlateEditorSource()
		{
			// PlateEditorSource holds no data and nothing reads what a plate would put in it
			throw new NotSupportedException();
		}

		public void AdaptPlateGeometry(IScriptExecutionContext context, IConnectionModel model, IRegion2D newGeometry, IDictionary<int, int> edgeConversionTable, IList<int> supportedEdges)
		{
			// no caller shows how the edge table and the supported edges move welds and supports
			throw new NotSupportedException();
		}

		private PlateSurface GetSurface(double offset)
		{
			Vector3D n = Normal;
			if (lcs == null || n == null)
			{
				return new PlateSurface(this);
			}

			System.Windows.Media.Media3D.Vector3D direction = n.ToMediaVector();
			direction.Normalize();
			System.Windows.Media.Media3D.Point3D point = lcs.Origin.ToMediaPoint() + offset * direction;
			return new PlateSurface(this, point, direction);
		}

		private static IRegion3D CopyRegion(IRegion3D region)
		{
			if (region == null)
			{
				return null;
			}

			Region3D copy = new Region3D(CopyPolyLine(region.Outline)) { LCS = region.LCS };
			foreach (IPolyLine3D opening in region.Openings)
			{
				copy.AddOpening(CopyPolyLine(opening));
			}

			return copy;
		}

		private static IPolyLine3D CopyPolyLine(IPolyLine3D polyline) =>
			polyline == null ? null : new PolyLine3D(polyline.Segments.Select(s => GeomOperation.CloneSegment(s, true)));
	}
}
