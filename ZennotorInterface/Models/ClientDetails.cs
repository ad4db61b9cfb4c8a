/*
 * A user row combined with its user type's names and a count of the users registered under it, as
 * filled by the client queries.
 */
using System;

namespace ZennotorInterface.Models
{
    public class ClientDetails : UserDetails
    {
        public int Id { get; set; }
        public string UserType { get; set; }
        public string ShortName { get; set; }
        public string FullName { get; set; }
        public string Description { get; set; }
        public bool IsVarified { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime LastModified { get; set; }
        public DateTime DateOfJoining { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Number of users whose UserUnder is this user, 0 when there are none.
        /// </summary>
        public int TotalClients { get; set; }
        /// <summary>
        /// True exactly when TotalClients is above 0.
        /// </summary>
        public bool HasClients { get; set; }
    }
}
