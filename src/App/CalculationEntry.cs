using GALVENO.Services.Common;
using SyneLin.SolverController;

namespace App
{
    /// <summary>
    /// One cached service runner of <see cref="CalculationCache"/>: the calculation type it serves and the
    /// model input all entries share; the session is set again for each calculation.
    /// </summary>
    internal class CalculationEntry
    {
        IServiceInputParam _serviceInputParam;

        internal CalculationEntry(CalculationType calculationType, IServiceInputParam serviceInputParam)
        {
            CalculationType = calculationType;
            _serviceInputParam = serviceInputParam;
        }

        internal CalculationType CalculationType { get; private set; }

        /// <summary>
        /// Starts a new session for the given calculation on the shared input.
        /// </summary>
        internal void UpdateSession(CalculationType calculationType)
        {
            CalculationType = calculationType;
        }
    }
}
