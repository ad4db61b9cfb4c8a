/*
 * View model for a client's profile page: it extends UserDetail with user-type names, the joining
 * date, the user this client sits under and a count of the client's own clients, each labelled for
 * display by its Display attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace DalnoTra.Models
{
    public class ClientDetails : UserDetail
    {
        [Display(Name = "User Type")]
        public string UserType { get; set; }
        [Display(Name = "Short Name")]
        public string ShortName { get; set; }
        [Display(Name = "Full Name")]
        public string FullName { get; set; }
        [Display(Name = "Description")]
        public string Description { get; set; }
        [Display(Name = "Date Of Joining")]
        public DateTime DateOfJoining { get; set; }
        [Display(Name = "User Under")]
        public string UserUnder { get; set; }
        [Display(Name = "Total Clients")]
        public int TotalClients { get; set; }
        /// <summary>
        /// A separate flag; nothing in this class ties it to TotalClients.
        /// </summary>
        [Display(Name = "Has Clients")]
        public bool HasClients { get; set; }
    }
}
