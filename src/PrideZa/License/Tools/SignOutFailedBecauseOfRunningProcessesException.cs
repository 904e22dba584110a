/*
 * Builds its message from a fixed text plus the names of other running processes, keeps that list
 * in OtherRunningProcesses, and logs at Warning.
 */
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using System.Collections.Generic;

namespace PrideZa.License.Tools
{
    public class SignOutFailedBecauseOfRunningProcessesException : SupportCenterLinkedException
    {
        private readonly IList<string> _otherRunningProcesses;

        public SignOutFailedBecauseOfRunningProcessesException(IList<string> otherRunningProcesses) : base(CreateExceptionMessage(otherRunningProcesses))
        {
            _otherRunningProcesses = otherRunningProcesses;
            base.LogLevel = LogLevel.Warning;
        }

        public IList<string> OtherRunningProcesses => _otherRunningProcesses;

        /// <summary>
        /// For ["a", "b"] this yields the constant text, " - a, b". A null list makes string.Join
        /// throw before the base constructor runs.
        /// </summary>
        private static string CreateExceptionMessage(IList<string> otherRunningProcesses)
        {
            return $"{LicenseExceptionMessages.UnableToFinishSignoutWithRunningProcessesMessage} - {string.Join(", ", otherRunningProcesses)}";
        }
    }
}
