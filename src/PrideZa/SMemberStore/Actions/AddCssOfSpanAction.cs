/*
 * Adds a cross-section and its materials to a storage copy through AddCrossSectionAction, then, in
 * the storage that returns, stores a copy of the span whose start or end cross-section is the new
 * one; that storage becomes the result.
 */
namespace PrideZa.SMemberStore.Actions
{
	using CI.DataModel;
	using GALVENO.StructModel.Libraries.CrossSection;
	using GALVENO.StructModel.Libraries.Material;
	using GALVENO.StructModel.Structure;
	using PrideZa.SMemberModel;

	public sealed class AddCssOfSpanAction : SetStorageAction, IRefreshSharedLibraryDataAction
	{
		public AddCssOfSpanAction(ICrossSection changedCss, System.Collections.Generic.IList<IMaterial> newMaterials, System.Collections.Generic.IList<IMaterial> updatedMaterials, ISpan span, bool startPosition, ContainerStorageImmutable currentStorage)
		{
			// add cs and mat
			var addCrossSectionAction = new AddCrossSectionAction(changedCss, newMaterials, updatedMaterials, new ContainerStorageImmutable(currentStorage));
			// Without a span container the span step is skipped, and only the cross-section and
			// material additions remain.
			if (addCrossSectionAction.Storage.TryGetContainer<ISpan>(out IContainer<ISpan> spanContainer))
			{
				var changedSpan = ModelItemHelper.CreateShallowCopy(span);
				if (startPosition)
				{
					changedSpan.SetStartCrossSection(changedCss);
				}
				else
				{
					changedSpan.SetEndCrossSection(changedCss);
				}

				spanContainer.Add(changedSpan, changedSpan.Id);
			}

			this.Storage = addCrossSectionAction.Storage;
		}
	}
}
