/*
 * Builds an action that sets one eccentricity reference on every 1D element of a design member.
 * The constructor builds Storage from the given storage and adds a copy of each element, with the
 * original Id and the new reference, to its IElement1D container. It then records the member as
 * the selected item, and ToString reports the stored reference.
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

	/// <summary>
	/// Action is invoked when user change Eccentricity Reference.
	/// </summary>
	/// <seealso cref="SetStorageAction"/>
	public sealed class EccentricityReferenceChangedAction : SetStorageAction
	{
		/// <summary>
		/// Read only by ToString.
		/// </summary>
		private readonly EccentricityReference eccentricityReference;

		internal SelectedItem SelectedItem { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="EccentricityReferenceChangedAction"/> class.
		/// </summary>
		/// <param name="dm">The design member.</param>
		/// <param name="eccentricityReference">The eccentricity reference.</param>
		/// <param name="storage">The storage</param>
		public EccentricityReferenceChangedAction(IDesignMember dm, EccentricityReference eccentricityReference, ContainerStorageImmutable storage)
		{
			Storage = new ContainerStorageImmutable(storage);
			// Throws when Storage holds no IElement1D container, before any field is set.
			if (!Storage.TryGetContainer(out IContainer<IElement1D> elements1DContainer))
			{
				throw new ArgumentException("Design member is not in the storage");
			}

			this.eccentricityReference = eccentricityReference;
			var newElements = new System.Collections.Generic.List<IElement1D>();
			// A member that is not an IMember1D makes the Cast throw during enumeration.
			foreach (IElement1D elem1D in dm.Members.Cast<IMember1D>().SelectMany(m => m.Elements1D))
			{
				IElement1D deepCopy = ModelItemHelper.CreateShallowCopy(elem1D);
				deepCopy.Id = elem1D.Id;
				deepCopy.SetEccentricityReference(eccentricityReference);
				newElements.Add(deepCopy);
			}


			// Nothing is added until every copy is built, so a failing copy leaves the container
			// unchanged.
			foreach (IElement1D elem in newElements)
			{
				elements1DContainer.AddWithId(elem, elem.Id);
			}

			this.SelectedItem = new SelectedItem(dm.Id, dm.GetType());
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return $"Eccentricity Reference set to {this.eccentricityReference}";
		}
	}
}
