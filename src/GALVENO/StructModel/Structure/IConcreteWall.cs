namespace GALVENO.StructModel.Structure
{
	/// <summary>A concrete wall of the model, checked as an item of its own.</summary>
	public interface IConcreteWall
	{
	}
}
