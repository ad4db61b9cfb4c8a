/*
 * One row of the UserTypes table.
 */
namespace ZennotorInterface.Models
{
    public class UserTypes
    {
        /// <summary>
        /// Referenced by the UserTypeId columns of users and incentives.
        /// </summary>
        public int Id { get; set; }
        public string UserType { get; set; }
        public string ShortName { get; set; }
        public string FullName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
    }
}
