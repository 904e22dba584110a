using CI.DataModel;
using System.Security;
using System.Security.AccessControl;

namespace SyneLin.LTools
{
   /// <summary>
   /// Counts are not checked here, so Available may exceed Max or be negative.
   /// </summary>
   internal class Processes
   {
      public Processes() { }

      internal int Max { get; set; }
      internal int Available { get; set; }

   }
}
