/*
 * Returns user types as JSON options, with Id mapped to Value and FullName to DisplayText.
 */
using ZennotorInterface;
using ZennotorInterface.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DalnoTra.Controllers
{
    public class UserTypesController : Controller
    {
        public JsonResult GetUserTypes()
        {
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            // This stays null if the lookup below throws, so the response then carries a null
            // Options.
            object userType = null;
            UserTypeOperations userTypeOperations = new UserTypeOperations();
            // Any exception from GetUserTypes or the projection is caught and discarded. Result
            // stays "OK" either way, and only a null Options shows that the lookup failed.
            try
            {
                userType = userTypeOperations.GetUserTypes(new Database()).Select(x => new { Value = x.Id, DisplayText = x.FullName }).ToList();

            }
            catch (Exception)
            {

            }

            return Json(new { Result = "OK", Options = userType }, JsonRequestBehavior.AllowGet);
        }
    }
}
