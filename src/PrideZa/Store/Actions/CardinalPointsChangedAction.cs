/*
 * Builds an action that gives one set of cardinal points to every 1D element of a design member.
 * The constructor builds Storage from the given storage and puts a changed copy of each element,
 * under the original Id, into its IElement1D container. It then records the member as the selected
 * item.
 */
namespace PrideZa.Store.Actions
{
	using System;
	using System.Linq;
	using PrideZa.SMemberModel;
	using PrideZa.SMemberStore.Actions;
	using PrideZa.Store.States;
	using CI.Common.CheckMember;
	using CI.DataModel;
	using GALVENO.StructModel.Structure;


	///<inheritdoc/>
	public class CardinalPointsChangedAction : SetStorageAction
	{
		internal SelectedItem SelectedItem { get; }

		

		/// <summary>
		/// Creates a new instance of <see cref="CardinalPointsChangedAction"/>
		/// </summary>
		/// <param name="dm">Design member</param>
		/// <param name="cardinalPoints">CardinalPoints</param>
		/// <param name="storage">Storage</param>
		/// <exception cref="ArgumentException">When the storage has no container of 1D elements</exception>
		public CardinalPointsChangedAction(IDesignMember dm, CardinalPoints cardinalPoints, ContainerStorageImmutable storage)
		{
			Storage = new ContainerStorageImmutable(storage);

			// Throws when Storage holds no IElement1D container.
			if (!Storage.TryGetContainer(out IContainer<IElement1D> elements1DContainer))
			{
				throw new ArgumentException("Design member is not in the storage");
			}

			var newElements = new System.Collections.Generic.List<IElement1D>();
			// Every member must be an IMember1D, or the Cast throws during enumeration.
			foreach (IElement1D elem1D in dm.Members.Cast<IMember1D>().SelectMany(m => m.Elements1D))
			{
				IElement1D deepCopy = ModelItemHelper.CreateShallowCopy(elem1D);
				deepCopy.Id = elem1D.Id;
				deepCopy.CardinalPoints = cardinalPoints;
				newElements.Add(deepCopy);
			}


			// Nothing is added until every copy is built, so a failure while copying leaves the
			// container unchanged.
			foreach (IElement1D elem in newElements)
			{
				elements1DContainer.AddWithId(elem, elem.Id);
			}

			this.SelectedItem = new SelectedItem(dm.Id, dm.GetType());
		}
	}
}
