/*
 * Collects prequalified-connection checks in info, input and limit groups, and exposes the failed
 * ones separately.
 */
using SyneLin.Connections.Model;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IPrequalifiedConnectionResults
    {
		IEnumerable<IPrequalifiedConnectionInfo> InfoSystemAndType { get; }
		IEnumerable<IPrequalifiedConnectionInputCheck> InputChecks { get; }
		IEnumerable<IPrequalifiedConnectionLimitCheck> LimitChecks { get; }
		IEnumerable<IPrequalifiedConnectionCheck> FailedChecks { get; }
		/// <summary>
		/// Returns an IPrequalifiedConnectionResults, so calls can be chained.
		/// </summary>
		IPrequalifiedConnectionResults AddCheck(IPrequalifiedConnectionCheck item);
		/// <summary>
		/// Builds a group check for one beam from temporary results, labelled with standard,
		/// chapter and item specification, and adds it here.
		/// </summary>
		void CreateGroupCheckAndAddToResults(IPrequalifiedConnectionResults temporaryResults, IConnectedBeam beam, string standard, string chapter, string itemNameSpecification);
	}
}
