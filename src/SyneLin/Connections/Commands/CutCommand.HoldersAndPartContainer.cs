/*
 * Decides whether a weld's segment coincides with a polyline's segment, ignoring direction, and
 * holds a plate reference and a settable list of cut items.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Singletons;
using System.Collections.Generic;

namespace SyneLin.Connections.Commands
{
	public partial class CutCommand : ConnectionCommandBase
	{
		private sealed partial class PolyLineHolder
		{
			internal bool MatchesWeld(IWeld weld)
			{
				// Both sides compare only the segment at index 0, from the weld's nested value and
				// from PolyLine.
				ISegment3D segment3D = SingletonHolder0853.Invoke(InstanceHolder03312.Invoke(InstanceHolder0208.Invoke(weld)), 0);
				ISegment3D segment3D2 = SingletonHolder0853.Invoke(PolyLine, 0);
				bool result;
				// Matches when both endpoint pairs agree within 1E-06 in the same order or
				// crosswise, so a weld running A to B matches a polyline running B to A.
				if (InstanceHolder09011.Test(ValueHolder64.Invoke(segment3D), ValueHolder64.Invoke(segment3D2), 1E-06)
					&& InstanceHolder09011.Test(SegmentEnd.Invoke(segment3D), SegmentEnd.Invoke(segment3D2), 1E-06)
					|| InstanceHolder09011.Test(SegmentEnd.Invoke(segment3D), ValueHolder64.Invoke(segment3D2), 1E-06)
					&& InstanceHolder09011.Test(ValueHolder64.Invoke(segment3D), SegmentEnd.Invoke(segment3D2), 1E-06))
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
		}

		private struct PlateHolder2
		{
			public IPlate Plate;
		}
	}
}
namespace Singletons
{
	internal sealed class PartContainer
	{
		/// <summary>
		/// Has no initializer, so Parts returns null until it is assigned.
		/// </summary>
		private System.Collections.Generic.IList<CutItem> parts;

		public PartContainer()
		{
		}

		public System.Collections.Generic.IList<CutItem> Parts
		{
			get
			{
				return parts;
			}
			set
			{
				parts = value;
			}
		}
	}
}
