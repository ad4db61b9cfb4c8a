/*
 * UserDetail is the form model for both login and registration in AccountController: login reads
 * UserId, Password and RememberMe, and registration reads the profile fields and UserTypeId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoTra.Models
{
    public class UserDetail
    {
        [Key]
        public int Id { get; set; }
        [Required(ErrorMessage="First Name can't be empty")]
        [Display(Name="First Name")]
        public string FirstName { get; set; }
        [Display(Name = "Last Name")]
        public string LastName { get; set; }
        [Required(ErrorMessage = "Email can't be empty")]
        [Display(Name = "Email")]
        public string Email { get; set; }
        [Display(Name = "Phone Number")]
        public string PhoneNumber { get; set; }
        [Display(Name = "Mobile Number")]
        public string Mobile { get; set; }
        /// <summary>
        /// The controller replaces this value on both paths: with GetUserId's result at login, and
        /// with a generated id at registration.
        /// </summary>
        [Display(Name="User ID")]
        public string UserId { get; set; }
        /// <summary>
        /// Arrives as typed text; Register overwrites it with the Base64 encrypted form before
        /// saving.
        /// </summary>
        [Required(ErrorMessage="Password can't be empty")]
        [Display(Name="Password")]
        public string Password { get; set; }
        
        /// <summary>
        /// ForeignKey ties this id to the UserTypes navigation property below.
        /// </summary>
        [Display(Name="User Type ID")]
        [ForeignKey("UserTypes")]
        public int UserTypeId { get; set; }
        [Display(Name="IS Varified")]
        public bool IsVarified { get; set; }
        [Display(Name="Country")]
        public string Country { get; set; }
        [Display(Name="Zip")]
        public string Zip { get; set; }
        [Display(Name="State")]
        public string State { get; set; }
        [Display(Name="City")]
        public string City { get; set; }
        [Display(Name = "Created Date")]
        public DateTime CreatedDate { get; set; }
        [Display(Name = "Last Modified Date")]
        public DateTime LastModified { get; set; }
        [Display(Name="Active Status")]
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }

        public virtual UserType UserTypes { get; set; }
        /// <summary>
        /// Read only at login, where true makes the controller write the uid and pwd cookies.
        /// </summary>
        [Display(Name = "Keep Me Login")]
        public bool RememberMe { get; set; }
    }
}
