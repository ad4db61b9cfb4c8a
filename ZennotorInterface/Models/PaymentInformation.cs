/*
 * Holds an allowance type with its current rate and the allowance amount.
 */
namespace ZennotorInterface.Models
{
    public class PaymentInformation
    {
        public string AllowanceType { get; set; }
        public decimal CurrentRate { get; set; }
        public decimal Allowance { get; set; }
    }
}
