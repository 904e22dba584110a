using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Builder
{
	/// <summary>
	/// Collects the groups of a property grid, in the order they are added.
	/// </summary>
	public class PGBuilder
	{
		private readonly List<Group> groups = new List<Group>();

		public IReadOnlyList<Group> Groups => this.groups;

		/// <summary>Adds the group, or returns the one already added under its key.</summary>
		public Group AddGroup(Group group)
		{
			Group existing = this.groups.Find(g => g.Id == group.Id);
			if (existing != null)
			{
				return existing;
			}

			this.groups.Add(group);
			return group;
		}

		public Group AddGroup(string id)
		{
			return this.AddGroup(new Group(id, null));
		}
	}
}
