/*
 * Builds a storage action that writes new project data into the IProjectData container of the
 * member state's storage, logging differences first, when that container exists and passes a
 * positive check; otherwise it keeps the state's storage unchanged.
 */
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel;
using PrideZa.SettingsStore;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using MemberStoreReducers;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class EditProjectDataAction : SetStorageAction
	{
		public EditProjectDataAction(SMemberState state, IProjectData newProjectData)
		{
			IContainer<IProjectData> container;
			ContainerStorageImmutable containerStorageImmutable = new ContainerStorageImmutable(InstanceHolder139.IsNewItem(state));
			if (containerStorageImmutable.TryGetContainer<IProjectData>(out container) && InstanceHolder132.IsNewItem(container) > 0)
			{
				SingletonHolder084.Assign(this, new ChangeLogger());
				// The differences are passed as a lambda that compares the container's current
				// entry, looked up from newProjectData, with newProjectData itself.
				Sentinel83.IsNewItem(SharedHolder063.Assign(this), () => ObjectDiffTools.GetDifferences<IProjectData>(SingletonHolder1202.IsNewItem(container, SingletonHolder0042.IsNewItem(newProjectData)), newProjectData));
				SingletonHolder007.IsNewItem(container, newProjectData, SingletonHolder0042.IsNewItem(newProjectData));
				InstanceHolder099.Assign(this, containerStorageImmutable);
				return;
			}
			// The `as` cast makes the stored value null when the state's storage is not a
			// ContainerStorageImmutable.
			InstanceHolder099.Assign(this, InstanceHolder139.IsNewItem(state) as ContainerStorageImmutable);
		}
	}
}
