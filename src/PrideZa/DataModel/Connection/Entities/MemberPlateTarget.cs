/*
 * Targets one plate of a member, given by a member reference and a plate index.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities
{
	public record MemberPlateTarget : OperationTarget
	{
		public Member Member
		{
			get => GetRef<Member>();
			init => SetRef(value);
		}

		public int PlateIndex { get; init; }
	}
}
