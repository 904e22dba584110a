using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Mutators;

namespace PrideZa.PropertyGrid.Creator
{
	/// <summary>
	/// Base of a resource that sets up the property grid of objects of type TRoot and may change the
	/// grid's properties when it opens or after its values are set. The mutators run only once the
	/// resource enables them in the repository during Setup.
	/// </summary>
	public abstract class AbstractResource<TRoot> : IPropertyGridResource<TRoot>
	{
		public abstract void Setup(PGBuilder<TRoot> builder, IPropertyGridRepository repository);

		/// <summary>Has the repository run <see cref="MutateOnInitialize"/> when a grid of TRoot opens.</summary>
		protected void EnableInitialize(IPropertyGridRepository repository)
		{
			repository.RegisterInitializeMutator(typeof(TRoot), this.MutateOnInitialize);
		}

		/// <summary>Has the repository run <see cref="MutateOnValuesSet"/> after values of a grid of TRoot are set.</summary>
		protected void EnableValuesSetMutator(IPropertyGridRepository repository)
		{
			repository.RegisterValuesSetMutator(typeof(TRoot), this.MutateOnValuesSet);
		}

		/// <summary>The changes to make when the grid opens; by default none.</summary>
		protected virtual IPropertyMutatorOutput MutateOnInitialize(IPropertyServiceContext context)
		{
			return new PropertyMutatorOutput();
		}

		/// <summary>The changes to make after values of the grid are set; by default none.</summary>
		protected virtual IPropertyMutatorOutput MutateOnValuesSet(IPropertyServiceContext context)
		{
			return new PropertyMutatorOutput();
		}
	}
}
