/*
 * Forwards a single message to SupportCenterLinkedException and adds no state.
 */
using PrideZa.AppErrorHandler;

namespace PrideZa.License.Tools
{
    public class WrongConfigurationException: SupportCenterLinkedException
    {
        public WrongConfigurationException(string mesage):base(mesage)
        { }
    }
}
