/*
 * Serves client data for a logged-in user. Index returns the page, GetClients answers a POST with
 * JSON, and GetClientDetail renders one client's view. Both data actions first check that the
 * session holds a UserId. They then copy four connection settings from AppSettings into static
 * Database properties before creating a Database and a UserOperations instance to run the query.
 * Because those properties are static, every request writes the same shared values.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DalnoTra.Models;
using ZennotorInterface;
using System.Configuration;

namespace DalnoTra.Controllers
{
    public class ClientsController : Controller
    {
        // GET: Clients
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public JsonResult GetClients(string UserId)
        {
            // A missing session entry means no login, so the caller gets the JSON string "login"
            // instead of a client list and the query never runs.
            if (Session["UserId"] == null)
            {
                return Json("login", JsonRequestBehavior.AllowGet);
            }
            else { 

            // A null or empty UserId falls back to the session's own id, so an empty post lists
            // the logged-in user's clients.
            if (string.IsNullOrEmpty(UserId))
            {
                UserId = Session["UserId"].ToString();
            }

                // AppSettings returns null for an absent key, so ToString throws
                // NullReferenceException if a key is missing. These static settings are assigned
                // before the Database is constructed.
                Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
                Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
                Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
                Database.Password = ConfigurationManager.AppSettings["Password"].ToString();

                ZennotorInterface.Database DB = new ZennotorInterface.Database();
                ZennotorInterface.UserOperations UD = new ZennotorInterface.UserOperations();

            // AllowGet is passed even though the attribute above limits the action to POST. The
            // result is wrapped under the ClientDetails key.
            return Json(new { ClientDetails = UD.GetClients(DB, UserId) }, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult GetClientDetail(string UserId)
        {
            if (Session["UserId"] == null)
            {
                return RedirectToAction("Login", "Account");
            }
            else
            {
                // Unlike GetClients, an empty UserId is not replaced by the session id here; it
                // sends the user to the home page instead.
                if (string.IsNullOrEmpty(UserId))
                { return RedirectToAction("index", "home"); }
                else
                {
                    Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
                    Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
                    Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
                    Database.Password = ConfigurationManager.AppSettings["Password"].ToString();

                    Database DB = new Database();

                    UserOperations UD = new UserOperations();
                    ZennotorInterface.Models.ClientDetails client = UD.GetClientDetailByUserId(DB, UserId);

                    // Each property of the library model is copied one by one into the
                    // application's own model, so a property added to either type needs a line
                    // here to reach the view.
                    DalnoTra.Models.ClientDetails clientdetail = new DalnoTra.Models.ClientDetails
                    {
                        City = client.City,
                        Country = client.Country,
                        CreatedDate = client.CreatedDate,
                        DateOfJoining = client.DateOfJoining,
                        Description = client.Description,
                        Email = client.Email,
                        FirstName = client.FirstName,
                        FullName = client.FullName,
                        HasClients = client.HasClients,
                        Id = client.Id,
                        IsActive = client.IsActive,
                        IsDeleted = client.IsDeleted,
                        IsVarified = client.IsVarified,
                        LastModified = client.LastModified,
                        LastName = client.LastName,
                        Mobile = client.Mobile,
                        Password = client.Password,
                        PhoneNumber = client.PhoneNumber,
                        ShortName = client.ShortName,
                        State = client.State,
                        TotalClients = client.TotalClients,
                        UserId = client.UserId,
                        UserType = client.UserType,
                        UserTypeId = client.UserTypeId,
                        UserUnder = client.UserUnder,
                        Zip = client.Zip,
                    };
                    return View(clientdetail);
                }

            }
        }

    }

}
