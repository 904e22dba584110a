using CI.DataModel;

namespace SyneLin.LTools
{
   /// <summary>
   /// Fixed license settings. The string properties have no setter and are not assigned here, so
   /// they stay null. LicenseMode matches the LicenseModes.Internet name.
   /// </summary>
   internal class NalpLibConfiguration
   {
      internal NalpLibConfiguration()
      {
         CustomerID = 5099;
         ProductID = 100;
         X = 100;
         Y = 700;
         Z = 300;
         ForceReg = false;
         LicenseMode = "Internet";
      }

      internal bool ForceReg { get; }
      internal string ClientID { get; }
      internal string LicenseMode { get; }
      internal string DaemonIP { get; }
      internal string DaemonPort { get; }
      internal string DaemonUser { get; }
      internal string DaemonPass { get; }
      internal int CustomerID { get; }
      internal int ProductID { get; }
      internal uint X { get; }
      internal uint Y { get; }
      internal uint Z { get; }
      internal enum LicenseModes
      {
         Internet,
         Relay,
         LanDaemon,
         Passive,
      }
   }
}
