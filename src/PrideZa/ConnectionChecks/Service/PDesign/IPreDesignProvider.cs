using ConModeler;
using ConModeler.Data;
using SyneLin.ConnectionService;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.ConnectionResults;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.ConnectionService.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	/// <summary>
	/// Sizes connection parts ahead of detailed checks.
	/// </summary>
	public interface IPreDesignProvider
	{
		/// <summary>
		/// Predesign welds on connection for full strength of weaker connected member
		/// </summary>
		/// <param name="connectionProject">Connection provider</param>
		/// <param name="connnectionId">connection id to be predesigned</param>
		/// <returns>data contract for whole project</returns>
		ConDataContract PreDesignWeldsToFullStrength(IConnectionProject connectionProject, int connnectionId);
	}
}
