using CI.Common.CheckMember;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A rebar parent that is one span of a member of a design member: the rebar follows that span.
	/// </summary>
	public class SpanRebarParentElementDesignMember : RebarParentElementDesignMember, ISpanRebarParentElementDesignMember
	{
		private readonly IMember1D member1D;

		private readonly ISpan span;

		public SpanRebarParentElementDesignMember(IDesignMember designMember, IMember1D member1D, ISpan span)
			: base(designMember)
		{
			this.member1D = member1D;
			this.span = span;
		}

		/// <summary>The span the rebar follows.</summary>
		public ISpan GetSpan()
		{
			return span;
		}

		/// <summary>The member of the design member the span lies on.</summary>
		public IMember1D GetMember1D()
		{
			return member1D;
		}
	}
}
