/*
 * Serves a user's payment workflow: a page view, a JSON lookup of payment and allowance figures
 * between two dates, a JSON post that records paid allowances, and a history page with per-payment
 * details. Each data action copies four connection settings from application settings into static
 * members of Database, then creates a Database instance and passes it to a new PaymentOperations
 * object. Because those members are static, every request shares their values. Results come back
 * either as views or as JSON that only non-GET requests may receive.
 */
using ZennotorInterface;
using ZennotorInterface.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace DalnoTra.Controllers
{
    public class PaymentController : Controller
    {
        /// <summary>
        /// Index page
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public ActionResult Make(string UserId)
        {
            // The view reads the user id from ViewBag; no data is loaded here.
            ViewBag.UserId = UserId;
            return View();
        }
        /// <summary>
        /// Calculate Payment Values
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="MinDate"></param>
        /// <param name="MaxDate"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult GetPaymentDetails(string UserId, DateTime MinDate, DateTime MaxDate)
        {
            // The AppSettings indexer returns null for a missing key, so ToString would throw
            // NullReferenceException; all four keys must exist. The static values are set before
            // new Database() so the instance sees them.
            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            Database database = new Database();
            PaymentOperations operations = new PaymentOperations();
            //Getting Payments and allowance data
            List<PaymentInformation> Payments = operations.GetPaymentInformations(database, UserId, MaxDate, MinDate);


            // The list is wrapped so the client reads it from a PaymentInformations property.
            return Json(new { PaymentInformations = Payments }, JsonRequestBehavior.DenyGet);
        }

        [HttpPost]
        public JsonResult Pay(string PaymentData)
        {
            // PaymentData is a JSON string holding MinDate, MaxDate, UserId and an AllowanceData
            // array. The dynamic result exposes Newtonsoft tokens, which is why each value is read
            // through .Value. A missing property makes that access fail at run time.
            dynamic PaymentDetails = JsonConvert.DeserializeObject(PaymentData);
            // DateTime.Parse throws FormatException on text it cannot parse, so a bad date stops
            // the request before any database work.
            DateTime MinDate = DateTime.Parse(PaymentDetails.MinDate.Value);
            DateTime MaxDate = DateTime.Parse(PaymentDetails.MaxDate.Value);
            string UserId = PaymentDetails.UserId.Value;
            var Allowances = PaymentDetails.AllowanceData;
            List<PaymentInformation> PaidAllowances = new List<PaymentInformation>();
            // Each array item becomes one PaymentInformation, and an empty array still passes an
            // empty list on. For example, an item with Allowance "12.5" and CurrentRate "3" gives
            // 12.5m and 3m, converted using the current culture.
            for (int y = 0; y < Allowances.Count; y++)
            {
                //Adding all paid allowances to the list
                PaidAllowances.Add(new PaymentInformation
                {
                    Allowance = Convert.ToDecimal(Allowances[y].Allowance.Value),
                    AllowanceType = Convert.ToString(Allowances[y].AllowanceType.Value),
                    CurrentRate = Convert.ToDecimal(Allowances[y].CurrentRate.Value)

                });
            }

            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            Database database = new Database();
            PaymentOperations operations = new PaymentOperations();
            // The boolean from PaymentOperations.Pay is returned to the client unchanged.
            bool IsDone = operations.Pay(database, MinDate, MaxDate, PaidAllowances, UserId);

            return Json(IsDone, JsonRequestBehavior.DenyGet);
        }

        // Payment Histories
        /// <summary>
        /// Payment history page
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public ActionResult GetPaymentHistory(string UserId)
        {
            //Payment histories
            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            Database database = new Database();
            PaymentOperations operations = new PaymentOperations();
            // The table must contain IsPaymentDone, MaxDate, MinDate, PaymentDate and id columns,
            // or the indexers below throw.
            DataTable History = operations.GetPaymentHistory(database, UserId);
            List<Models.PaymentHistory> histories = new List<Models.PaymentHistory>();
            foreach (DataRow item in History.Rows)
            {
                // Each cell is turned into text and converted again. A DBNull becomes an empty
                // string, which makes Convert.ToBoolean, Convert.ToDateTime and Convert.ToInt32
                // throw FormatException. The IsPaymentDone text must read True or False, in any
                // letter case.
                histories.Add(new Models.PaymentHistory
                {
                    UserId = UserId,
                    IsPaymentDone = Convert.ToBoolean(item["IsPaymentDone"].ToString()),
                    MaxDate = Convert.ToDateTime(item["MaxDate"].ToString()),
                    MinDate = Convert.ToDateTime(item["MinDate"].ToString()),
                    PaymentDate = Convert.ToDateTime(item["PaymentDate"].ToString()),
                    PaymentId = Convert.ToInt32(item["id"].ToString())

                });
            }
            // An empty table gives the view an empty list.
            return View(histories);
        }
        public JsonResult GetPaymentHistoryDetails(int PaymentId)
        {
            //Payment histories Details
            Database.Server = ConfigurationManager.AppSettings["Server"].ToString();
            Database.DatabaseName = ConfigurationManager.AppSettings["DataBase"].ToString();
            Database.UserId = ConfigurationManager.AppSettings["UserId"].ToString();
            Database.Password = ConfigurationManager.AppSettings["Password"].ToString();
            Database database = new Database();
            // The payment id is passed to the query as a string.
            DataTable Details = new PaymentOperations().GetPaymentHistoryDetails(database, PaymentId.ToString());
            List<Models.PaymentHistoryDetails> histories = new List<Models.PaymentHistoryDetails>();
            foreach (DataRow item in Details.Rows)
            {
                // A null Allowance or Rate makes the decimal conversion throw FormatException,
                // while a null AllowanceType becomes an empty string.
                histories.Add(new Models.PaymentHistoryDetails
                {
                    Allowance = Convert.ToDecimal(item["Allowance"].ToString()),
                    AllowanceType = item["AllowanceType"].ToString(),
                    PaymentId = PaymentId,
                    Rate = Convert.ToDecimal(item["Rate"].ToString())
                });
            }
            // The action has no HttpPost attribute, but DenyGet means a GET request gets an error
            // instead of this JSON.
            return Json(new { PaymentHistoryDetails = histories }, JsonRequestBehavior.DenyGet);
        }
    }
}
