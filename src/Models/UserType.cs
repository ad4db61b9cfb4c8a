/*
 * Entity for a kind of user, keyed by Id, with a required UserTypeName, optional descriptive text
 * fields and an IsActive flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace DalnoTra.Models
{
    public class UserType
    {
        [Key]
        [Display(Name = "User Type ID")]
        public int Id { get; set; }

        /// <summary>
        /// Validation rejects a missing or empty name with this message.
        /// </summary>
        [Required(ErrorMessage = "User type can't be empty")]
        [Display(Name = "User Type")]
        public string UserTypeName { get; set; }

        [Display(Name = "Short Name")]
        public string ShortName { get; set; }

        [Display(Name = "Full Name")]
        public string FullName { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }

        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }
    }
}
