namespace GALVENO.StructModel.Libraries
{
	/// <summary>Library of the project that cross-section editors work with; no member is called yet.</summary>
	public interface ILibraryController
	{
	}
}
