using SyneLin.DRDesign;

namespace SyneLin.DRDesignService
{
	/// <summary>
	/// Access to the current model of a detail design item: its 2D model, or its 3D model when the
	/// item is a 3D one (null otherwise).
	/// </summary>
	public interface IDRDesignOperations
	{
		IDRModel2D DRDesignModel2D { get; }

		IDRModel3D DRDesignModel3D { get; }
	}
}
