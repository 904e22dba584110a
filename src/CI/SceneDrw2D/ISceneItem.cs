using System.Windows;

namespace CI.SceneDrw2D
{
	/// <summary>
	/// One item of a <see cref="Scene2D"/>: a line, path, text, mark, dimension or an inserted sub-scene.
	/// </summary>
	public interface ISceneItem
	{
		string Name { get; set; }

		object Tag { get; set; }

		string ToolTip { get; set; }

		/// <summary>Extent of the item in scene coordinates (Rect.Empty when it has none).</summary>
		Rect Bounds { get; }
	}
}
