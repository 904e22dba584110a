/*
 * Exception for an application that is not authorized, passing only its message to the base.
 */
using PrideZa.AppErrorHandler;

namespace PrideZa.License.Tools
{
    public class ApplicationNotAuthorizedException : SupportCenterLinkedException
    {
        public ApplicationNotAuthorizedException(string message): base(message)
        {

        }
    }
}
