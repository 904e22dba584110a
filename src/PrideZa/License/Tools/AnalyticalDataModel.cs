/*
 * Gathers the executing assembly's version and the user, machine and domain names, read anew on
 * every access, plus a settable seat-reserved flag given at construction.
 */
using System.Reflection;

namespace PrideZa.License.Tools
{
    public class AnalyticalDataModel
    {
        private bool _keepSeatReserved;

        public AnalyticalDataModel(bool keepSeatReserved)
        {
            this._keepSeatReserved = keepSeatReserved;
        }

        /// <summary>
        /// Null-conditional access yields null if the name or version is missing.
        /// </summary>
        public string ProductVersion => Assembly.GetExecutingAssembly().GetName()?.Version?.ToString();

        public string SystemUserName => System.Environment.UserName;

        public string MachineName => System.Environment.MachineName;

        public string ComputerDomain => System.Environment.UserDomainName;

        public bool SeatKeptReserrved { get => _keepSeatReserved; set => _keepSeatReserved = value; }
    }
}
