using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure.Reinforcement3D
{
	/// <summary>
	/// Stirrups of a tapered member: the stirrup shape changes along the member from
	/// <see cref="Shape"/> at the start to <see cref="EndShape"/> at the end.
	/// </summary>
	public class RebarTaperedStirrups : IRebarStirrups
	{
		public RebarTaperedStirrups()
		{
		}

		public RebarTaperedStirrups(int id)
		{
			Id = id;
		}

		public int Id { get; set; }

		public double Diameter { get; set; }

		public bool IsClosed { get; set; }

		public IMatReinforcement Material { get; set; }

		/// <summary>The shape of the first stirrup.</summary>
		public IRebarShape Shape { get; set; }

		/// <summary>The shape of the last stirrup.</summary>
		public IRebarShape EndShape { get; set; }

		public IList<IRebarStirrupPattern> Patterns { get; } = new List<IRebarStirrupPattern>();

		public IRebarParentElementBase ParentElement { get; private set; }

		/// <summary>
		/// Places the stirrups on the design member, or on the given span of the member of it that
		/// has that span.
		/// </summary>
		public void SetPlacement(IDesignMember member, ISpan span)
		{
			if (span == null)
			{
				ParentElement = new RebarParentElementDesignMember(member);
				return;
			}

			IMember1D member1D = member.Members.OfType<IMember1D>()
				.FirstOrDefault(m => m.HasSpans && m.SpanDefinition != null && m.SpanDefinition.Spans.Contains(span));
			ParentElement = new SpanRebarParentElementDesignMember(member, member1D, span);
		}
	}
}
