using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter.Structure
{
	/// <summary>
	/// The reaction of a point support shown in the 3D scene: the support node and the reaction
	/// components read from the results (Fx, Fy, Fz, Mx, My, Mz).
	/// </summary>
	public class ReactionVM : ElementBase
	{
		public IStructurePointSupportNode SupportNode { get; set; }

		public float[] Forces { get; set; }
	}
}
