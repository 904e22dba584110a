using System;
using PrideZa.PropertyGrid.Events;

namespace PrideZa.PropertyGrid
{
	/// <summary>
	/// A property grid built by the grid creator: shows the rows of the objects it is given.
	/// </summary>
	public interface IPropertyGrid : IPropertyGridConfigurate
	{
		/// <summary>Shows the rows of the given object, set up by the resource of its type.</summary>
		void SetObjects(object obj);

		/// <summary>Clears the grid.</summary>
		void SetNoObjects();

		/// <summary>Sends a signal (such as a filter text) to the rows of the grid.</summary>
		void RaiseSignal(string signal);

		/// <summary>The controller the grid's view is bound to.</summary>
		IPropertyGridController Controller { get; }

		/// <summary>Raised after an entered value was written to the objects.</summary>
		event Action<DataChangedArgs> DataChanged;

		/// <summary>Raised when an entered value breaks a validation rule of its property.</summary>
		event Action<ValidationFailedArgs> ValidationFailed;
	}
}
