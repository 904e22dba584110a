using System.Windows.Media;

namespace CI.GraphicModel
{
	/// <summary>Helpers for building entities of a 3D scene.</summary>
	public static class EntityUtil
	{
		/// <summary>Adds the child under the parent; a colour given is set on the child.</summary>
		public static void AddChild(IDrawEntity parent, IDrawEntity child, Color? color)
		{
			if (parent == null || child == null)
				return;
			if (color.HasValue)
				child.Color = color;
			parent.Children.Add(child);
		}
	}
}
