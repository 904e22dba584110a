namespace PrideZa.PropertyGrid
{
	/// <summary>
	/// Drives the view of a property grid; a settings page hands it to its grid control.
	/// </summary>
	public interface IPropertyGridController
	{
	}
}
