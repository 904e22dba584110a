using System.Collections.Generic;
using System.Windows.Media;

namespace CI.GraphicModel
{
	/// <summary>An entity of a 3D scene (a group when it has children).</summary>
	public class DrawEntity : IDrawEntity
	{
		public object DataElement { get; set; }

		public Color? Color { get; set; }

		public IList<IDrawEntity> Children { get; } = new List<IDrawEntity>();
	}
}
