using CI.DataModel;

namespace SyneLin.LTools
{
   /// <summary>
   /// Plain holder for registration details. Nothing is validated, so any field may be null.
   /// </summary>
   internal class RegistrationForm
   {
      public RegistrationForm() { }

      internal string FirstName { get; set; }
      internal string LastName { get; set; }
      internal string CompanyName { get; set; }
      internal string Email { get; set; }
      internal string Telephone { get; set; }
   }
}
