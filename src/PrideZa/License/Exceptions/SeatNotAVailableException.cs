/*
 * Passes a required message and inner exception straight to SupportCenterLinkedException and adds
 * no state.
 */
using PrideZa.AppErrorHandler;
using System;

namespace PrideZa.License.Exceptions
{
    public class SeatNotAvailableException : SupportCenterLinkedException
    {
        public SeatNotAvailableException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
