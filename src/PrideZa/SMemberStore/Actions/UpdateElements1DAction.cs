/*
 * Puts modified 1D elements into a copy of the storage, logging a diff of each against its
 * previous stored version.
 */
namespace PrideZa.SMemberStore.Actions
{
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using GALVENO.StructModel.Structure;
	using PrideZa.SMemberModel;
	using PrideZa.SMemberStore.States;
	using PrideZa.SMemberStore.Tools;

	public class UpdateElements1DAction : SetStorageAction
	{
		public UpdateElements1DAction(IEnumerable<IElement1D> modifiedElements, ContainerStorageImmutable currentStorage)
		{
			this.Storage = new ContainerStorageImmutable(currentStorage);
			ChangeLogger = new ChangeLogger();

			// The snapshot is taken before any Add, so the diff lambdas compare against the
			// elements as they were whenever they run; a modified element whose Id was not stored
			// makes its lambda throw KeyNotFoundException.
			var oldElementMap = this.Storage.GetContainer<IElement1D>().ToImmutableSortedDictionary(k => k.Id, v => v);

			var elem1dContainer = this.Storage.GetContainer<IElement1D>();

			foreach (IElement1D modifiedItem in modifiedElements)
			{
				ChangeLogger.Add(
						() => ObjectDiffTools.GetDifferences(oldElementMap[modifiedItem.Id], modifiedItem));
				elem1dContainer.Add(modifiedItem, modifiedItem.Id);
			}
		}
	}
}
