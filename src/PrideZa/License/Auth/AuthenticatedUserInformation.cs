/*
 * Plain mutable data holders: one user's identity strings, and a status grouping them with refresh
 * and access tokens.
 */
namespace PrideZa.License.Auth
{
    public class AuthenticatedUserInformation
    {
        public string Username { get; set; }
        public string UserAccountId { get; set; }
        public string LicenseId { get; set; }
    }

    public class AuthenticatedUserStatus
    {
        /// <summary>
        /// No property has an initializer, so references start null and the flag starts false until
        /// assigned.
        /// </summary>
        public AuthenticatedUserInformation UserInformation { get; set; }
        public RefreshToken RefreshToken { get; set; }
        public AccessToken AccessToken { get; set; }
        public bool SingleSignOnMode { get; set; }
    }
}
