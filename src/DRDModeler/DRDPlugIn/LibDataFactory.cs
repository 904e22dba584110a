namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Factory of the library items of a detail design item, handed from the item owner to the
	/// commands that build the model.
	/// </summary>
	public class LibDataFactory
	{
	}
}
