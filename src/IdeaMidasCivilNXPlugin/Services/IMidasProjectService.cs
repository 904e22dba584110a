using MidasNX.Contracts.Models;

namespace IdeaMidasCivilNXPlugin.Services
{
	/// <summary>
	/// Asks the user where the active MIDAS project file is.
	/// </summary>
	public interface IMidasProjectService
	{
		string GetMidasProjectLocation(MidasProductType productType);
	}
}
