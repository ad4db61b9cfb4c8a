/*
 * Maps a status code string to a message in ViewBag and renders the error view.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace DalnoTra.Controllers
{
    public class ErrorsController : Controller
    {
        // GET: Errors
        public ActionResult Index(string StatusCode)
        {
            // Only "404" and "401" set ErrorMessage; any other code, or null, leaves it unset for
            // the view.
            switch (StatusCode)
            {
                case "404":
                    ViewBag.ErrorMessage = "Resource, which you are looking for is not found on server.";
                    break;
                case "401":
                    ViewBag.ErrorMessage = "Sorry you are not authorized to access the specified resource.";
                    break;
            }

            return View();
        }
    }
}
