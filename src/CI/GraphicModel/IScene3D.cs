using System;
using System.Collections.Generic;
using CI.Presenter;

namespace CI.GraphicModel
{
	/// <summary>The entities of a 3D scene, each in its layer.</summary>
	public interface IScene3D
	{
		void AddEntity(IDrawEntity entity, ILayer layer);

		bool RemoveEntity(IDrawEntity entity);

		void Clear();

		/// <summary>The entities with their layers.</summary>
		IEnumerable<Tuple<IDrawEntity, ILayer>> GetEntity();
	}
}
