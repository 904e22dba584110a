using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete
{
	/// <summary>The concrete data of a project, stored in its own container.</summary>
	public interface IProjectDataConcrete : CI.DataModel.IModelItem
	{
		/// <summary>The concrete material new sections get.</summary>
		IMatConcrete DefaultConcreteMaterial { get; }
	}
}
