/*
 * Runs an asynchronous operation and sorts its failures: connection-type errors are logged and
 * replaced by a ServiceNotAvailableException tagged License and Connection, while any other
 * exception is logged under a different message and rethrown unchanged.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Exceptions;
using PrideZa.SupportCenterConnector;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Licensing
{
    internal class ServiceAvailabilityGuard
    {
        private static IIdeaLogger Logger = IdeaDiagnostics.GetLogger(MessageCatalog.GetString(6023), LoggerCreationOptions.Isolated);

        public static async Task RunGuardedAsync(Func<Task> operation)
        {
            try
            {
                await operation().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Wrappers such as AggregateException are peeled away so the root cause decides
                // the branch.
                Exception baseException = ex.GetBaseException();
                // Only a TaskCanceledException qualifies on type alone; the other two types must
                // also carry the exact HResult shown.
                if ((baseException is HttpRequestException && baseException.HResult == -2146233088)
                    || (baseException is WebException && baseException.HResult == -2146233029)
                    || baseException is TaskCanceledException)
                {
                    Logger.LogWarning(MessageCatalog.GetString(30225), new object[] { baseException.GetType().Name, baseException.Message, baseException.HResult });
                    // The original exception, not its base, stays as the inner exception.
                    ServiceNotAvailableException serviceException = new ServiceNotAvailableException(ServiceNotAvailableException.DefaultMessage, ex);
                    List<SupportCenterTag> tags = new List<SupportCenterTag>();
                    tags.Add(SupportCenterTag.License);
                    tags.Add(SupportCenterTag.Connection);
                    serviceException.Tags = tags;
                    throw serviceException;
                }

                Logger.LogWarning(MessageCatalog.GetString(30449), new object[] { baseException.GetType().Name, baseException.Message, baseException.HResult });
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
