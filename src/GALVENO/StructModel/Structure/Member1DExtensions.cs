using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The geometry and the elements of a 1D member.
	/// </summary>
	public static class Member1DExtensions
	{
		/// <summary>The axis of the member, on which positions along it are resolved.</summary>
		public static IPolyLine3D GetParentObject(this IMember1D member)
		{
			return member.Geometry;
		}

		/// <summary>The element of the member lying on the segment of its axis; null when none does.</summary>
		public static IElement1D GetElement1DBySegment(this IMember1D member, ISegment3D segment)
		{
			return member.Elements1D?.FirstOrDefault(e => e.Segment == segment);
		}

		/// <summary>The cross-sections of the member: those its elements begin with, from its start to its end, each once.</summary>
		public static IList<ICrossSection> CrossSections(this IMember1D member)
		{
			return (member.Elements1D ?? new List<IElement1D>()).Select(e => e.CrossSectionBegin).Distinct().ToList();
		}

		/// <summary>The elements of the member that lie in its spans, from its start to its end.</summary>
		public static IList<ISpanElement> GetElements(this IMember1D member)
		{
			return (member.Elements1D ?? new List<IElement1D>()).OfType<ISpanElement>().ToList();
		}
	}
}
