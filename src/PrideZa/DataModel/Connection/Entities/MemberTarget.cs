/*
 * Targets a whole member, held as a reference through the Entity helpers.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities
{
	public record MemberTarget : OperationTarget
	{
		public Member Member
		{
			get => GetRef<Member>();
			init => SetRef(value);
		}
	}
}
