using System;

namespace PrideZa.PropertyGrid.Builder
{
	/// <summary>
	/// What every property of the grid of an object of type T is set up with, whatever its value
	/// type: the shown name and tooltip, read each time they are shown so they follow the UI language.
	/// </summary>
	public abstract class PropertyConfiguration<T>
	{
		public Func<string> Name { get; protected set; }

		public Func<string> Tooltip { get; protected set; }

		public PropertyConfiguration<T> WithName(Func<string> name)
		{
			this.Name = name;
			return this;
		}

		public PropertyConfiguration<T> WithTooltip(Func<string> tooltip)
		{
			this.Tooltip = tooltip;
			return this;
		}
	}
}
