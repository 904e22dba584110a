/*
 * Adds no state of its own: every constructor forwards to SupportCenterLinkedException, and the
 * protected one rebuilds an instance from SerializationInfo when it is deserialized.
 */
using PrideZa.AppErrorHandler;
using System;
using System.Runtime.Serialization;

namespace PrideZa.License.Exceptions
{
    public class AppVersionMismatchException : SupportCenterLinkedException
    {
        public AppVersionMismatchException()
        {
        }

        public AppVersionMismatchException(string message) : base(message)
        {
        }

        public AppVersionMismatchException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected AppVersionMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
