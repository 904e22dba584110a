using System.Collections.Generic;
using CI.DataModel;
using CI.GraphicModel;

namespace CI.Presenter
{
	/// <summary>
	/// Turns one model item of a 3D scene into the entity the scene draws.
	/// </summary>
	public interface IPresenter
	{
		/// <summary>The model item presented.</summary>
		IModelItem DataElement { get; set; }

		/// <summary>The entity drawn for the item.</summary>
		IDrawEntity PrepareDrawEntity();

		/// <summary>Further entities drawn with the item (may be null).</summary>
		IList<IDrawEntity> PrepareAssociatedDrawEntities();
	}
}
