/*
 * A scene builder task that finds a container of IMember2D items in the source and passes each
 * member, in enumeration order, to two helpers along with the target model and the cache.
 */
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using ValroTra;
using SyneLin.Presentation.Scene3D;
using PrideZa.Store.Presentation;

namespace PrideZa.Services.Scene3D
{
	internal class AddMembers2D : ISceneBuilderTask<IPresentationData, SceneBuilderSetup>
	{
		public AddMembers2D()
		{
		}

		/// <inheritdoc/>
		public void ExecuteTask(IPresentationData source, SceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// The two follow-up calls run only when this returns a positive count.
			if (BookmarkStream.RebuildBookmark(cache) > 0)
			{
				WindowProviderStreamSite.RebuildBookmark(target, cache);
				ImageFactoryStreamSite.RebuildBookmark(cache);
			}

			IContainer<IMember2D> newMember2D = default;
			// Returns early when the lookup yields null or holds no IMember2D container.
			if (!(PluginScopeStreamSite.RebuildBookmark(source)?.TryGetContainer<IMember2D>(out newMember2D) ?? false))
			{
				return;
			}

			IEnumerator<IMember2D> members = ConfigHelperStreamSite.RebuildBookmark(newMember2D);
			try
			{
				while (XmlFileLayout.RebuildBookmark(members))
				{
					IMember2D member2D = DialogTableStreamSite.RebuildBookmark(members);
					SolutionProviderStreamSite.RebuildBookmark(target, member2D);
					Template.RebuildBookmark(cache, member2D);
				}
			}
			finally
			{
				// This runs even when a loop step throws, and it is skipped if no enumerator was
				// returned.
				if (members != null)
				{
					XmlFileSerializer.RebuildBookmark(members);
				}
			}
		}
	}
}
