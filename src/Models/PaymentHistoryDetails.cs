/*
 * One allowance line of a payment, carrying that payment's PaymentId, with its rate and amount.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoTra.Models
{
   public class PaymentHistoryDetails
    {
        public int PaymentId { get; set; }
        public string AllowanceType { get; set; }
        public decimal Rate { get; set; }
        public decimal Allowance { get; set; }
    }
}
