/*
 * A Redux action that holds a library entity repository and builds a storage from the current one.
 * On that storage it replaces the material, cross-section, bolt assembly and pin tables with the
 * repository's contents. ToString gives an empty string.
 */
namespace PrideZa.Store.Actions
{
	using PrideZa.SMemberModel;
	using Redux;
	using System.Collections.Immutable;
	using CI.DataModel;
	using GALVENO.StructModel.Libraries.Material;
	using GALVENO.StructModel.Libraries.CrossSection;

	public class ReloadLibItemsAction : IAction
	{
		public ILibEntityRepository LibEntityRepository { get; }

		public ReloadLibItemsAction(ILibEntityRepository libEntityRepository)
		{
			this.LibEntityRepository = libEntityRepository;
		}

		///<inheritdoc />
		public override string ToString()
		{
			return string.Empty;
		}

		/// <summary>
		/// Each table goes through an int-keyed immutable dictionary builder, and AddRange throws
		/// if one key arrives with two different values.
		/// </summary>
		public ContainerStorageImmutable ReloadLibraryItems(IContainerStorage currentStorage)
		{
			// Only the four library tables below are assigned here; everything else is whatever
			// this constructor takes from currentStorage.
			var loadedStorage = new ContainerStorageImmutable(currentStorage);

			// If the repository holds materials keyed 1 and 2, Materials becomes exactly those two
			// entries, whatever the current storage had.
			var materialsContainer = this.LibEntityRepository.GetContainer<IMaterial>();
			var materials = ImmutableDictionary.CreateBuilder<int, IMaterial>();
			materials.AddRange(materialsContainer.GetElements());
			loadedStorage.Materials = materials.ToImmutable();

			var crossSectionsContainer = this.LibEntityRepository.GetContainer<ICrossSection>();
			var crossSections = ImmutableDictionary.CreateBuilder<int, ICrossSection>();
			crossSections.AddRange(crossSectionsContainer.GetElements());
			loadedStorage.CrossSections = crossSections.ToImmutable();

			var boltAssembliesContainer = this.LibEntityRepository.GetContainer<IBoltAssembly>();
			var boltAssemblies = ImmutableDictionary.CreateBuilder<int, IBoltAssembly>();
			boltAssemblies.AddRange(boltAssembliesContainer.GetElements());
			loadedStorage.BoltAssemblies = boltAssemblies.ToImmutable();

			var pinsContainer = this.LibEntityRepository.GetContainer<IPin>();
			var pins = ImmutableDictionary.CreateBuilder<int, IPin>();
			pins.AddRange(pinsContainer.GetElements());
			loadedStorage.Pins = pins.ToImmutable();

			return loadedStorage;
		}
	}
}
