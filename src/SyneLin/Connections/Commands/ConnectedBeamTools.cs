/*
 * Builds connected beams for a connection model, either by extruding a cross-section center line
 * or from one custom plate outline, and builds those plates with their openings. Each beam method
 * takes a new id from the model, assigns the beam properties and picks a material. The center-line
 * methods then hand the geometry to ExtrudeCss. CreateBySinglePlate instead sets the plate, the
 * coordinate systems, the bounding box and the reference line itself. Ids come from the model's
 * GetNextBeamId, so every new beam, and every plate created with addToModel true, uses up one id.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.Connections.Commands;

public static partial class ConnectedBeamTools
{
	public static IConnectedBeam ExtrudeCssCenterLine(IScriptExecutionContext context, IConnectionModel model, ICssCenterLine centerLine, IBeamProperties beamProperties, ICrossSection css, bool isUncoiled, bool isSupported)
	{
		IConnectedBeam connectedBeam = new ConnectedBeam(model.GetNextBeamId(), context);
		connectedBeam.AssignBeamProperties(beamProperties);
		// The material comes from the beam properties and the section; it is fixed before
		// ExtrudeCss fills in the beam geometry.
		IMaterial material = GetMaterialForSection(context, beamProperties, css);
		ExtrudeCss(context, centerLine, beamProperties, css, isUncoiled, isSupported, connectedBeam, material, model);
		return connectedBeam;
	}

	/// <summary>
	/// Unlike ExtrudeCssCenterLine, this starts from a new steel material and lowers it to the
	/// weakest structural steel beam already in the model.
	/// </summary>
	public static IConnectedBeam ExtrudeCssCenterLineForSolid(IScriptExecutionContext context, IConnectionModel model, ICssCenterLine centerLine, IBeamProperties beamProperties, ICrossSection css, bool isUncoiled, bool isSupported)
	{
		IConnectedBeam connectedBeam = new ConnectedBeam(model.GetNextBeamId(), context);
		connectedBeam.AssignBeamProperties(beamProperties);
		GALVENO.StructModel.Libraries.Material.MaterialSteel materialSteel = new GALVENO.StructModel.Libraries.Material.MaterialSteel();
		// For any other model type the loop is skipped and the new material keeps its default
		// values.
		if (model is ConnectionModel connectionModel)
		{
			foreach (KeyValuePair<int, IConnectedBeam> item in ((IEnumerable<KeyValuePair<int, IConnectedBeam>>)connectionModel.Beams))
			{
				// Only structural beams with a steel material count. A beam's values are copied
				// only when its FYk is below the value held so far, which starts at the new
				// material's default. After the loop the material carries the strengths and
				// strains of the lowest-FYk beam that beat that default.
				if (item.Value.BeamType == BeamType.Structural && item.Value is ConnectedBeam beam && beam.MaterialWrapper is GALVENO.StructModel.Libraries.Material.MaterialSteel materialSteel2 && materialSteel2.FYk < materialSteel.FYk)
				{
					materialSteel.AddMaterialStreses(materialSteel2.FYk);
					materialSteel.FYk = materialSteel2.FYk;
					materialSteel.FUk = materialSteel2.FUk;
					materialSteel.FYd = materialSteel2.FYd;
					materialSteel.FUd = materialSteel2.FUd;
					materialSteel.EpsYk = materialSteel2.EpsYk;
					materialSteel.EpsUk = materialSteel2.EpsUk;
				}
			}
		}
		ExtrudeCss(context, centerLine, beamProperties, css, isUncoiled, isSupported, connectedBeam, materialSteel, model);
		return connectedBeam;
	}

	internal static IConnectedBeam CreateFromCenterLine(IScriptExecutionContext context, IConnectionModel model, IBeamProperties beamProperties, IAddedMemberParam addedMemberParam, ICrossSection css)
	{
		CssCenterLine cssCenterLine = new CssCenterLine();
		// The custom outline is flattened into a 2D polyline, then split so that each segment
		// becomes its own center-line segment.
		IPolyLine2D polyLine2D = ConvertToPolyLine2D(addedMemberParam.CustomGeometry.Outline, 10.0, true);
		// vertex holds the end of the previous segment, so each single-segment polyline starts
		// where the last one ended.
		IdaComPoint2D vertex = polyLine2D.StartPoint;
		foreach (CI.Geometry2D.ISegment2D segment in polyLine2D.Segments)
		{
			PolyLine2D element = new PolyLine2D
			{
				StartPoint = new System.Windows.Point(vertex.X,
				vertex.Y)
			};
			element.Segments.Add(segment);
			CenterLineSegment centerLineSegment = new CenterLineSegment
			{
				Thickness = 0.0001,
				SegmentType = default(CenterLineSegmentType),
				SourceElement = element
			};
			cssCenterLine.CenterLineSegments.Add(centerLineSegment);
			vertex = segment.EndPoint;
		}
		// The as-cast returns null if the extruded beam is not a ConnectedBeam.
		return ExtrudeCssCenterLine(context, model, cssCenterLine, beamProperties, css, isUncoiled: false, isSupported: false) as ConnectedBeam;
	}

	public static IConnectedBeam CreateBySinglePlate(IScriptExecutionContext context, IConnectionModel model, ICssCenterLine centerLine, IBeamProperties beamProperties, ICrossSection css, IAddedMemberParam addedMemberParam)
	{
		IConnectedBeam connectedBeam = new ConnectedBeam(model.GetNextBeamId(), context);
		connectedBeam.AssignBeamProperties(beamProperties);
		IMaterial material = GetMaterialForSection(context, beamProperties, css);
		IPlate plate = CreatePlate(context, addedMemberParam, model);
		// The coordinate system is read as twelve values: the origin, then three axis vectors.
		double[] array = addedMemberParam.CoordSystem.ToArray();
		Matrix44 matrix = new Matrix44(new Point3D(array[0], array[1], array[2]), new Vector3D(array[3], array[4], array[5]), new Vector3D(array[6], array[7], array[8]), new Vector3D(array[9], array[10], array[11]));
		plate.PartType = ConnectionPartType.Member;
		plate.Thickness = addedMemberParam.Thickness;
		plate.Material = material;
		// The plate gets an identity LCS. The beam LCS carries the placement and is used below to
		// move the bounding-box corners to global coordinates.
		plate.LCS = new Matrix44(new Point3D(0.0, 0.0, 0.0), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 1.0, 0.0), new Vector3D(0.0, 0.0, 1.0));
		connectedBeam.LCS = matrix;
		connectedBeam.LCS.Origin = matrix.Origin;
		connectedBeam.Plates.Add(1, plate);
		// The map starts empty, so the plate is stored under the first center-line segment in a
		// new Plates list. First() requires at least one segment.
		Dictionary<GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment, Plates> dictionary = new Dictionary<GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment, Plates>(centerLine.Segments.Count);
		if (dictionary.TryGetValue(centerLine.Segments.First(), out var value))
		{
			value.Add(plate);
		}
		else
		{
			Dictionary<GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment, Plates> obj = dictionary;
			GALVENO.StructModel.Libraries.CrossSection.ICssCenterLineSegment key = centerLine.Segments.First();
			Plates obj2 = new Plates();
			obj2.Add(plate);
			obj.Add(key, obj2);
		}
		// This box holds the plate outline in local coordinates. Its two corners, transformed to
		// global coordinates, are added to the circumscribed box, which spans 0 to Length.
		BoundingBox3D boundingBox3D = new BoundingBox3D();
		boundingBox3D.Inflate(plate.Geometry.Outline);
		CircumscribedBox istruc = new CircumscribedBox(connectedBeam, 0.0, addedMemberParam.Length, dictionary, null);
		connectedBeam.BoundingBoxInLcs = istruc;
		istruc.Add(matrix.TransformToGCS(boundingBox3D.MinimumValue));
		istruc.Add(matrix.TransformToGCS(boundingBox3D.MaximumValue));
		PolyLine3D polyLine3D = new PolyLine3D();
		// The reference line runs along local X, from the box's minimum X to its maximum X at y =
		// z = 0, and is then mapped to global coordinates.
		LineSegment3D item = new LineSegment3D(matrix.TransformToGCS(new CI.Geometry3D.Point3D(boundingBox3D.MinimumValue.X, 0.0, 0.0)), matrix.TransformToGCS(new CI.Geometry3D.Point3D(boundingBox3D.MaximumValue.X, 0.0, 0.0)));
		polyLine3D.Segments.Add(item);
		connectedBeam.ReferenceLine = polyLine3D;
		return connectedBeam;
	}

	internal static IPlate CreatePlate(IScriptExecutionContext context, IAddedMemberParam addedMemberParam, IConnectionModel model, bool addToModel = true, IMatrix44 lcs = null)
	{
		// With addToModel false the plate takes no id from the model.
		IPlate plate = ((!addToModel) ? new Plate() : new Plate(model.GetNextBeamId(), context));
		IRegion3D spacePolygon = plate.Geometry;
		IPolyLine3D spacePolygon2 = spacePolygon.Outline;
		IPolyLine3D toAdd = ConvertToPolyLine3D(addedMemberParam.CustomGeometry.Outline);
		// If the outline cannot be converted, the plate is left with an empty outline, but its
		// openings are still processed.
		if (toAdd != null)
		{
			if (lcs != null)
			{
				// When an lcs is given, the outline and each opening are moved with it before use.
				GeomOperation.TransformToGCS(lcs, toAdd);
			}
			foreach (CI.Geometry3D.ISegment3D item in toAdd.Segments)
			{
				spacePolygon2.Add(item);
			}
			spacePolygon2.Close();
		}
		if (addedMemberParam.CustomGeometry.Openings != null)
		{
			foreach (SyneLin.GeometricItems.Polyline opening in addedMemberParam.CustomGeometry.Openings)
			{
				CI.Geometry3D.IPolyLine3D spacePolygon3 = ConvertToPolyLine3D(opening);
				if (spacePolygon3 != null)
				{
					if (lcs != null)
					{
						GeomOperation.TransformToGCS(lcs, spacePolygon3);
					}
					// Clockwise openings are reversed, so every stored opening has the same
					// winding.
					if (CI.Geometry3D.GeomOperation.GetOrientation(spacePolygon3, new Vector3D(), 2).IsClockwise())
					{
						spacePolygon3 = CI.Geometry3D.GeomOperation.Reverse(spacePolygon3);
					}
					spacePolygon.Openings.Add(spacePolygon3);
				}
			}
		}
		return plate;
	}
}
