/*
 * Records a failed identity client request. The message and inner exception go to the base, and
 * five request and response details are stored in Data under their parameter names.
 */
using PrideZa.AppErrorHandler;
using System;

namespace PrideZa.License.Exceptions
{
    public class IdentityModelClientException : SupportCenterLinkedException
    {
        public IdentityModelClientException(string message, string contextMessage, string requestMethod, string requestAddress, string requestCorrelationId,
            string responseError, Exception innerException) : base(message, innerException)
        {
            Data.Add(nameof(contextMessage), contextMessage);
            // Blank or whitespace method, address and correlation id are stored as the text
            // "null", while contextMessage and responseError are stored as given.
            Data.Add(nameof(requestMethod), string.IsNullOrWhiteSpace(requestMethod) ? "null" : requestMethod);
            Data.Add(nameof(requestAddress), string.IsNullOrWhiteSpace(requestAddress) ? "null" : requestAddress);
            Data.Add(nameof(requestCorrelationId), string.IsNullOrWhiteSpace(requestCorrelationId) ? "null" : requestCorrelationId);
            Data.Add(nameof(responseError), responseError);
        }
    }
}
