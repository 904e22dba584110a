/*
 * Converts OpenModel 2D geometry and cross-section objects into their structural-model
 * counterparts by filling in a target object (smObj) that the caller has already created. Each
 * converter casts both objects and does nothing if either cast fails. Nested points and segments
 * are sent back through creator.ConvertObject, so the creator's type dispatch handles them.
 * ConvertCrossSection routes by open type to component or parameter conversion. The cold-formed
 * converter builds a new section from an outline, alpha, thickness and material. The component
 * converter copies components, renumbers duplicate ids, and for multi-component sections of
 * undefined type attaches a Gcss components attribute.
 */
using CI.BasicTypes;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using CI.ProjectData;
using CI.StructElem;
using CI.StructElem.BarStructuralElements;
using CI.StructElem.CFELib;
using CI.StructElem.FinitElemPolylineAndPoint;
using CI.StructElem.ShellStructuralElements;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Section;
using GALVENO.StructModel.Physical;
using GALVENO.StructModel.Topological;
using GALVENO.StructModel.Topological.SubspaceGeometry;
using CI.VolumeObj;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Result;
using StructuralModelTools.Creator.FactoryTools;
using StructuralTools.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using OPENCONSTS = SyneLin.OpenModel.CrossSection.CssConstants;
using Point = System.Windows.Point;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Rebuilds the target polyline from scratch: it resets the contour count, sets the start
		/// point from the converted first point, and refills the path with converted segments in
		/// the open path's order.
		/// </summary>
		private bool ConvertPolyline2D(StructuralModelCreator creator, object openObj, object smObj,
			OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			var strPolyline2D = smObj as PolyLine2D;
			if (strPolyline2D != null)
			{
				var openPolyline2D = openObj as SyneLin.OpenModel.Geometry2D.PolyLine2D;
				if (openPolyline2D != null)
				{
					strPolyline2D.numberOfContours = 0;

					var pt = (Point)creator.ConvertObject(openPolyline2D.PointFirst, openModel, false, refMap, messages);
					strPolyline2D.StartPoint = new IdaComPoint2D(pt.X, pt.Y);

					// Clearing first makes the conversion replace any existing segments rather
					// than append to them.
					strPolyline2D.path.Clear();
					foreach (var seg in openPolyline2D.Path)
					{
						Segment2D strSeg = creator.ConvertObject(seg, openModel, false, refMap, messages) as Segment2D;
						strPolyline2D.path.Add(strSeg);
					}
				}
			}
			return true;
		}

		private bool ConvertPolygon2D(StructuralModelCreator creator, object openObj, object smObj,
			OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			var strPolygon2D = smObj as Polygon2D;
			if (strPolygon2D != null)
			{
				var openPolygon2D = openObj as SyneLin.OpenModel.Geometry2D.Polygon2D;
				if (openPolygon2D != null)
				{
					// The polygon is emptied so that afterwards it holds exactly the converted
					// vertices, in the open path's order.
					strPolygon2D.Clear();
					
					foreach (SyneLin.OpenModel.Geometry2D.Point2D point in openPolygon2D.Path)
					{
						var pt = (Point)creator.ConvertObject(point, openModel, false, refMap, messages);
						strPolygon2D.Add(pt);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Only the end point is copied; the open segment exposes no start point here.
		/// </summary>
		private bool ConvertLineSegment2D(StructuralModelCreator creator, object openObj, object smObj,
			OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			var strLineSeg2D = smObj as LineSegment2D;
			if (strLineSeg2D != null)
			{
				var openLineSeg2D = openObj as SyneLin.OpenModel.Geometry2D.LineSegment2D;
				if (openLineSeg2D != null)
				{
					var pt = (Point) creator.ConvertObject(openLineSeg2D.PointEnd, openModel, false, refMap, messages);
					strLineSeg2D.PointEnd = new IdaComPoint2D(pt.X, pt.Y);
				}
			}
			return true;
		}

		private bool ConvertArcSegment2D(StructuralModelCreator creator, object openObj, object smObj,
			OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			var strArcSeg2D = smObj as CircularArcSegment2D;
			if (strArcSeg2D != null)
			{
				var openArcSeg2D = openObj as SyneLin.OpenModel.Geometry2D.ArcSegment2D;
				if (openArcSeg2D != null)
				{
					// The arc's intermediate point is assigned as a WPF Point to PointBottom,
					// while the end point is wrapped in an IdaComPoint2D like the other segments.
					var pt = (Point) creator.ConvertObject(openArcSeg2D.Point, openModel, false, refMap, messages);
					strArcSeg2D.PointBottom = pt;
					pt = (Point) creator.ConvertObject(openArcSeg2D.PointEnd, openModel, false, refMap, messages);
					strArcSeg2D.PointEnd = new IdaComPoint2D(pt.X, pt.Y);
				}
			}
			return true;
		}


		/// <summary>
		/// Returns false for any open type other than the two handled here, so the caller can tell
		/// that nothing was converted.
		/// </summary>
		private bool ConvertCrossSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			if (openObj is CrossSectionComponent)
			{
				return ConvertCrossSectionComponent(creator, openObj, smObj, openModel, refMap, messages);
			}
			if (openObj is CrossSectionParameter)
			{
				return ConvertCrossSectionParameter(creator, openObj, smObj, openModel, refMap, messages);
			}
			return false;
		}
		
		private object ConvertCrossSectionGeneralColdFormed(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			CssFactory cssFactory = new CssFactory(null);
			
			CrossSectionGeneralColdFormed openGeneral = openObj as CrossSectionGeneralColdFormed;
			if (openGeneral == null)
			{
				return null;
			}
			
			SyneLin.OpenModel.Geometry2D.PolyLine2D openOutlineLine = openGeneral.Outline;
			if (openOutlineLine == null)
			{
				return null;
			}
			
			// The material is looked up by the section's material name; the string argument names
			// the location of the outline.
			var material = ConvertMaterial(creator, openGeneral, "CrossSectionGeneralColdFormed.Layers.Outline", openGeneral.MaterialName, openModel, refMap, messages) as IMaterial;
			
			IPolyLine2D outline = new PolyLine2D();
			// The outline is converted directly into a fresh PolyLine2D, bypassing the creator's
			// dispatch.
			ConvertPolyline2D(creator, openOutlineLine, outline, openModel, refMap, messages);
			
			var alpha = openGeneral.Alpha;
			var thickness = openGeneral.Thickness;
			ICrossSection cs = cssFactory.CreateColdFormedPolyLine_cs(outline, alpha, thickness, material);
			
			// The type is set explicitly after creation, and the open section's openings are
			// carried over as an attribute.
			cs.CSType = CrossSectionType.coldFormedSection;
			cs.AddAttribute(openGeneral.Openings);
			return cs;
		}

		
		/// <summary>
		/// Copies the id, openings and components from the open section into the existing
		/// structural section. The components get unique positive ids and a phase of at least 1.
		/// </summary>
		private bool ConvertCrossSectionComponent(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			var sec = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
			var csOpen = openObj as CrossSectionComponent;
			if (sec == null || csOpen == null)
			{
				// A failed cast still returns true, so the caller treats the object as handled.
				return true;
			}
			sec.Id = csOpen.Id;
			sec.AddAttribute(csOpen.Openings);
			// With no components, only the id and openings are transferred.
			if (csOpen.Components.Count == 0)
			{
				return true;
			}

			// maxId is computed once, before the loop, and serves as the base for fresh ids given
			// to duplicates.
			var maxId = csOpen.Components.Max(it => it.Id);
			var hasZero = csOpen.Components.Any(x => x.Id == 0);

			if (hasZero)
			{
				// Id 0 is rejected outright; it is also the value used below for "no next
				// component".
				throw new System.Exception("Components with zero id in base cross section");
			}

			HashSet<int> usedIds = new HashSet<int>();

			foreach (var componetOpen in csOpen.Components)
			{
				GALVENO.StructModel.Libraries.CrossSection.CssComponent component = creator.ConvertObject(componetOpen, openModel, false, refMap, messages) as GALVENO.StructModel.Libraries.CrossSection.CssComponent;
				
				// Phase 0 is promoted to 1, so every copied component has a phase of at least 1.
				if (component.Phase == 0)
				{
					component.Phase = 1;
				}
				int componentId = componetOpen.Id;
				// A repeated id gets the next id above the running maximum. For example, ids 3, 3,
				// 5 give maxId 5, and the second 3 becomes 6, yielding 3, 6, 5.
				if (usedIds.Contains(componentId))
				{
					maxId = maxId + 1;
					componentId = maxId;
				}

				bool addRes = usedIds.Add(componentId);
				component.Id = componentId;
				sec.components.Add(component);
			}

			// Only sections with more than one component and an undefined type are classified. The
			// section becomes concrete if the first component's material is concrete, and uniform
			// otherwise.
			if (sec.components.Count > 1)
			{
				if (sec.CSType == CrossSectionType.undefined)
				{
					sec.CSType = CrossSectionType.uniformCrossSection;
					if (sec.components.First().Material is IMatConcrete)
					{
						sec.CSType = CrossSectionType.concreteSection;
					}

					var paramFactory = new CssFactory(null, null);
					// An existing Gcss components attribute is kept as is; one is built only when
					// it is missing.
					if (!sec.HasAttribute<SyneLin.WsLibCssService.Gcss.GcssComponentsAttribute>())
					{
						var gcssComponents = new SyneLin.WsLibCssService.Gcss.GcssComponentsAttribute();
						foreach (ICssComponent cssComponent in sec.components)
						{
							SyneLin.WsLibCssService.Gcss.CssComponentDataItem cssComponentData = new SyneLin.WsLibCssService.Gcss.CssComponentDataItem();
							(cssComponentData.X, cssComponentData.Y) = (cssComponent.Geometry.Outline.StartPoint.X, cssComponent.Geometry.Outline.StartPoint.Y);
							var region = cssComponent.Geometry.Clone() as IRegion2D;
							cssComponentData.SetCrossSection(paramFactory.CreatePolylineRegion_cs(cssComponent.Material, region, -cssComponentData.X, -cssComponentData.Y, 0));
							cssComponentData.CrossSection.AddAttribute(new ElementAttribute(OPENCONSTS.P_CROSS_SECTION_COMPONENT_ID, cssComponent.Id));
							cssComponentData.AddAttribute(new ElementAttribute(OPENCONSTS.P_CROSS_SECTION_COMPONENT_ID, cssComponent.Id));
							cssComponentData.Id = cssComponent.Id;
							cssComponentData.Phase = cssComponent.Phase;
							// The neighbour links assume ids run from 1 to Count. For example,
							// with ids 1, 2, 3, id 3 gets next 0 and id 1 gets previous 0.
							cssComponentData.NextComponentId = cssComponent.Id == sec.components.Count ? 0 : (cssComponent.Id + 1);
							cssComponentData.PreviousComponentId = cssComponent.Id - 1;
							// The dictionary is keyed by component id, and those ids were made
							// unique in the loop above.
							gcssComponents.Components.Add(cssComponent.Id, cssComponentData);
						}
						sec.AddAttribute(gcssComponents);
					}
				}
			}
			return true;
		}
	}
}
