namespace PrideZa.SMember.Services
{
	public partial interface IPresentationService
	{
		/// <summary>Shows the workspace of the open project.</summary>
		void ShowWorkspace();
	}
}
