/*
 * Declares a lookup that maps a proposer design item to its ConnectionTemplate.
 */
using SyneLin.Connections.Data;
using PrideZa.ConDesignProposer.Common;

namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IConnectionTemplateGetter
    {
        ConnectionTemplate GetTemplate(IConDesignItem connectionDesignItem);
    }
}
