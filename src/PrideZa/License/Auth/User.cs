/*
 * Mutable record of one user's identity, contact details, admin flag and group, every property
 * publicly settable after construction.
 */
using System;

namespace PrideZa.License.Auth
{
    public class User
    {
        /// <summary>
        /// Callers may omit the last two arguments, giving a non-admin user with an empty group id.
        /// </summary>
        public User(string id, string username, string firstName, string lastName, string email, string telephone, bool isAdmin = false, string groupId = "")
        {
            this.Id = id;
            this.Username = username;
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Email = email;
            this.Telephone = telephone;
            this.IsAdmin = isAdmin;
            this.GroupId = groupId;
        }

        public string Id { get; set; }

        public string Username { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Telephone { get; set; }

        public bool IsAdmin { get; set; }

        public string GroupId { get; set; }

        /// <summary>
        /// The constructor never sets this, so it stays null until assigned separately.
        /// </summary>
        public DateTime? Created { get; set; }
    }
}
