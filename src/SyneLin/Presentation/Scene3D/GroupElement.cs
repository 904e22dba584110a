using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.Presentation.Scene3D
{
	/// <summary>
	/// An element of the scene made of other model items (for instance all plates and mesh
	/// elements of one connection), added to and removed from the scene as one element.
	/// </summary>
	public class GroupElement : ElementBase
	{
		/// <summary>The items of the group.</summary>
		public IList<IModelItem> Items { get; } = new List<IModelItem>();
	}
}
