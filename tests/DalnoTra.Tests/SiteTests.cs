/*
 * Exercises the site's features end to end through Site sessions: sign-in and remembered cookies,
 * registration rights, user types, products, sales at historical prices, clients, incentives,
 * payments, error pages and the opening of every screen. Each test creates its own data under
 * Guid-based names so repeated runs against the same database don't collide, and finds what it
 * made either by those names or as the last record of a paged list. The tests depend on seeded
 * data: an admin account signing in with admin123 and shown as ADMIN, and user type 1 listed as
 * Administrator.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DalnoTra.Tests
{
    /// <summary>The jobs, tried over HTTP against the running site.</summary>
    public class SiteTests
    {
        /// <summary>
        /// Computed once when the class loads and shared by every test, in the yyyy-MM-dd form that
        /// the date filters accept and the history page displays.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        private static string NewName(string prefix)
        {
            return prefix + " " + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void SignInRefusesAWrongPasswordAndSignsInAgainFromRememberedCookies()
        {
            // A wrong password and an unknown user must both get the same message.
            Assert.Contains("Invalid Credentials", new Site().Text("Account/Login", "UserId", "admin@dalnotra.local", "Password", "wrong"));
            Assert.Contains("Invalid Credentials", new Site().Text("Account/Login", "UserId", "nobody@example.com", "Password", "admin123"));
            // The name ADMIN also signs in; RememberMe is set so the session holds the uid and pwd
            // cookies copied below.
            var remembered = Site.SignIn("ADMIN", "admin123", rememberMe: true);
            var browser = new Site();
            // Only uid and pwd are copied into a fresh session, and each must be HttpOnly, so the
            // checks that follow prove these two cookies alone restore the sign-in.
            foreach (Cookie cookie in remembered.Cookies.GetCookies(Site.Root))
            {
                if (cookie.Name == "uid" || cookie.Name == "pwd")
                {
                    Assert.True(cookie.HttpOnly);
                    browser.Cookies.Add(cookie);
                }
            }
            // A remembered user who opens the login page is redirected instead of shown the form.
            Assert.Equal(HttpStatusCode.Redirect, browser.Get("Account/Login").StatusCode);
            // After that request pwd is still present and still HttpOnly.
            Assert.True(browser.Cookies.GetCookies(Site.Root)["pwd"].HttpOnly);
            Assert.Contains("</a> ADMIN</nav>", browser.Page("Home/Index"));
            // A local RedirectUrl is followed after login.
            Assert.Equal("/Sales/Index", new Site().Post("Account/Login?RedirectUrl=/Sales/Index", "UserId", "ADMIN", "Password", "admin123").Headers.Location.OriginalString);
            // An absolute URL to another host is replaced by "/", with or without RememberMe.
            Assert.Equal("/", new Site().Post("Account/Login?RedirectUrl=http://example.com/", "UserId", "ADMIN", "Password", "admin123").Headers.Location.OriginalString);
            Assert.Equal("/", new Site().Post("Account/Login?RedirectUrl=http://example.com/", "UserId", "ADMIN", "Password", "admin123", "RememberMe", "true").Headers.Location.OriginalString);
        }

        [Fact]
        public void OnlyASignedInAdminRegistersAUserWhoThenSignsInWithTheirEmail()
        {
            var admin = Site.Admin();
            // Uses a fresh user type so the new user's data stays apart from other tests.
            string email = admin.Register(admin.NewUserType());
            var agent = Site.SignIn(email, "secret");
            // Registering the same email a second time must fail.
            Assert.DoesNotContain("Registration Done.", admin.Text("Account/Register", "FirstName", "X", "Email", email, "Password", "p", "UserTypeId", "1"));
            // A signed-in non-admin is refused, and the reply contains no option elements, meaning
            // no user-type list.
            string refused = agent.Text("Account/Register", "FirstName", "X", "Email", "x@example.com", "Password", "p", "UserTypeId", "1");
            Assert.DoesNotContain("Registration Done.", refused);
            Assert.DoesNotContain("<option", refused);
            var anonymous = new Site().Post("Account/Register", "FirstName", "X", "Email", "x@example.com", "Password", "p", "UserTypeId", "1");
            // An anonymous post is sent to the lower-case login path.
            Assert.Equal("/account/login", anonymous.Headers.Location.OriginalString);
        }

        [Fact]
        public void ASavedUserTypeIsListed()
        {
            // Id 1 is already the seeded type, so a newly saved type must get a higher id.
            Assert.True(Site.Admin().NewUserType() > 1);
        }

        [Fact]
        public void ProductsAreCreatedListedByPageAndEdited()
        {
            var admin = Site.Admin();
            string name = NewName("Soap");
            // NewProduct returns the last listed product, so matching the name also shows that new
            // products list last.
            var product = admin.NewProduct(name, "2.50");
            Assert.Equal(name, (string)product["ProductName"]);
            admin.Post("Products/EditProduct", "ProductId", (string)product["ProductId"], "ProductName", name + " edited", "ProductDescription", "d", "CurrentUnit", "3.75", "IsActive", "true");
            var edited = admin.LastProduct();
            // The unchanged id shows the edit updated the row in place rather than adding one.
            Assert.Equal((int)product["ProductId"], (int)edited["ProductId"]);
            Assert.Equal(name + " edited", (string)edited["ProductName"]);
            Assert.Equal(3.75m, (decimal)edited["CurrentUnit"]);
            // Anonymous create and edit attempts must change nothing: the last product stays the
            // admin's edited one.
            var anonymous = new Site();
            anonymous.NewProduct(name + " anonymous", "1");
            anonymous.Post("Products/EditProduct", "ProductId", (string)product["ProductId"], "ProductName", name + " anonymous", "CurrentUnit", "1", "IsActive", "true");
            Assert.Equal(name + " edited", (string)admin.LastProduct()["ProductName"]);
        }

        [Fact]
        public void ASaleIsListedWithItsLinesAtThePriceOfItsDay()
        {
            // Anonymous checkout answers the JSON string "login".
            Assert.Equal("\"login\"", new Site().Text("Sales/checkout", "Products", "[]"));
            var admin = Site.Admin();
            string name = NewName("Brush");
            var product = admin.NewProduct(name, "2.50");
            // Checkout answers the new sale's id as JSON; the sale is 4 items at 2.50.
            int saleId = (int)admin.Json("Sales/checkout", "Products", "[{productId: " + product["ProductId"] + ", productName: 'Brush', totalItems: 4}]");
            // The price is raised to 9 after the sale has been made.
            admin.Post("Products/EditProduct", "ProductId", (string)product["ProductId"], "ProductName", name, "ProductDescription", "d", "CurrentUnit", "9", "IsActive", "true");
            var sale = admin.Json("Sales/MySale", "MinDate", Today, "MaxDate", Today)["Records"].Single(s => (int)s["Id"] == saleId);
            Assert.Equal(4, (int)sale["TotalItems"]);
            // 10 is 4 × 2.50, not 4 × 9 = 36, so the sale keeps the price of its own day.
            Assert.Equal(10m, (decimal)sale["Amount"]);
            var line = admin.Json("Sales/SalesDetailById", "SaleId", saleId.ToString())["Records"].Single();
            Assert.Equal(name, (string)line["ProductName"]);
            Assert.Equal(2.50m, (decimal)line["CurrentUnit"]);
            Assert.Equal(10m, (decimal)line["Amount"]);
            // A range in January 2000 must exclude today's sale.
            Assert.Empty(admin.Json("Sales/MySale", "MinDate", "2000-01-01", "MaxDate", "2000-01-31")["Records"]);
        }

        [Fact]
        public void GetClientsListsTheUsersThisUserRegistered()
        {
            // An anonymous request answers "login".
            Assert.Equal("\"login\"", new Site().Text("Clients/GetClients"));
            var admin = Site.Admin();
            // The new client must be listed with ADMIN as the user they sit under.
            string email = admin.Register(1);
            Assert.Contains(admin.Json("Clients/GetClients")["ClientDetails"], client => (string)client["Email"] == email && (string)client["UserUnder"] == "ADMIN");
        }

        [Fact]
        public void GetClientDetailShowsAClientAndCountsTheirClients()
        {
            var admin = Site.Admin();
            // Dora is registered by the admin and signs in with RememberMe; her UserId is read
            // from the uid cookie.
            var dora = Site.SignIn(admin.Register(1, "Dora"), "secret", rememberMe: true);
            dora.Register(1);
            string page = admin.Page("Clients/GetClientDetail?UserId=" + dora.UserId);
            // The heading is her first name followed by a space.
            Assert.Contains("<h1>Dora </h1>", page);
            Assert.Matches(@"User Under</dt>\s*<dd>ADMIN</dd>", page);
            // Counts the single user that Dora registered.
            Assert.Matches(@"Total Clients</dt>\s*<dd>1</dd>", page);
        }

        [Fact]
        public void IncentivesAreCreatedListedAndEdited()
        {
            var admin = Site.Admin();
            string allowance = NewName("Bonus");
            // Creation names the type field UserType, while the edit below uses UserTypeId.
            admin.Post("Insentive/CreateInsentive", "AllounceType", allowance, "UserType", "1", "IsActive", "true", "CurrentRate", "5", "Remark", "r", "Days", "30");
            var created = LastInsentive(admin);
            Assert.Equal(allowance, (string)created["AllounceType"]);
            // User type 1 is listed under the FullName Administrator.
            Assert.Equal("Administrator", (string)created["FullName"]);
            admin.Post("Insentive/EditInsentive", "InsentiveId", (string)created["InsentiveId"], "AllounceType", allowance + " edited", "UserTypeId", "1", "IsActive", "true", "CurrentRate", "7.5", "Days", "15");
            var edited = LastInsentive(admin);
            Assert.Equal(allowance + " edited", (string)edited["AllounceType"]);
            // The rate comes back from the list as 7.5.
            Assert.Equal(7.5, (double)edited["CurrentRate"]);
        }

        private static JToken LastInsentive(Site site)
        {
            // The same last-record paging as Site.LastProduct, applied to incentives.
            int count = (int)site.GetJson("Insentive/GetInsentive?jtStartIndex=0&jtPageSize=0")["TotalRecordCount"];
            return site.GetJson("Insentive/GetInsentive?jtStartIndex=" + (count - 1) + "&jtPageSize=1")["Records"].Single();
        }

        [Fact]
        public void APaymentOfTheAllowanceOnAUsersSalesIsListedInTheirHistory()
        {
            var admin = Site.Admin();
            int userType = admin.NewUserType();
            // The new type's only incentive is Commission at a rate of 10.
            admin.Post("Insentive/CreateInsentive", "AllounceType", "Commission", "UserType", userType.ToString(), "IsActive", "true", "CurrentRate", "10", "Remark", "", "Days", "30");
            var product = admin.NewProduct(NewName("Comb"), "2.50");
            var agent = Site.SignIn(admin.Register(userType), "secret", rememberMe: true);
            // The agent sells 4 combs at 2.50, a total of 10, so the expected allowance is 10% of
            // 10 = 1.
            agent.Json("Sales/checkout", "Products", "[{productId: " + product["ProductId"] + ", totalItems: 4}]");
            // The fresh type has exactly one incentive, so exactly one row comes back.
            var allowance = admin.Json("Payment/GetPaymentDetails", "UserId", agent.UserId, "MinDate", Today, "MaxDate", Today)["PaymentInformations"].Single();
            Assert.Equal("Commission", (string)allowance["AllowanceType"]);
            Assert.Equal(1m, (decimal)allowance["Allowance"]);
            // With no sales in range the incentive row still appears, with a zero allowance.
            Assert.Equal(0m, (decimal)admin.Json("Payment/GetPaymentDetails", "UserId", agent.UserId, "MinDate", "2000-01-01", "MaxDate", "2000-01-31")["PaymentInformations"].Single()["Allowance"]);
            // Pay receives everything as a single JSON field, and the allowance row just read is
            // sent back unchanged.
            var payment = new JObject { ["UserId"] = agent.UserId, ["MinDate"] = Today, ["MaxDate"] = Today, ["AllowanceData"] = new JArray(allowance) };
            Assert.True((bool)admin.Json("Payment/Pay", "PaymentData", payment.ToString()));
            string history = admin.Page("Payment/GetPaymentHistory?UserId=" + agent.UserId);
            Assert.Contains("<td>" + Today + "</td>", history);
            // The payment id is taken from the details(n) call that the history page renders.
            string paymentId = Regex.Match(history, @"details\((\d+)\)").Groups[1].Value;
            var detail = admin.Json("Payment/GetPaymentHistoryDetails", "PaymentId", paymentId)["PaymentHistoryDetails"].Single();
            Assert.Equal("Commission", (string)detail["AllowanceType"]);
            // The stored detail keeps the rate of 10 and the allowance of 1 that were paid.
            Assert.Equal(10m, (decimal)detail["Rate"]);
            Assert.Equal(1m, (decimal)detail["Allowance"]);
        }

        [Fact]
        public void AnUnknownAddressShowsTheNotFoundMessage()
        {
            var site = new Site();
            var answer = site.Get("No/Such/Page");
            // An unknown address redirects; because redirects aren't followed automatically, the
            // next request follows the Location by hand.
            Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
            Assert.Contains("Resource, which you are looking for is not found on server.", site.Page(answer.Headers.Location.OriginalString));
            // The 401 error page opens directly.
            Assert.Contains("Sorry you are not authorized", site.Page("Errors/401"));
        }

        [Fact]
        public void EachScreenOpens()
        {
            // An anonymous visitor to a protected screen is redirected.
            Assert.Equal(HttpStatusCode.Redirect, new Site().Get("Sales/Index").StatusCode);
            var admin = Site.Admin();
            // The screens that take a UserId are opened for the admin's own ADMIN id.
            foreach (var screen in new[] { "Home/Index", "Account/Index", "Account/Login", "Account/Register", "Account/ManageUserType", "Products/Index", "Sales/Index", "Sales/MySale",
                "Clients/Index", "Clients/GetClientDetail?UserId=ADMIN", "Insentive/Index", "Payment/Make?UserId=ADMIN", "Payment/GetPaymentHistory?UserId=ADMIN" })
            {
                // Each page must carry the site's title suffix.
                Assert.Contains(" - DalnoTra</title>", admin.Page(screen));
            }
        }
    }
}
