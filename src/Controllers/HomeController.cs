/*
 * Renders the default home view; the action takes no input and reads no data.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ZennotorInterface.Models;
using DalnoTra.Models;
using ZennotorInterface;
using log4net;

namespace DalnoTra.Controllers
{
    public class HomeController : Controller
    {
        // GET: Home
        public ActionResult Index()
        {
            return View();
        }
    }
}
