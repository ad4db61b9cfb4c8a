/*
 * A sale: its header fields, totals summed from its lines, and the lines themselves.
 */
using System;
using System.Collections.Generic;

namespace ZennotorInterface.Models
{
    public class Sales
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public DateTime SalesDate { get; set; }
        /// <summary>
        /// Filled by the sales listing as the sum of the line counts.
        /// </summary>
        public int TotalItems { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Supplies the lines when saving; the listing leaves it unset.
        /// </summary>
        public List<SalesProducts> SalesProduct { get; set; }
    }
}
