/*
 * Applies a material update action to the material container of the given storage. The material
 * taken from the action is checked against IMatSteel and then against IMatConcrete, and for each
 * match a diff delegate is passed to the change logger before the material is stored. The private
 * state object carries the action and storage into those delegates, so they can read both whenever
 * the logger calls them.
 */
using Tuple = System.Tuple<
	PrideZa.SMemberModel.ContainerStorageImmutable,
	PrideZa.SMemberStore.States.ChangeLogger>;

using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using GALVENO.StructModel.Libraries.Material;
using System;

namespace MemberStoreReducers
{
	internal sealed class MaterialUpdateReducer : IActionApplier
	{
		public MaterialUpdateReducer()
		{

		}
		public void Apply(Redux.IAction action, object context, ChangeLogger changelog)
		{
			MaterialUpdateState state = new MaterialUpdateState();
			state.Action = action as UpdateMaterialAction;
			// A null material from the action ends the update with nothing logged or stored.
			if (InstanceHolder71.GetMaterial(state.Action) != null)
			{
				// The context is expected to be a ContainerStorageImmutable; any other type gives
				// null here, and the GetContainer calls below would then throw.
				state.Storage = context as ContainerStorageImmutable;

				IMatSteel steelMaterial = InstanceHolder71.GetMaterial(state.Action) as IMatSteel;
				if (steelMaterial != null)
				{
					Sentinel83.LogChange(changelog, new Func<ObjectDiff>(state.ComputeMaterialDiff));
					Marker001.StoreMaterial(state.Storage.GetContainer<IMaterial>(), steelMaterial, SingletonHolder0042.IsNewItem(InstanceHolder71.GetMaterial(state.Action)));
				}
				// The two type checks are independent, so a material implementing both interfaces
				// goes through both branches and is logged and stored twice.
				IMatConcrete concreteMat = InstanceHolder71.GetMaterial(state.Action) as IMatConcrete;
				if (concreteMat != null)
				{
					Sentinel83.LogChange(changelog, new Func<ObjectDiff>(state.ComputeConcreteDiff));
					Marker001.StoreMaterial(state.Storage.GetContainer<IMaterial>(), concreteMat, SingletonHolder0042.IsNewItem(InstanceHolder71.GetMaterial(state.Action)));
				}
			}
		}

		private sealed class MaterialUpdateState
		{
			public UpdateMaterialAction Action;

			public ContainerStorageImmutable Storage;

			public MaterialUpdateState()
			{
			}

			internal ObjectDiff ComputeMaterialDiff()
			{
				return ObjectDiffTools.GetDifferences<IMaterial>(Sentinel129.GetItem(Marker085.GetMaterials(Storage), SingletonHolder0042.IsNewItem(InstanceHolder71.GetMaterial(Action))), InstanceHolder71.GetMaterial(Action));
			}

			internal ObjectDiff ComputeConcreteDiff()
			{
				return ObjectDiffTools.GetDifferences<IMaterial>(Sentinel129.GetItem(Marker085.GetMaterials(Storage), SingletonHolder0042.IsNewItem(InstanceHolder71.GetMaterial(Action))), InstanceHolder71.GetMaterial(Action));
			}
		}
	}
}
