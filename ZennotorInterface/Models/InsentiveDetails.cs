/*
 * One incentive row together with the descriptive columns of the user type it belongs to.
 */
using System;

namespace ZennotorInterface.Models
{
    public class InsentiveDetails
    {
        /// <summary>
        /// 0 marks an incentive not yet saved.
        /// </summary>
        public int InsentiveId { get; set; }
        public string AllounceType { get; set; }
        public int UserTypeId { get; set; }
        public string UserType { get; set; }
        public string ShortName { get; set; }
        public string FullName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Stored as double here.
        /// </summary>
        public double CurrentRate { get; set; }
        public int Days { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool IsActive { get; set; }
        public string Remark { get; set; }
    }
}
