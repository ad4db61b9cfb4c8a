/*
 * Serves product data for a list view. GetProducts reads all products through ProductOperations,
 * copies each into the local Products model, and returns one page plus the full count as JSON.
 * CreateProduct and EditProduct map posted form data into the interface's Products model, hand it
 * to SaveProduct, and then redirect to GetProducts. Every database action first writes the
 * connection settings from AppSettings into static Database members and only then constructs a
 * Database, so that order must be kept.
 */
using ZennotorInterface;
using DalnoTra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DalnoTra.Controllers
{
    public class ProductsController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Paging happens in memory after the full list is loaded. For example, with 23 products,
        /// start 10 and size 5, items 11 to 15 come back with TotalRecordCount 23. With the default
        /// size 0, Records is empty.
        /// </summary>
        public JsonResult GetProducts(int jtStartIndex = 0, int jtPageSize = 0)
        {
            // These are static members, so the values apply to every Database created afterwards,
            // including those created by other requests.
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new Database();
            var products = new ProductOperations().GetProducts(dataBase, true, false);
            List<Products> newProductsList = products.Select(x => new DalnoTra.Models.Products
            {
                CreatedDate = x.CreatedDate,
                CurrentUnit = x.CurrentUnit,
                IsActive = x.IsActive,
                IsDeleted = x.IsDeleted,
                ModifiedDate = x.ModifiedDate,
                ProductDescription = x.ProductDescription,
                ProductId = x.ProductId,
                ProductName = x.ProductName,
                Remark = x.Remark
            }).ToList();
            newProductsList = newProductsList.Skip(jtStartIndex).Take(jtPageSize).ToList();
            // The count comes from the unpaged result, so the client sees the overall total rather
            // than the page length.
            var count = products.Count();
            return Json(new { Result = "OK", Records = newProductsList, TotalRecordCount = count }, JsonRequestBehavior.AllowGet);

        }


        [HttpPost]
        public ActionResult CreateProduct(Products products)
        {
            // Without a UserId in session, the action redirects to login before any database work.
            if (Equals(Session["UserId"], null))
            {
                return RedirectToAction("Login", "Account");
            }
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new Database();
            // Unlike in EditProduct, ProductId is left unset here and keeps the model's default;
            // both actions make the same SaveProduct call.
            ZennotorInterface.Models.Products ProductModel = new ZennotorInterface.Models.Products
            {
                CurrentUnit = products.CurrentUnit,
                IsActive = products.IsActive,
                ProductDescription = products.ProductDescription,
                ProductName = products.ProductName,
                Remark = products.Remark
            };
            new ProductOperations().SaveProduct(dataBase, ProductModel);
            return RedirectToAction("GetProducts");
        }

        [HttpPost]
        public ActionResult EditProduct(Products products)
        {
            if (Equals(Session["UserId"], null))
            {
                return RedirectToAction("Login", "Account");
            }
            Database.Server = System.Configuration.ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = System.Configuration.ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = System.Configuration.ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = System.Configuration.ConfigurationManager.AppSettings["Password"].ToString();
            Database dataBase = new Database();
            ZennotorInterface.Models.Products ProductModel = new ZennotorInterface.Models.Products
            {
                CurrentUnit = products.CurrentUnit,
                IsActive = products.IsActive,
                ProductDescription = products.ProductDescription,
                ProductName = products.ProductName,
                Remark = products.Remark,
                ProductId = products.ProductId
            };
            new ProductOperations().SaveProduct(dataBase, ProductModel);
            return RedirectToAction("GetProducts");
        }
    }
}
