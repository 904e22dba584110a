using System;
using PrideZa.PropertyGrid.Mutators;

namespace PrideZa.PropertyGrid.Creator
{
	/// <summary>
	/// The store of the property grids set up so far, handed to each resource while it sets up its grid.
	/// </summary>
	public interface IPropertyGridRepository
	{
		/// <summary>Registers a mutator run when a grid of objects of the root type opens.</summary>
		void RegisterInitializeMutator(Type rootType, Func<IPropertyServiceContext, IPropertyMutatorOutput> mutator);

		/// <summary>Registers a mutator run after values of a grid of objects of the root type are set.</summary>
		void RegisterValuesSetMutator(Type rootType, Func<IPropertyServiceContext, IPropertyMutatorOutput> mutator);
	}
}
