namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	/// <summary>
	/// The 3D scene of the connection design dialog.
	/// </summary>
	public interface IScene3DViewModel
	{
	}
}
