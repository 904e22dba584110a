using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	public interface IRebarHookBase
	{
		/// <summary>A copy of the hook.</summary>
		IRebarHookBase Clone();

		/// <summary>Sets the direction the hook points to.</summary>
		void SetDirection(Vector3D direction);
	}
}
