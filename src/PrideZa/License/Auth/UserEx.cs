/*
 * Exceptions for sign-in outcomes, each carrying a fixed message.
 */
using PrideZa.AppErrorHandler;
using System;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// Carries no inner exception.
    /// </summary>
    public class SignInCanceledException : SupportCenterLinkedException
    {
        public SignInCanceledException() : base("SignIn has been canceled")
        {

        }
    }

    public class UnauthorizedCredentialsException : SupportCenterLinkedException
    {
        public UnauthorizedCredentialsException(Exception innerException = null) : base("Unauthorized request. Please carefully check login credentials.", innerException)
        {

        }
    }

    /// <summary>
    /// Derives from plain Exception, unlike the other two, so a handler catching only
    /// SupportCenterLinkedException lets it through.
    /// </summary>
    public class UnauthorizedTokenException : Exception
    {
        public UnauthorizedTokenException(Exception innerException = null) : base("Unauthorized request. Given access token is invalid.", innerException)
        {

        }
    }
}
