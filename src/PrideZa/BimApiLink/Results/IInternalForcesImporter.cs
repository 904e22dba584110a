namespace PrideZa.BimApiLink.Results
{
	using System.Collections.Generic;
	using PrideZa.BimApi;

	/// <summary>
	/// Reads the internal forces of the given objects from the host's results.
	/// </summary>
	public interface IInternalForcesImporter<T>
		where T : IIdeaObject
	{
		IEnumerable<ResultsData<T>> GetResults(IReadOnlyList<T> objects);
	}
}
