using System;

namespace ZennotorInterface.Models
{
    public class ClientDetails
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public string Mobile { get; set; }
        public int UserTypeId { get; set; }
        public string UserType { get; set; }
        public string ShortName { get; set; }
        public string FullName { get; set; }
        public string Description { get; set; }
        public bool IsVarified { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime LastModified { get; set; }
        public DateTime DateOfJoining { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public string UserUnder { get; set; }
        public int TotalClients { get; set; }
        public bool HasClients { get; set; }
    }
}
