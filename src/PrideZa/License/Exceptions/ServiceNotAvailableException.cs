/*
 * Both constructors set the base LogLevel to Warning. The parameterless form takes
 * LicenseExceptionMessages.ServiceNotAvailableMessage as its text, and the inner exception is
 * optional in both.
 */
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using System;

namespace PrideZa.License.Exceptions
{
    public class ServiceNotAvailableException : SupportCenterLinkedException
    {
        public ServiceNotAvailableException(Exception innerException = null) : base(LicenseExceptionMessages.ServiceNotAvailableMessage, innerException)
        {
            base.LogLevel = LogLevel.Warning;
        }

        public ServiceNotAvailableException(string message, Exception innerException = null) : base(message, innerException)
        {
            base.LogLevel = LogLevel.Warning;
        }
    }
}
