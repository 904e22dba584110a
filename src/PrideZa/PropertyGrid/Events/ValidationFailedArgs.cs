using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.Events
{
	/// <summary>
	/// Sent by the grid when an entered value breaks the validation rules of its property.
	/// </summary>
	public class ValidationFailedArgs
	{
		private readonly List<(string Message, bool IsError)> errors;

		public ValidationFailedArgs(IEnumerable<(string Message, bool IsError)> errors)
		{
			this.errors = errors.ToList();
		}

		/// <summary>The messages of the broken rules, errors and warnings alike.</summary>
		public IEnumerable<(string Message, bool IsError)> GetAllErrors() => this.errors;
	}
}
