using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using SyneLin.ConnectionService;
using SyneLin.Connections.Data.ConnectionResults;
using PrideZa.Connections.External;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.ConnectionChecks.Service;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.Service
{
    /// <summary>
    /// Runs CBFEM analyses on one connection and returns their results.
    /// </summary>
    public interface IConnectionServiceCBFEM
    {   
        /// <summary>
        /// Returns results without running plastic analysis
        /// </summary>
        /// <param name="connection">Connection data</param>
        /// <param name="setup">Setup connection check</param>
        /// <returns>results</returns>
        CheckResultsData GetResults(IConnectionInProject connection, CheckSetupData setup);

        /// <summary>
        /// Runs plastic analysis and returns results
        /// </summary>
        /// <param name="connection">connection data</param>
        /// <param name="setup">setup connection check</param>
        /// <param name="cancellationToken"></param>
        /// <returns>results</returns>
        ResultsCBFEM PlasticAnalysis(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken);

        /// <summary>
        /// Runs plastic analysis and returns results
        /// </summary>
        /// <param name="connection">connection data</param>
        /// <param name="setup">setup connection check</param>
        /// <param name="cancellationToken"></param>
        /// <returns>results</returns>
        ResultsCBFEM GetPlasticAnalysisResults(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken);

        /// <summary>
        /// Runs plastic analysis and returns results
        /// </summary>
        /// <param name="connection">Connection data</param>
        /// <param name="setup">setup connection check</param>
        /// <param name="cancellationToken"></param>
        /// <returns>results</returns>
        Task<ResultsCBFEM> PlasticAnalysisAsync(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken);

        /// <summary>
        /// Runs linear buckling analysisn and returns results
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns>results</returns>
        ResultsCBFEM BucklingAnalysis(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken, bool silent);
        
        /// <summary>
        /// Runs linear buckling analysis and returns results
        /// </summary>
        /// <param name="connection">Connection data</param>
        /// <param name="setup">setup connection check</param>
        /// <param name="cancellationToken"></param>
        /// <returns>results</returns>
        Task<ResultsCBFEM> BucklingAnalysisAsync(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken, bool silent);

    }
}
