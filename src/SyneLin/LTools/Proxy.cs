using CI.DataModel;

namespace SyneLin.LTools
{
   /// <summary>
   /// Proxy settings holder. Port is not range-checked and defaults to 0.
   /// </summary>
   internal class Proxy
   {
      public Proxy() { }

      internal string Password { get; set; }
      internal string Username { get; set; }
      internal string IP { get; set; }
      internal int Port { get; set; }
   }
}
