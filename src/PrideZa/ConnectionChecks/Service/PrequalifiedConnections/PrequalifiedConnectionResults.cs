/*
 * Keeps prequalified connection checks in one list and offers filtered views of it, by check kind
 * or by failed status. AddCheck returns the same instance, so calls can be chained.
 * CreateGroupCheckAndAddToResults moves the limit checks of a temporary result set into this one,
 * putting a single summary entry in place of group-mergeable checks that all pass.
 */
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    internal class PrequalifiedConnectionResults : IPrequalifiedConnectionResults
    {
        #region Privates

        /// <summary>
        /// Only AddCheck and CreateGroupCheckAndAddToResults write to this list. The properties
        /// filter it again on each enumeration, so they show later additions.
        /// </summary>
        private List<IPrequalifiedConnectionCheck> results = new List<IPrequalifiedConnectionCheck>();
        #endregion

        #region Public properties

        /// <summary>
        /// Selects all system and connection type informations from results.
        /// </summary>
        public IEnumerable<IPrequalifiedConnectionInfo> InfoSystemAndType => results.OfType<IPrequalifiedConnectionInfo>();

        /// <summary>
        /// Selects all input checks from results.
        /// </summary>
        public IEnumerable<IPrequalifiedConnectionInputCheck> InputChecks => results.OfType<IPrequalifiedConnectionInputCheck>();

        /// <summary>
        /// Selects all limit checks from results.
        /// </summary>
        public IEnumerable<IPrequalifiedConnectionLimitCheck> LimitChecks => results.OfType<IPrequalifiedConnectionLimitCheck>();

        /// <summary>
        /// Selects all failed check informations from results.
        /// </summary>
        public IEnumerable<IPrequalifiedConnectionCheck> FailedChecks => results.Where(x => x.CheckStatus == false);

        #endregion


        #region Publics

        /// <summary>
        /// Adds the check to results.
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <returns>
        ///   These results.
        /// </returns>
        public IPrequalifiedConnectionResults AddCheck(IPrequalifiedConnectionCheck item)
        {
            this.results.Add(item);
            return this;
        }

        public void CreateGroupCheckAndAddToResults(IPrequalifiedConnectionResults temporaryResults, IConnectedBeam beam, string standard, string chapter, string itemNameSpecification)
        {
            // Only failing mergeable checks are copied, and passing ones are dropped. For example,
            // if three mergeable checks have one failure, only that one is added. If none fail,
            // one AllChecksMergedIntoGroupCheckAreOK entry for the beam stands in for all three.
            IEnumerable<IPrequalifiedConnectionLimitCheck> limitChecksOfGroupCheck = temporaryResults.LimitChecks.Where(x => x.ShouldBeMergedIntoGroupCheck && x.CheckStatus == false);
            if (limitChecksOfGroupCheck.Any())
                this.results.AddRange(limitChecksOfGroupCheck);
            else
                this.results.Add(new AllChecksMergedIntoGroupCheckAreOK(itemNameSpecification)
                {
                    IsRequirementFulfilled = true,
                    ItemName = beam.Name,
                    Reference = new PrequalifiedConnectionReference() { Standard = standard, Chapter = chapter }
                });

            // Non-mergeable limit checks are added whatever their status, after the group entry.
            // Input checks and infos in temporaryResults are not copied.
            IEnumerable<IPrequalifiedConnectionLimitCheck> limitChecks = temporaryResults.LimitChecks.Where(x => x.ShouldBeMergedIntoGroupCheck == false);
            if (limitChecks.Any())
                this.results.AddRange(limitChecks);
        }
        #endregion
    }
}
