using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.DataAccess
{
	/// <summary>
	/// The outcome of checking a value of the property grid: valid when it holds no error.
	/// </summary>
	public class ValidationResult
	{
		public ValidationResult(params ValidationError[] errors)
		{
			this.Errors = (errors ?? new ValidationError[0]).Where(e => e != null).ToList();
		}

		public IReadOnlyList<ValidationError> Errors { get; }

		public bool IsValid => this.Errors.Count == 0;
	}
}
