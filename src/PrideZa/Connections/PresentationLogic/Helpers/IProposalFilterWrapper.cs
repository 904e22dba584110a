/*
 * Declares a predicate deciding whether a proposer design item passes the given filtering options.
 */
using PrideZa.ConDesignProposer.Common;

namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IProposalFilterWrapper
    {
        bool FilterItem(IConDesignItem item, ProposalFilteringOptions filteringOptions);
    }
}
