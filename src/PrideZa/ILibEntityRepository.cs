using CI.DataModel;

namespace PrideZa
{
	/// <summary>Library items (materials, cross-sections, bolt assemblies, pins) of a project, read by type.</summary>
	public interface ILibEntityRepository
	{
		IContainer<T> GetContainer<T>();
	}
}
