using System.Collections.Generic;
using System.Windows.Media;

namespace CI.GraphicModel
{
	/// <summary>
	/// An entity of a 3D scene: the model item it draws, its colour and its child entities.
	/// </summary>
	public interface IDrawEntity
	{
		object DataElement { get; set; }

		Color? Color { get; set; }

		IList<IDrawEntity> Children { get; }
	}
}
