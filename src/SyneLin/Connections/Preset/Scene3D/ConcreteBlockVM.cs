using CI.DataModel;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Preset.Scene3D
{
	/// <summary>
	/// A concrete block of the connection shown in the 3D scene.
	/// </summary>
	public class ConcreteBlockVM : ElementBase
	{
		public ConcreteBlockVM(IConcreteBlock concreteBlock)
		{
			this.ConcreteBlock = concreteBlock;
		}

		/// <summary>The block of the connection model drawn by this item.</summary>
		public IConcreteBlock ConcreteBlock { get; }
	}
}
