namespace GALVENO.StructModel.Structure
{
	public interface IRebarHookBase
	{
		/// <summary>A copy of the hook.</summary>
		IRebarHookBase Clone();
	}
}
