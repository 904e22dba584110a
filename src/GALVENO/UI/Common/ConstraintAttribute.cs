using System;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Ties a command method to its place in the ribbon: the item <see cref="Name"/> lies under the
	/// item <see cref="Parent"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ConstraintAttribute : Attribute
	{
		public ConstraintAttribute(string name, string parent)
		{
			Name = name;
			Parent = parent;
		}

		/// <summary>Name of the ribbon item.</summary>
		public string Name { get; }

		/// <summary>Name of the ribbon item it lies under.</summary>
		public string Parent { get; }
	}
}
