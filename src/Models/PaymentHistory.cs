/*
 * Records one payment for a user over the span from MinDate to MaxDate, with its payment date and
 * a done flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoTra.Models
{
   public class PaymentHistory
    {
        public int PaymentId { get; set; }
        public string UserId { get; set; }
        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }
        public DateTime PaymentDate { get; set; }
        public bool IsPaymentDone { get; set; }
        
        
    }
}
