using System;
using System.Collections.Generic;
using System.Windows.Forms.Integration;
using CI.Presenter;

namespace CI.GraphicModel
{
	/// <summary>
	/// The entities of a 3D scene, each in its layer, in the order they were added, and the viewport
	/// that shows them (a Windows Forms control hosted in WPF through WindowsFormsHost). Drawing the
	/// entities is the viewport's work.
	/// </summary>
	public class Scene3D : IScene3D, IDisposable
	{
		readonly List<Tuple<IDrawEntity, ILayer>> entities = new List<Tuple<IDrawEntity, ILayer>>();

		public IViewport Viewport { get; set; }

		/// <summary>Host of the viewport control in a WPF window.</summary>
		public WindowsFormsHost WindowsFormsHost { get; } = new WindowsFormsHost();

		public void AddEntity(IDrawEntity entity, ILayer layer) => entities.Add(Tuple.Create(entity, layer));

		public bool RemoveEntity(IDrawEntity entity) => entities.RemoveAll(e => e.Item1 == entity) > 0;

		public void Clear() => entities.Clear();

		public IEnumerable<Tuple<IDrawEntity, ILayer>> GetEntity() => entities;

		/// <summary>Releases the host of the viewport and drops the entities (the viewport is disposed by its owner).</summary>
		public void Dispose()
		{
			WindowsFormsHost.Dispose();
			entities.Clear();
		}
	}
}
