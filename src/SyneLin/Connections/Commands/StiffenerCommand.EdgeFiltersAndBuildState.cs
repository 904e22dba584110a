/*
 * Holds helper types for the stiffener command. BeamPlaneClosure gains a distance-from-plane
 * helper. Two near-identical filters test whether any segment derived from a plate passes a
 * predicate, defaulting to membership in a given segment set. A mutable struct groups the context,
 * model, parameters, beam, cross-section, bounds, plates, origin, direction, plate and material
 * into one value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using Singletons;

using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		private sealed partial class BeamPlaneClosure
		{
			/// <summary>
			/// Passes the instance's Plane and the point to PlaneMath.DistanceFromPlane, so Plane
			/// must be set before calling.
			/// </summary>
			internal double ProjectPoint(IPoint3D point)
			{
				return ModelHelpers.PlaneMath.DistanceFromPlane(Plane, point);
			}
		}

		/// <summary>
		/// Lets one plate test use either a caller-supplied predicate or a membership check against
		/// Segments.
		/// </summary>
		private sealed class EdgeFilter
		{
			public IEnumerable<ISegment3D> Segments;

			public Func<ISegment3D, bool> SegmentFilter;

			internal bool HasSegmentMatch(IPlate plate)
			{
				var plateSegments = ModelHelpers.StaticHolder043.Invoke(ModelHelpers.SingletonHolder1166.Invoke(ModelHelpers.SelfHolder1032.Invoke(plate)));
				// A null SegmentFilter is replaced by ContainsSegment on first call and kept, so
				// Segments must be set by then. Any stops at the first match and returns false on
				// an empty sequence.
				return plateSegments.Any(SegmentFilter ?? (SegmentFilter = ContainsSegment));
			}

			internal bool ContainsSegment(ISegment3D segment)
			{
				// Enumerable.Contains matches by the segment's own equality, not by geometry.
				return Segments.Contains(segment);
			}
		}

		private sealed class EdgeFilterState
		{
			public IEnumerable<ISegment3D> Segments;

			public Func<ISegment3D, bool> SegmentFilter;

			internal bool HasMatchingSegment(IPlate plate)
			{
				IEnumerable<ISegment3D> plateSegments = ModelHelpers.StaticHolder043.Invoke(ModelHelpers.SingletonHolder1166.Invoke(ModelHelpers.SelfHolder1032.Invoke(plate)));
				// Same lazy default as EdgeFilter, with the field read once into a local before
				// the check.
				Func<ISegment3D, bool> filter = SegmentFilter;
				if (filter == null)
				{
					filter = SegmentFilter = ContainsSegment;
				}

				return plateSegments.Any(filter);
			}

			internal bool ContainsSegment(ISegment3D segment)
			{
				return Segments.Contains(segment);
			}
		}

		/// <summary>
		/// Auto layout lets the runtime reorder these fields, so nothing may depend on their order.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		private struct StiffenerBuildState
		{
			public IScriptExecutionContext ScriptContext;
			public IConnectionModel ConnectionModel;
			public IStiffenerParam StiffenerParam;
			public IConnectedBeam ConnectedBeam;
			public ICrossSection CrossSection;
			public Rect Bounds;
			public List<IPlate> Plates;
			public System.Windows.Media.Media3D.Point3D Origin;
			public System.Windows.Media.Media3D.Vector3D Direction;
			public IPlate Plate;
			public IMaterial Material2;
		}
	}
}
