/*
 * Pre-design strategy: designs from IPDInput for a given PreDesignType.
 */
using SyneLin.ConnectionService;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public interface IPDStrategy
    {
        IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType);
    }
}
