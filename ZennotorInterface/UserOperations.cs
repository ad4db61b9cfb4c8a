/*
 * Looks up users, checks logins, registers users and lists clients. The client lookups share one
 * query that adds each user's type names and how many users are registered under them.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZennotorInterface.Models;

namespace ZennotorInterface
{
    public class UserOperations
    {
        /// <summary>
        /// Counts users per UserUnder and left-joins that count, so a user with no clients gets
        /// TotalClients 0 and HasClients 0. Ends with a space so a WHERE clause can be appended.
        /// </summary>
        private const string ClientQuery = "SELECT u.*, t.UserType, t.ShortName, t.FullName, t.Description, "
            + "IFNULL(c.TotalClients, 0) AS TotalClients, c.TotalClients IS NOT NULL AS HasClients FROM Users u "
            + "JOIN UserTypes t ON t.Id = u.UserTypeId "
            + "LEFT JOIN (SELECT UserUnder, COUNT(*) AS TotalClients FROM Users GROUP BY UserUnder) c ON c.UserUnder = u.UserId ";

        /// <summary>The UserId of the user whose email or user id this is, else "".</summary>
        public string GetUserId(Database db, string userIdOrEmail)
        {
            // One parameter serves both comparisons, so the value may be a user id or an email.
            DataTable users = db.Query("SELECT UserId FROM Users WHERE UserId = @p0 OR Email = @p0", userIdOrEmail);
            // Takes the first matching row, or "" when nothing matches.
            return users.Rows.Count == 0 ? "" : users.Rows[0]["UserId"].ToString();
        }

        public DataTable UserLogin(Database db, string userId, string password, out bool isValid)
        {
            DataTable users = db.Query("SELECT u.UserId, t.UserType FROM Users u JOIN UserTypes t ON t.Id = u.UserTypeId "
                + "WHERE u.UserId = @p0 AND u.Password = @p1", userId, password);
            // The table holds the matched UserId and its UserType for the caller.
            isValid = users.Rows.Count > 0;
            return users;
        }

        public bool UserRegistration(Database db, UserDetails user)
        {
            db.Execute("INSERT INTO Users (UserId, FirstName, LastName, Email, Password, PhoneNumber, Mobile, UserTypeId, Country, Zip, State, City, UserUnder) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
                user.UserId, user.FirstName, user.LastName, user.Email, user.Password, user.PhoneNumber, user.Mobile,
                user.UserTypeId, user.Country, user.Zip, user.State, user.City, user.UserUnder);
            // Any failure surfaces as an exception from Execute, so a returned value is always
            // true.
            return true;
        }

        /// <summary>The users registered under this user.</summary>
        public List<ClientDetails> GetClients(Database db, string userId)
        {
            return db.Query<ClientDetails>(ClientQuery + "WHERE u.UserUnder = @p0", userId);
        }

        public ClientDetails GetClientDetailByUserId(Database db, string userId)
        {
            // Null when no user has this id.
            return db.Query<ClientDetails>(ClientQuery + "WHERE u.UserId = @p0", userId).FirstOrDefault();
        }
    }
}
