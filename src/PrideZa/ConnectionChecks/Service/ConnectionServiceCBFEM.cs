/*
 * Runs plastic or buckling analysis on a connection and gathers its persistent data, model, FEM
 * results, check object and check result data into one ResultsCBFEM. A null result signals that
 * the analysis could not produce checks, or for plastic analysis that creating the analysis files
 * failed. The async variants run the matching synchronous method on the thread pool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;

namespace PrideZa.ConnectionChecks.Service
{
    public class ConnectionServiceCBFEM : IConnectionServiceCBFEM
    {
        /// <summary>
        /// Returns null when the connection yields no check object.
        /// </summary>
        public CheckResultsData GetResults(IConnectionInProject connection, CheckSetupData setup)
        {
            var checks = connection.GetConnectionChecks();

            return checks?.GetCheckResultsData(setup);
        }

        public ResultsCBFEM PlasticAnalysis(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken)
        {
            // Passes true so the analysis is run; GetPlasticAnalysisResults passes false, and that
            // flag is handed on to the connection's GetPlasticAnalysisResults.
            return this.PlasticAnalysisInternal(connection, setup, true, cancellationToken);
        }

        public ResultsCBFEM GetPlasticAnalysisResults(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken)
        {
            return this.PlasticAnalysisInternal(connection, setup, false, cancellationToken);
        }

        public async Task<ResultsCBFEM> PlasticAnalysisAsync(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken)
        {
            // The token is not given to Task.Run itself, so cancellation reaches the work only
            // through the analysis calls that receive it.
            return await Task.Run(() =>
            {
                return this.PlasticAnalysis(connection, setup, cancellationToken);
            });
        }

        private ResultsCBFEM PlasticAnalysisInternal(IConnectionInProject connection, CheckSetupData setup, bool runAnalysis, CancellationToken cancellationToken)
        {
            ResultsCBFEM results = new ResultsCBFEM();
            try
            {
                // File creation ignores the caller's token, and any exception here is swallowed
                // and turned into a null result.
                connection.CreatePlasticAnalysisNasFiles(CancellationToken.None);
            }
            catch
            {
                return null;
            }

            results.PesistentData = connection.GetPersitentData();
            results.ConItemModel = connection.GetModel();
            // Persistent data and model are read only after the files exist; the FEM step and the
            // check step both receive the caller's token.
            results.ConItemFEM = connection.GetPlasticAnalysisResults(runAnalysis, cancellationToken);
            results.ConItemChecks = connection.DoConnectionCheck(cancellationToken);
            // With no checks, everything gathered so far is discarded and null is returned.
            if (results.ConItemChecks == null)
            {
                return null;
            }

            results.ResultsData = results.ConItemChecks.GetCheckResultsData(setup);

            return results;
        }

        public ResultsCBFEM BucklingAnalysis(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken, bool silent)
        {
            // There is no file-creation step here, and exceptions from the buckling run are not
            // caught.
            ResultsCBFEM results = new ResultsCBFEM();
            results.PesistentData = connection.GetPersitentData();
            results.ConItemModel = connection.GetModel();

            // buckling analysis
            results.ConItemFEM = connection.RunBucklingAnalysis(cancellationToken, silent);
            results.ConItemChecks = connection.DoConnectionCheck(cancellationToken);
            if (results.ConItemChecks == null)
            {
                return null;
            }

            results.ResultsData = results.ConItemChecks.GetCheckResultsData(setup);
            // The second call takes the ordinary check data and returns it with the buckling
            // results added, replacing the earlier value.
            results.ResultsData = results.ConItemChecks.GetCheckResultsDataBuckling(results.ResultsData, setup);

            return results;
        }

        public async Task<ResultsCBFEM> BucklingAnalysisAsync(IConnectionInProject connection, CheckSetupData setup, CancellationToken cancellationToken, bool silent)
        {
            return await Task.Run(() =>
            {
                return this.BucklingAnalysis(connection, setup, cancellationToken, silent);
            });
        }
    }
}
