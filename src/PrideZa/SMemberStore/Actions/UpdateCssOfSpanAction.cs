/*
 * Copies the given storage as this action's result and, when it holds a cross-section container
 * and the changed cross-section is a library item, calls GetCrossSection with both.
 */
namespace PrideZa.SMemberStore.Actions
{
	using CI.DataModel;
	using GALVENO.StructModel.Libraries.CrossSection;
	using PrideZa.SMemberModel;

	public sealed partial class UpdateCssOfSpanAction : SetStorageAction, IRefreshSharedLibraryDataAction
	{
		public UpdateCssOfSpanAction(ICrossSection changedCss, ContainerStorageImmutable storage)
		{
			this.Storage = new ContainerStorageImmutable(storage);

			if (this.Storage.TryGetContainer<ICrossSection>(out IContainer<ICrossSection> cssContainer))
			{
				if (changedCss is ILibraryItem li)
				{
					var css = GetCrossSection(changedCss, cssContainer, li);
				}
			}
		}
	}
}
