using System;

namespace PrideZa.PropertyGrid.Builder
{
	/// <summary>
	/// A group of the property grid: its key, parent group, caption and display position.
	/// </summary>
	public class Group
	{
		public Group(string id, Group parent)
		{
			this.Id = id;
			this.Parent = parent;
		}

		public string Id { get; }

		public Group Parent { get; }

		/// <summary>The caption, read each time it is shown so it follows the UI language.</summary>
		public Func<string> Name { get; private set; }

		public int Position { get; private set; }

		public Group WithName(Func<string> name)
		{
			this.Name = name;
			return this;
		}

		public Group WithName(string name)
		{
			return this.WithName(() => name);
		}

		public Group WithPosition(int position)
		{
			this.Position = position;
			return this;
		}
	}
}
