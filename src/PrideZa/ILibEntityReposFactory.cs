using CI;
using CI.DataModel;

namespace PrideZa
{
	/// <summary>Makes the repositories of the library items of a project.</summary>
	public interface ILibEntityReposFactory
	{
		/// <summary>
		/// The repository of the library items held in <paramref name="storage"/>, for the design code
		/// of <paramref name="countryCode"/>; <paramref name="name"/> names it (empty for a model held
		/// in memory only).
		/// </summary>
		ILibEntityRepository CreateLibEntityRepository(string name, IContainerStorage storage, CountryCode countryCode);
	}
}
