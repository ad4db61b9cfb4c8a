/*
 * One line of a sale, with the product's name and the line total.
 */
namespace ZennotorInterface.Models
{
    public class SalesProducts
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int TotalSaleCount { get; set; }
        public decimal CurrentUnit { get; set; }
        /// <summary>
        /// Count times CurrentUnit, computed by the query.
        /// </summary>
        public decimal Amount { get; set; }
    }
}
