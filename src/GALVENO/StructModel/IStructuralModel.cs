using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The structural model: its items, held in the containers of its storage, and the factory of
	/// its cross-sections.
	/// </summary>
	public interface IStructuralModel
	{
		/// <summary>
		/// The storage holding a container for each kind of model item.
		/// </summary>
		IContainerStorage ContainerStorage { get; }

		/// <summary>
		/// Where the model came from; it gives the generator of the model.
		/// </summary>
		IStructuralModelOrigin Origin { get; }

		/// <summary>
		/// The factory building the cross-sections of the model.
		/// </summary>
		ICssFactory CrossSectionFactory { get; }

		/// <summary>
		/// The factory building the materials of the model.
		/// </summary>
		IMaterialFactory MaterialFactory { get; }

		/// <summary>
		/// Name of the model; its results lie in a folder of that name.
		/// </summary>
		string ModelName { get; }

		/// <summary>
		/// Folder (drive path) holding the check model and its results folder.
		/// </summary>
		string CheckModelNetDrive { get; }

		/// <summary>
		/// The container of the model items of type T (the one of <see cref="ContainerStorage"/>).
		/// </summary>
		IContainer<T> GetContainer<T>();

		/// <summary>
		/// The context that creates new items in the model's containers.
		/// </summary>
		IStructuralModelModifyCtx UseModifyCtx();

		/// <summary>
		/// Stores the changes made to the model.
		/// </summary>
		void Commit();
	}
}
