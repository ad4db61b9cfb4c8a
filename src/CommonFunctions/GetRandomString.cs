/*
 * Builds a random string of the requested length from uppercase letters and digits, drawing each
 * character from one shared static Random.
 */
using System;
using System.Linq;
using System.Web;

namespace DalnoTra.CommonFunctions
{
    public class GetRandomString
    {
        private static Random random = new Random();

        public static string RandomUserName(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
                .Select(s => s[random.Next(s.Length)]).ToArray());
        }
    }
}
