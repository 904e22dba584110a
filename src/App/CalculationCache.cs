using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Common;
using SyneLin.SolverController;

namespace App
{
    /// <summary>
    /// Helper class used for service runners caching. Every calculation type requires another service. If calculations are performed together 
    /// the input with geometry must be same. However, for every calculation new service is set and session is deleted
    /// The instances of this class should be created outside of loop where the calculations for all workspaces (collabmens) are performed the same way.
    /// </summary>
    internal class CalculationCache
    {
		IServiceInputParam _serviceInputParam;
        IList<CalculationEntry> _runnerCache;

        /// <summary>
        /// All entries share this input, so every calculation must use the same model input.
        /// </summary>
        internal CalculationCache(IServiceInputParam serviceInputParam)
        {
			_serviceInputParam = serviceInputParam;
            _runnerCache = new List<CalculationEntry>();
        }

        internal CalculationEntry GetOrCreateEntry(CalculationType calculationType)
        {
            // Linear search by calculation type; the list holds at most one entry per type,
            // because a new entry is added only when none matches.
            CalculationEntry sr = _runnerCache.FirstOrDefault(x => x.CalculationType == calculationType);
            if (sr == null)
            {
                sr = new CalculationEntry(calculationType, _serviceInputParam);
                _runnerCache.Add(sr);
            }
            // Runs on every request, including right after creation, so a reused entry always gets
            // its session refreshed for this calculation.
            sr.UpdateSession(calculationType);
            return sr;
        }
    }
}
