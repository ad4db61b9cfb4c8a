/*
 * Product record for forms and views, with a required name, description and current unit, audit
 * dates, and separate active and deleted flags.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace DalnoTra.Models
{
    public class Products
    {
        /// <summary>
        /// Key marks ProductId as the record's identifier.
        /// </summary>
        [Key]
        [Display(Name = "Product ID")]
        public int ProductId { get; set; }

        [Required(ErrorMessage = "Product name can't be empty")]
        [Display(Name = "Product Name")]
        public string ProductName { get; set; }

        [Required(ErrorMessage = "Product description can't be empty")]
        [Display(Name = "Product Description")]
        public string ProductDescription { get; set; }

        [Required(ErrorMessage = "Current unit can't be empty")]
        [Display(Name = "Current Unit")]
        public decimal CurrentUnit { get; set; }

        [Display(Name = "Created Date")]
        public DateTime CreatedDate { get; set; }

        [Display(Name = "Modified Date")]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// IsActive and IsDeleted are independent booleans, so a product can be inactive without
        /// being deleted.
        /// </summary>
        [Display(Name = "Is Active")]
        public bool IsActive { get; set; }
        [Display(Name = "Is Deleted")]
        public bool IsDeleted { get; set; }

        [Display(Name = "Remark")]
        public string Remark { get; set; }
    }
}
