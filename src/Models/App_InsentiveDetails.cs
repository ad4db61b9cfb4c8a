/*
 * Describes one incentive or allowance setting for a user type, with a rate, a day count, dates,
 * an active flag and user-type text fields labelled for display.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoTra.Models
{
    public class App_InsentiveDetails
    {
        [Key]
        [Display(Name = "Insentive ID")]
        public int InsentiveId { get; set; }

        [Required(ErrorMessage = "Allounce type can't be empty")]
        [Display(Name = "Allounce Type")]
        public string AllounceType { get; set; }

        /// <summary>
        /// ForeignKey ties this id to the UserTypes navigation property below.
        /// </summary>
        [Display(Name = "User Type")]
        [ForeignKey("UserTypes")]
        public int UserTypeId { get; set; }

        [Display(Name = "Created Date")]
        public DateTime CreatedDate { get; set; }

        [Display(Name = "Modified Date")]
        public DateTime ModifiedDate { get; set; }

        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }

        [Display(Name = "Remark")]
        public string Remark { get; set; }

        /// <summary>
        /// These four strings hold user-type text on the record itself, separate from the UserTypes
        /// object.
        /// </summary>
        [Display(Name = "User Type")]
        public string UserType { get; set; }

        [Display(Name = "Short Name")]
        public string ShortName { get; set; }

        [Display(Name = "Full Name")]
        public string FullName { get; set; }

        [Display(Name = "Description")]
        public string Description { get; set; }

        public virtual UserType UserTypes { get; set; }


        /// <summary>
        /// The rate and the day count carry no validation attributes, so zero is accepted for both.
        /// </summary>
        [Display(Name = "Current Rate")]
        public double CurrentRate { get; set; }
        [Display(Name = "Days")]
        public int Days { get; set; }

    }
}
