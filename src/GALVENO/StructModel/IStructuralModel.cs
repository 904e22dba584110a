using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;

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
		/// The factory building the cross-sections of the model.
		/// </summary>
		ICssFactory CrossSectionFactory { get; }

		/// <summary>
		/// Stores the changes made to the model.
		/// </summary>
		void Commit();
	}
}
