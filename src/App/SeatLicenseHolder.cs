/*
 * Reserves a license seat for the StaticDesigner feature on a background task at construction and
 * releases it on Dispose. Feature checks read values from the shared license store and return 1
 * for enabled, 0 for a null or zero value and -1 when the feature is not found. The seat sits in a
 * static field, so every instance shares it and disposing any one releases it for all. The
 * constructors start the reservation without waiting for it, so m_runSeat stays null until the
 * task completes.
 */
using CI.ConcreteResults;
using SyneLin.Logging;
using PrideZa.Diagnostics;
using PrideZa.License;
using PrideZa.License.Seat;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using CI.BasicTypes;
using CI.Common.CrossSection;
using CI.ReinforcedSection;

namespace App
{
    internal sealed class SeatLicenseHolder : IDisposable
    {
        #region Construction
        static ISeatReservation m_runSeat;

        bool m_disposed;

        internal SeatLicenseHolder(string productName, string productVersion)
        {
            Logger = LoggerService.CreateAppLogger(new LoggerSettings(LogCategories.Application));

            Logger.LogInformation("License seat requested for {0}", productName);

            // When the reservation is not a SeatReservationTrue, the exception carrying its
            // DebugInfo is thrown inside the background task rather than in this constructor.
            Task asyncInitTask = Task.Run(async () =>
            {
                m_runSeat = await SeatManager.ReserveSeat(new LicenseAppContextInfo(LicenseFeature.StaticDesigner));

                if (m_runSeat is not SeatReservationTrue)
                {
                    throw new Exception("Insufficient license: " + ((ISeatReservationFalse)m_runSeat).DebugInfo);
                }
            });
        }

        readonly IIdeaLogger Logger = LoggerService.CreateAppLogger(new LoggerSettings(LogCategories.Application));

        internal SeatLicenseHolder()
        {
            Logger.LogDebug("License seat requested");

            Task asyncInitTask = Task.Run(async () =>
            {
                m_runSeat = await SeatManager.ReserveSeat(new LicenseAppContextInfo(LicenseFeature.StaticDesigner));
            });
        }
        #endregion

        #region Features
        /// <summary>
        /// Checks the listed features in order and returns the first result that is not 1, so a 0
        /// or -1 for an earlier feature hides the later ones.
        /// </summary>
        internal int CheckAllFeatures()
        {
            foreach (int feature in new[] { 1033, 1037, 1041, 1046, 1016, 1019, 1008 })
            {
                int result = CheckFeature(feature);
                if (result != 1)
                    return result;
            }

            return 1;
        }

        internal int ValidateLicense()
        {
            return CheckAllFeatures();
        }

        internal int IsFeature1038Enabled()
        {
            int result = CheckFeature(1038);
            if (result != 1)
                return result;

            // Masking with 1 keeps 1 as 1 and 0 as 0, while -1, whose bits are all set, becomes 1.
            return CheckAllFeatures() & 1;
        }

        internal int IsFeature1039Enabled()
        {
            int result = CheckFeature(1039);
            if (result != 1)
                return result;

            return CheckAllFeatures() & 1;
        }

        /// <summary>
        /// Numbers below 100 are shifted by 1000, so 38 and 1038 address the same feature.
        /// </summary>
        internal int CheckFeature(int feature)
        {
            if (feature < 100)
                feature += 1000;

            object value = null;
            if (!SharedDataManager.Instance.License.TryGetFeatureValue(feature, ref value))
                return -1;

            if (value == null || (uint)value == 0u)
                return 0;

            return 1;
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// m_disposed makes repeated calls do nothing, and the seat is released only when disposing
        /// is true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing && m_runSeat != null)
                {
                    m_runSeat.Dispose();
                    m_runSeat = null;
                }

                m_disposed = true;
            }
        }
        #endregion
    }
}
