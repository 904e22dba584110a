using System.Collections.Generic;
using CI.DataModel;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// A design member: a chain of model members checked as one.
	/// </summary>
	public interface IDesignMember : IModelItem
	{
		/// <summary>The members, in order along the design member.</summary>
		IList<IModelItem> Members { get; }

		/// <summary>The items the design member is made of (its members and their parts).</summary>
		IEnumerable<IModelItem> SubItems { get; }

		IEnumerable<IModelItem> GetMembers();
	}
}
