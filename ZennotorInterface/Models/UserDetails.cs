/*
 * The fields of a user's registration, as inserted into Users.
 */
namespace ZennotorInterface.Models
{
    public class UserDetails
    {
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// Refers to a UserTypes row by its Id.
        /// </summary>
        public int UserTypeId { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        /// <summary>
        /// UserId of the user this one is registered under.
        /// </summary>
        public string UserUnder { get; set; }
    }
}
