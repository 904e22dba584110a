namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// What the scene and report builders of the member design model read: the project, its model
	/// and the results.
	/// </summary>
	public interface IPresentationData
	{
	}
}
