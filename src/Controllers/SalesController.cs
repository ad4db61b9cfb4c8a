/*
 * Handles the sales screen. GetProducts supplies product options for a selection list. Checkout
 * turns a JSON cart into a Sales record for the signed-in user and saves it through
 * SalesOperation. The MySale and SalesDetailById posts return that user's sales within a date
 * range or for one sale id. Each database action first copies connection settings from AppSettings
 * into static Database members, then creates a Database. Session["UserId"] identifies the seller
 * on save and is passed to both lookups; when it is missing, the JSON actions reply with a plain
 * string instead of redirecting.
 */
using ZennotorInterface;
using ZennotorInterface.Models;
using DalnoTra.CommonFunctions;
using DalnoTra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DalnoTra.Controllers
{
    public class SalesController : Controller
    {
        public ActionResult Index()
        {
            if (Equals(Session["UserId"], null))
            {
                return RedirectToAction("Login", "Account");
            }
            return View();
        }

        public JsonResult GetProducts()
        {
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new Database();
            // Each product becomes an option pair, with ProductId as Value and ProductName as
            // DisplayText.
            var products = new ProductOperations().GetProducts(dataBase, true, false).Select(x => new { Value = x.ProductId, DisplayText = x.ProductName }).ToList();
            // Records here holds the option count, the same number as TotalRecordCount, and Result
            // is the integer 1.
            return Json(new
            {
                Result = 1,
                Records = products.Count,
                TotalRecordCount = products.Count,
                Options = products
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Products is JSON array text whose elements bind to productsJson. Each element's
        /// productId and totalItems become one SalesProducts line, so an array of three items
        /// yields three lines in a single Sales.
        /// </summary>
        public JsonResult checkout(string Products)
        {
            if (Equals(Session["UserId"], null))
            {
                // The reply is returned as JSON data rather than a redirect, so the calling script
                // has to recognise the "login" string itself.
                return Json("login", JsonRequestBehavior.AllowGet);
            }
            List<productsJson> pd = Newtonsoft.Json.JsonConvert.DeserializeObject<List<productsJson>>(Products);
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new ZennotorInterface.Database();
            List<SalesProducts> SalesProducts = new List<SalesProducts>();
            foreach (productsJson items in pd)
            {
                SalesProducts.Add(new SalesProducts()
                {
                    ProductId = items.productId,
                    TotalSaleCount = items.totalItems
                });
            }
            var Sales = new Sales()
            {
                UserId = Session["UserId"].ToString(),
                SalesProduct = SalesProducts
            };
            // Whatever SaveSalesDetails returns is serialized unchanged as the response.
            var result = new SalesOperation().SaveSalesDetails(dataBase, Sales);
            return Json(result, JsonRequestBehavior.AllowGet);

        }


        public ActionResult MySale()
        {
            return View();
        }

        /// <summary>
        /// MinDate and MaxDate are bound from the posted values; the GET overload with the same
        /// name only renders the view.
        /// </summary>
        [HttpPost]
        public JsonResult MySale(DateTime MinDate, DateTime MaxDate)
        {
            if (Equals(Session["UserId"], null))
            {
                return Json("Login", JsonRequestBehavior.AllowGet);
            }
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new Database();
            var SalesOperation = new SalesOperation();
            var mySale = SalesOperation.GetMySale(dataBase, Session["UserId"].ToString(), MinDate, MaxDate);
            return Json(new { Records = mySale }, JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        public JsonResult SalesDetailById(int SaleId)
        {
            if (Equals(Session["UserId"], null))
            {
                return Json("Login", JsonRequestBehavior.AllowGet);
            }
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new Database();
            var SalesOperation = new SalesOperation();
            // The session user id is passed alongside SaleId, so the lookup is keyed on both
            // values.
            var mySaleById = SalesOperation.GetSalesDetailById(dataBase, Session["UserId"].ToString(), SaleId);
            return Json(new { Records = mySaleById }, JsonRequestBehavior.AllowGet);
        }

    }
}
