namespace CI.DataModel
{
	/// <summary>Adds elements to the data model; no member is called yet.</summary>
	public interface IModelBuilder
	{
	}
}
