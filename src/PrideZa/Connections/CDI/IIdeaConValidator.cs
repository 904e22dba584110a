/*
 * Asynchronous project validation per connection, yielding Failed or Success, with an int
 * ValidatorVersion exposed.
 */
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Public;
using System.Threading.Tasks;

namespace PrideZa.Connections.CDI
{
	/// <summary>
	/// Failed is 0, so a default value means failure.
	/// </summary>
	public enum ProjectValidationResult
	{
		Failed,
		Success
	}

	public interface IIdeaConValidator
	{
		int ValidatorVersion { get; }

		Task<ProjectValidationResult> ValidateAsync(IBlobStorage sourceProject, IConnectionInProject connectionInProject);
	}
}
