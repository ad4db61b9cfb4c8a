/*
 * Computes, records and lists incentive payments for one user through a Database helper that binds
 * its extra arguments in order as @p0, @p1, @p2. GetPaymentInformations works out each allowance
 * inside one SQL query. Pay writes a Payments header row and then one PaymentDetails row per
 * allowance, all in a single Execute call. The two history methods read those rows back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZennotorInterface.Models;

namespace ZennotorInterface
{
    public class PaymentOperations
    {
        /// <summary>One allowance per active incentive of the user's type: CurrentRate percent of the user's sales dated from minDate to maxDate.</summary>
        public List<PaymentInformation> GetPaymentInformations(Database db, string userId, DateTime maxDate, DateTime minDate)
        {
            // The allowance is CurrentRate percent of the sum of TotalSaleCount times CurrentUnit
            // over the user's sales whose date part falls in the inclusive range, rounded to two
            // places; IFNULL turns "no sales" into 0. For example, a rate of 10 with 4 items at
            // 2.50 gives ROUND(10 * 10 / 100, 2) = 1.00.
            return db.Query<PaymentInformation>("SELECT i.AllounceType AS AllowanceType, i.CurrentRate, ROUND(i.CurrentRate * IFNULL((SELECT SUM(p.TotalSaleCount * p.CurrentUnit) "
                + "FROM Sales s JOIN SalesProducts p ON p.SaleId = s.Id WHERE s.UserId = u.UserId AND DATE(s.SalesDate) BETWEEN @p1 AND @p2), 0) / 100, 2) AS Allowance "
                + "FROM Users u JOIN Insentives i ON i.UserTypeId = u.UserTypeId AND i.IsActive WHERE u.UserId = @p0", userId, minDate.Date, maxDate.Date);
        }

        public bool Pay(Database db, DateTime minDate, DateTime maxDate, List<PaymentInformation> allowances, string userId)
        {
            // The header's PaymentDate comes from the database's NOW(), and IsPaymentDone is
            // always written as TRUE.
            var statements = new List<Tuple<string, object[]>> { Tuple.Create("INSERT INTO Payments (UserId, MinDate, MaxDate, PaymentDate, IsPaymentDone) VALUES (@p0, @p1, @p2, NOW(), TRUE)",
                new object[] { userId, minDate, maxDate }) };
            // Detail statements name their payment only as @id, which none of their own arguments
            // supply, and they follow the header insert in the same batch.
            statements.AddRange(allowances.Select(allowance => Tuple.Create("INSERT INTO PaymentDetails (PaymentId, AllowanceType, Rate, Allowance) VALUES (@id, @p0, @p1, @p2)",
                new object[] { allowance.AllowanceType, allowance.CurrentRate, allowance.Allowance })));
            db.Execute(statements.ToArray());
            // Returns true unconditionally once Execute has returned.
            return true;
        }

        public DataTable GetPaymentHistory(Database db, string userId)
        {
            // Rows come back in ascending id order.
            return db.Query("SELECT id, IsPaymentDone, MinDate, MaxDate, PaymentDate FROM Payments WHERE UserId = @p0 ORDER BY id", userId);
        }

        public DataTable GetPaymentHistoryDetails(Database db, string paymentId)
        {
            return db.Query("SELECT Allowance, AllowanceType, Rate FROM PaymentDetails WHERE PaymentId = @p0", paymentId);
        }
    }
}
