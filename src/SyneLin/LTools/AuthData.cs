using CI.DataModel;

namespace SyneLin.LTools
{
   /// <summary>
   /// Plain credential holder with no validation. Either value may be null.
   /// </summary>
   internal class AuthData
   {
      public AuthData() { }

      internal string Password { get; set; }
      internal string Username { get; set; }

   }
}
