/*
 * Handles sign-in, remembered sign-in, user-type creation and admin-only registration against the
 * ZennotorInterface data layer. Before each data call, an action copies the Server, DataBase,
 * UserId and Password app settings into static members of ZennotorInterface.Database and passes a
 * new Database instance in. Login POST encrypts the posted password with the user id and sends its
 * Base64 form to UserLogin. With RememberMe set, it stores the id and that Base64 value in uid and
 * pwd cookies, which the GET Login later sends back unchanged to sign in again. The Session UserId
 * and lower-cased UserType set at login gate the Register POST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Configuration;
using DalnoTra.Models;
using ZennotorInterface;
using DalnoTra.CommonFunctions;
using log4net;
using System.Data;

namespace DalnoTra.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// One logger for the controller; every data-layer exception caught below is logged here
        /// and otherwise swallowed.
        /// </summary>
        ILog logger = LogManager.GetLogger(typeof(AccountController));
        // GET: Account
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Login()
        {
            // The remembered sign-in runs only when a uid cookie came with the request; otherwise
            // the plain login form is shown.
            if (!Object.Equals(Request.Cookies["uid"], null) && !object.Equals(Request.Cookies, null))
            {
                // AppSettings returns null for a missing key, so ToString throws here before any
                // data call is made; the same holds in every action below.
                ZennotorInterface.Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
                ZennotorInterface.Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
                ZennotorInterface.Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
                ZennotorInterface.Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
                string _userId = Request.Cookies["uid"].Value;
                // The pwd cookie already holds the Base64 encrypted password written by the POST
                // action, so it goes to UserLogin as is, without being encrypted again.
                string _password = Request.Cookies["pwd"].Value;
                bool isvalidate = false;
                UserOperations _userOps = new UserOperations();
                System.Data.DataTable dt = new System.Data.DataTable();
                try
                {
                    // If UserLogin throws, the exception is logged and isvalidate keeps whatever
                    // value it had, starting from false.
                    dt = _userOps.UserLogin(new ZennotorInterface.Database(), _userId, _password, out isvalidate);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
                if (isvalidate)
                {
                    // Reissuing both cookies with an expiry three months from now moves the
                    // remembered login forward on each successful visit; Secure follows whether
                    // this request came over HTTPS.
                    HttpCookie _useridCookie = new HttpCookie("uid",_userId) { HttpOnly = true, Secure = Request.IsSecureConnection };
                    HttpCookie _passkeyCookie = new HttpCookie("pwd",_password) { HttpOnly = true, Secure = Request.IsSecureConnection };
                    _useridCookie.Expires = DateTime.UtcNow.AddMonths(3);
                    _passkeyCookie.Expires = DateTime.UtcNow.AddMonths(3);
                    HttpContext.Response.Cookies.Add(_useridCookie);
                    HttpContext.Response.Cookies.Add(_passkeyCookie);
                    Session["UserId"] = _userId;
                    // UserType is lower-cased so that the Register POST's comparison with "admin"
                    // matches whatever case is stored; only the first row of the result is read.
                    Session["UserType"] = dt.Rows[0]["UserType"].ToString().ToLower();
                    return RedirectToAction("Index", "Home");
                }
            }
            return View();
        }
        [HttpPost]
        public ActionResult Login(UserDetail _userDetail)
        {
            ZennotorInterface.Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            ZennotorInterface.Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            ZennotorInterface.Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            ZennotorInterface.Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            ZennotorInterface.UserOperations _userOps = new ZennotorInterface.UserOperations();
            // The submitted UserId is replaced by what GetUserId returns, and that value is the
            // one passed to encryption and to UserLogin.
            _userDetail.UserId = _userOps.GetUserId(new ZennotorInterface.Database(), _userDetail.UserId);
            bool isvalidate = false;
            DataTable dt = new DataTable();
            // Encryption takes the user id as its second argument, so the bytes can match a stored
            // password only when they were produced with the same id, as Register does with its
            // generated id.
            byte[] encryptPassword = TripleDES_Encryption.Encryption(_userDetail.Password, _userDetail.UserId);
            try
            {
                dt = _userOps.UserLogin(new ZennotorInterface.Database(), _userDetail.UserId, Convert.ToBase64String(encryptPassword), out isvalidate);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            if (isvalidate)
            {
                // Session and cookies take UserId from the returned row rather than from the
                // submitted value.
                Session["UserId"] = dt.Rows[0]["UserId"].ToString();
                Session["UserType"] = dt.Rows[0]["UserType"].ToString().ToLower();
                if (!_userDetail.RememberMe)
                {
                    // IsLocalUrl returns false for a null, empty or off-site RedirectUrl, so those
                    // cases fall through to Home.
                    if(Url.IsLocalUrl(Request.QueryString["RedirectUrl"]))
                    {
                        return Redirect(Request.QueryString["RedirectUrl"]);
                    }
                    return RedirectToAction("Index", "Home");
                }
                else
                {
                    // The cookies carry the row's UserId and the same Base64 string that was sent
                    // to UserLogin, which is exactly what the GET Login replays.
                    HttpCookie _useridCookie = new HttpCookie("uid", dt.Rows[0]["UserId"].ToString()) { HttpOnly = true, Secure = Request.IsSecureConnection };
                    HttpCookie _passkeyCookie = new HttpCookie("pwd", Convert.ToBase64String(encryptPassword)) { HttpOnly = true, Secure = Request.IsSecureConnection };
                    _useridCookie.Expires = DateTime.UtcNow.AddMonths(3);
                    _passkeyCookie.Expires = DateTime.UtcNow.AddMonths(3);
                    HttpContext.Response.Cookies.Add(_useridCookie);
                    HttpContext.Response.Cookies.Add(_passkeyCookie);
                    if (Url.IsLocalUrl(Request.QueryString["RedirectUrl"]))
                    {
                        return Redirect(Request.QueryString["RedirectUrl"]);
                    }
                    return RedirectToAction("Index", "Home");
                }
            }
            else
            {
                // Reached whenever isvalidate stays false, including when UserLogin threw.
                ViewBag.Result = "Invalid Credentials";
            }
            return View();
        }

        public ActionResult ManageUserType()
        {
          return View();
        }
        [HttpPost]
        public ActionResult ManageUserType(UserType _userType)
        {
            ZennotorInterface.Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            ZennotorInterface.Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            ZennotorInterface.Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            ZennotorInterface.Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            ZennotorInterface.UserTypeOperations userTypeOps = new ZennotorInterface.UserTypeOperations();
            bool issaved = false;
            try
            {
                // Copies the posted fields into the data-layer model; only UserTypeName changes
                // name, becoming UserType.
                ZennotorInterface.Models.UserTypes _userTypes = new ZennotorInterface.Models.UserTypes()
                {
                    UserType =_userType.UserTypeName,
                    ShortName =_userType.ShortName,
                    FullName = _userType.FullName,
                    Description = _userType.Description,
                    IsActive = _userType.IsActive
                };
                issaved=userTypeOps.SaveUserTypes(new ZennotorInterface.Database(),_userTypes);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // No message is set when saving fails or throws, so the form comes back without
            // feedback.
            if (issaved)
            {
                ViewBag.Result = "User Type Saved Successfully";
            }
            return View();
        }
        
        public ActionResult Register()
        {
            ZennotorInterface.Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            ZennotorInterface.Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            ZennotorInterface.Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            ZennotorInterface.Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            ZennotorInterface.UserTypeOperations userTypeOps = new ZennotorInterface.UserTypeOperations();
            try
            {
                List<ZennotorInterface.Models.UserTypes> _userType = userTypeOps.GetUserTypes(new ZennotorInterface.Database());
                // Only Id and FullName are projected, enough for the view's user-type list; if
                // GetUserTypes throws, ViewBag.UserTypes stays unset.
                ViewBag.UserTypes = _userType.Select(x => new UserType
                {
                    Id = x.Id,
                    FullName = x.FullName
                }).ToList();

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return View();
        }
        [HttpPost]
        public ActionResult Register(UserDetail _userDetail)
        {
            // A missing session UserType means nobody logged in during this session, so the user
            // is sent to log in.
            if(Object.Equals(Session["UserType"],null))
            {
                return RedirectToAction("login", "account");
            }
            // Non-admin users get the view back with nothing registered; an empty view name falls
            // back to the action's own view.
            if (Session["UserType"].ToString() != "admin")
            {
                return View("");
            }
            ZennotorInterface.Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            ZennotorInterface.Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            ZennotorInterface.Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            ZennotorInterface.Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            ZennotorInterface.UserOperations _userOps = new ZennotorInterface.UserOperations();
            bool isregister = false;
            // Any posted UserId is discarded; the new account gets its id from
            // GetRandomString.RandomUserName(25), and that id is then passed to the encryption.
            _userDetail.UserId = GetRandomString.RandomUserName(25);
            byte[] encryptPassword = TripleDES_Encryption.Encryption(_userDetail.Password, _userDetail.UserId);
            // Password is overwritten with its Base64 form, the same form that Login POST sends to
            // UserLogin for comparison.
            _userDetail.Password = Convert.ToBase64String(encryptPassword);
            try
            {
                // UserUnder records the session UserId of the admin who creates the account.
                ZennotorInterface.Models.UserDetails _user = new ZennotorInterface.Models.UserDetails()
                {
                    FirstName = _userDetail.FirstName,
                    LastName = _userDetail.LastName,
                    Email = _userDetail.Email,
                    Password = _userDetail.Password,
                    PhoneNumber = _userDetail.PhoneNumber,
                    Mobile = _userDetail.Mobile,
                    City = _userDetail.City,
                    State = _userDetail.State,
                    UserId = _userDetail.UserId,
                    UserTypeId = _userDetail.UserTypeId,
                    Country = _userDetail.Country,
                    Zip= _userDetail.Zip,
                    UserUnder = Session["UserId"].ToString()
                    
                };
                isregister = _userOps.UserRegistration(new ZennotorInterface.Database(), _user);
            }
            catch(Exception ex)
            {
                logger.Error(ex);
            }
            if(isregister)
            {
                ViewBag.Result = "Registration Done.";
            }
             // The user-type list is loaded again because the view is redisplayed after the POST
             // and needs it, just as the GET did.
             ZennotorInterface.UserTypeOperations userTypeOps = new ZennotorInterface.UserTypeOperations();
            try
            {
                List<ZennotorInterface.Models.UserTypes> _userType = userTypeOps.GetUserTypes(new ZennotorInterface.Database());
                ViewBag.UserTypes = _userType.Select(x => new UserType { Id = x.Id, FullName = x.FullName }).ToList();
            }
            catch(Exception ex)
            {
                logger.Error(ex);
            }
            return View();
        }
      
    }
}
