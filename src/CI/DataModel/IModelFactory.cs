namespace CI.DataModel
{
	/// <summary>Creates data model elements; no member is called yet.</summary>
	public interface IModelFactory
	{
	}
}
