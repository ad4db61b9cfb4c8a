/*
 * Drives the running site over HTTP as a single browser session for the tests. Every request goes
 * through one HttpClient that shares the Cookies container, with automatic redirects turned off so
 * that tests can inspect 302 responses and their Location headers. SignIn posts the login form and
 * insists on a redirect. The factory helpers create user types, users and products by posting
 * forms, then read ids and records back from the JSON list endpoints. Every call blocks on
 * .Result, so each helper finishes before it returns.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace DalnoTra.Tests
{
    /// <summary>One browser's session with the running site (run.sh starts it), its cookies kept and redirects not followed.</summary>
    public class Site
    {
        /// <summary>
        /// DALNOTRA_URL overrides the default address; relative request URLs resolve against this
        /// base, which keeps its last path segment only when it ends in '/'.
        /// </summary>
        public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("DALNOTRA_URL") ?? "http://127.0.0.1:8080/");
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;

        public Site()
        {
            // With redirects off, a successful login shows up as the 302 that SignIn checks for.
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = Root };
        }

        public static Site Admin()
        {
            return SignIn("admin@dalnotra.local", "admin123");
        }

        public static Site SignIn(string user, string password, bool rememberMe = false)
        {
            var site = new Site();
            var answer = site.Post("Account/Login", "UserId", user, "Password", password, "RememberMe", rememberMe.ToString());
            // Any other status, such as 200 with the form shown again, counts as a failed sign-in.
            if (answer.StatusCode != HttpStatusCode.Redirect)
            {
                throw new InvalidOperationException(user + " could not sign in");
            }
            return site;
        }

        public string UserId
        {
            // Reads the uid cookie stored at sign-in; this throws when no such cookie is present.
            get { return Cookies.GetCookies(Root)["uid"].Value; }
        }

        /// <summary>Posts the fields, given as name, value, name, value …</summary>
        public HttpResponseMessage Post(string url, params string[] fields)
        {
            // Pairs consecutive entries, so ["a","1","b","2"] becomes {a:1, b:2}; integer division
            // drops an odd trailing name, and a repeated name makes ToDictionary throw.
            var pairs = Enumerable.Range(0, fields.Length / 2).ToDictionary(i => fields[2 * i], i => fields[2 * i + 1]);
            return client.PostAsync(url, new FormUrlEncodedContent(pairs)).Result;
        }

        public string Text(string url, params string[] fields)
        {
            return Post(url, fields).Content.ReadAsStringAsync().Result;
        }

        public JToken Json(string url, params string[] fields)
        {
            return JToken.Parse(Text(url, fields));
        }

        public HttpResponseMessage Get(string url)
        {
            return client.GetAsync(url).Result;
        }

        public string Page(string url)
        {
            return Get(url).Content.ReadAsStringAsync().Result;
        }

        public JToken GetJson(string url)
        {
            return JToken.Parse(Page(url));
        }

        /// <summary>Registers a new user of the type under this (admin) user; gives the email, whose password is "secret".</summary>
        public string Register(int userTypeId, string firstName = "Client")
        {
            // The "N" Guid format gives 32 hex digits, so each call registers a distinct email.
            string email = Guid.NewGuid().ToString("N") + "@example.com";
            Xunit.Assert.Contains("Registration Done.", Text("Account/Register", "FirstName", firstName, "Email", email, "Password", "secret", "UserTypeId", userTypeId.ToString()));
            return email;
        }

        /// <summary>Saves a new user type and gives its id.</summary>
        public int NewUserType()
        {
            string name = "Type " + Guid.NewGuid().ToString("N");
            // UserTypeName is always "T" and the unique name goes into FullName; the lookup below
            // matches DisplayText against that FullName and relies on the options showing it.
            Xunit.Assert.Contains("User Type Saved Successfully", Text("Account/ManageUserType", "UserTypeName", "T", "FullName", name, "IsActive", "true"));
            // Single throws unless exactly one option carries the name.
            return (int)GetJson("UserTypes/GetUserTypes")["Options"].Single(o => (string)o["DisplayText"] == name)["Value"];
        }

        /// <summary>Adds a product and gives it as GetProducts lists it, the last one.</summary>
        public JToken NewProduct(string name, string price)
        {
            // The response is ignored; the new product is identified afterwards as the last listed
            // record.
            Post("Products/CreateProduct", "ProductName", name, "ProductDescription", "d", "CurrentUnit", price, "IsActive", "true");
            return LastProduct();
        }

        public JToken LastProduct()
        {
            // A page size of 0 is used only to read TotalRecordCount.
            int count = (int)GetJson("Products/GetProducts?jtStartIndex=0&jtPageSize=0")["TotalRecordCount"];
            // Starting at count - 1 with a page size of 1 returns the final record in the
            // listing's order.
            return GetJson("Products/GetProducts?jtStartIndex=" + (count - 1) + "&jtPageSize=1")["Records"].Single();
        }
    }
}
