/*
 * One row of the Products table.
 */
using System;

namespace ZennotorInterface.Models
{
    public class Products
    {
        /// <summary>
        /// 0 marks a product not yet saved.
        /// </summary>
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// Unit price copied onto each sale line when a sale is saved.
        /// </summary>
        public decimal CurrentUnit { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public string Remark { get; set; }
    }
}
