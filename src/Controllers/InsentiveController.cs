/*
 * Lists, creates and edits incentive records through the ZennotorInterface library. Each data
 * action sets the static Database connection settings from AppSettings, then creates a Database
 * and passes it to a new InsentiveOperations. GetInsentive maps library records to
 * App_InsentiveDetails and returns one page plus a total count as a
 * Result/Records/TotalRecordCount JSON object. The create and edit POSTs build a library model,
 * save it, then redirect to GetInsentive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DalnoTra.Models;
using ZennotorInterface;
using System.Configuration;


namespace DalnoTra.Controllers
{
    public class InsentiveController : Controller
    {
        // GET: Insentive
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Both paging values default to zero, and Take(0) yields no rows. A call without
        /// jtPageSize therefore returns empty Records, while TotalRecordCount still reports every
        /// row.
        /// </summary>
        public JsonResult GetInsentive(int jtStartIndex = 0, int jtPageSize = 0)
        {
            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();

            ZennotorInterface.Database DB = new ZennotorInterface.Database();

            // Every row returned is mapped to the app model before any paging is applied.
            List<ZennotorInterface.Models.InsentiveDetails> Insentive = new ZennotorInterface.InsentiveOperations().GetInsentiveDetails(DB, true);

            List<App_InsentiveDetails> Insentives = Insentive.Select(x => new App_InsentiveDetails()
            {
                InsentiveId = x.InsentiveId,
                UserTypeId = x.UserTypeId,
                AllounceType = x.AllounceType,
                Description = x.Description,
                FullName = x.FullName,
                ShortName = x.ShortName,
                UserType = x.UserType,
                CreatedDate = x.CreatedDate,
                IsActive=x.IsActive,
                ModifiedDate=x.ModifiedDate,
                Remark=x.Remark,
                CurrentRate=x.CurrentRate,
                Days=x.Days
            }).ToList();

            // Skip then Take picks the page: with jtStartIndex 10 and jtPageSize 5, zero-based
            // rows 10 to 14 are returned, or fewer near the end.
            Insentives = Insentives.Skip(jtStartIndex).Take(jtPageSize).ToList();


            // Counted on the unpaged list, so the total covers all rows, not just the current
            // page.
            int RecordCount = Insentive.Count();


            return Json(new
            {
                Result = "OK",
                Records = Insentives,
                TotalRecordCount = RecordCount
            }, JsonRequestBehavior.AllowGet);


            
        }

        /// <summary>
        /// The UserType form value fills UserTypeId, and InsentiveId is left at its default.
        /// </summary>
        [HttpPost]
        public ActionResult CreateInsentive(string AllounceType, int UserType, bool IsActive, double CurrentRate, string Remark, int Days)
        {
            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();

            ZennotorInterface.Database DB = new ZennotorInterface.Database();

            ZennotorInterface.Models.InsentiveDetails Insentives = new ZennotorInterface.Models.InsentiveDetails()
            {
                AllounceType = AllounceType,
                UserTypeId = UserType,
                IsActive = IsActive,
                Remark = Remark,
                CurrentRate = CurrentRate,
                Days = Days
            };

            new ZennotorInterface.InsentiveOperations().SaveInsentiveDetails(DB, Insentives);

            // The redirect makes the browser send a GET to GetInsentive with no paging values, so
            // by the defaults above the response holds no Records.
            return RedirectToAction("GetInsentive");

        }
        [HttpPost]
        public ActionResult EditInsentive(App_InsentiveDetails Insentives)
        {
            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();

            ZennotorInterface.Database DB = new ZennotorInterface.Database();

            // Differs from the create path only in carrying InsentiveId. Description, names, user
            // type text and dates from the posted model are not passed to the save call.
            ZennotorInterface.Models.InsentiveDetails InsentiveModel = new ZennotorInterface.Models.InsentiveDetails()
            {
                AllounceType = Insentives.AllounceType,
                UserTypeId = Insentives.UserTypeId,               
                IsActive = Insentives.IsActive,
                Remark = Insentives.Remark,
                InsentiveId=Insentives.InsentiveId,
                CurrentRate = Insentives.CurrentRate,
                Days = Insentives.Days
            };

            new ZennotorInterface.InsentiveOperations().SaveInsentiveDetails(DB, InsentiveModel);

            // Same redirect as CreateInsentive, so an edit also ends in a GET to GetInsentive with
            // default paging.
            return RedirectToAction("GetInsentive");
        }
    }
}
