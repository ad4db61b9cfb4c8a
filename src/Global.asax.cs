/*
 * Starts the web application by setting up log4net's basic configuration and registering its two
 * routes.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace DalnoTra
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.BasicConfigurator.Configure();
            // Registered before the default route so a path like Errors/404 reaches Errors.Index
            // with StatusCode set, since routes are tried in order.
            RouteTable.Routes.MapRoute("Errors", "Errors/{StatusCode}", new { controller = "Errors", action = "Index" });
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
