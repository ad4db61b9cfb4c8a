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
            if (Session["UserId"] == null)
            {
                return Json("login", JsonRequestBehavior.AllowGet);
            }
            else { 

            if (string.IsNullOrEmpty(UserId))
            {
                UserId = Session["UserId"].ToString();
            }

                Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
                Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
                Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
                Database.Password = ConfigurationManager.AppSettings["Password"].ToString();

                ZennotorInterface.Database DB = new ZennotorInterface.Database();
                ZennotorInterface.UserOperations UD = new ZennotorInterface.UserOperations();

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
                    ZennotorInterface.Models.ClientDetails csr = new ZennotorInterface.Models.ClientDetails();

                    csr = UD.GetClientDetailByUserId(DB, UserId);

                    DalnoTra.Models.ClientDetails clientdetail = new DalnoTra.Models.ClientDetails
                    {
                        City = csr.City,
                        Country = csr.Country,
                        CreatedDate = csr.CreatedDate,
                        DateOfJoining = csr.DateOfJoining,
                        Description = csr.Description,
                        Email = csr.Email,
                        FirstName = csr.FirstName,
                        FullName = csr.FullName,
                        HasClients = csr.HasClients,
                        Id = csr.Id,
                        IsActive = csr.IsActive,
                        IsDeleted = csr.IsDeleted,
                        IsVarified = csr.IsVarified,
                        LastModified = csr.LastModified,
                        LastName = csr.LastName,
                        Mobile = csr.Mobile,
                        Password = csr.Password,
                        PhoneNumber = csr.PhoneNumber,
                        ShortName = csr.ShortName,
                        State = csr.State,
                        TotalClients = csr.TotalClients,
                        UserId = csr.UserId,
                        UserType = csr.UserType,
                        UserTypeId = csr.UserTypeId,
                        UserUnder = csr.UserUnder,
                        Zip = csr.Zip,
                    };
                    return View(clientdetail);
                }

            }
        }

    }

}
