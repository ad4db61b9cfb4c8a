/*
 * Saves a sale and its lines as one transaction and reads sales back for one user, either as
 * per-sale totals or as the lines of one sale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennotorInterface.Models;

namespace ZennotorInterface
{
    public class SalesOperation
    {
        /// <summary>Saves the sale, dated now, with each line at its product's current unit price; gives the sale's id.</summary>
        public int SaveSalesDetails(Database db, Sales sale)
        {
            // This insert runs first, so its generated id becomes @id for every line insert after
            // it.
            var statements = new List<Tuple<string, object[]>> { Tuple.Create("INSERT INTO Sales (UserId, SalesDate) VALUES (@p0, NOW())", new object[] { sale.UserId }) };
            // Needs SalesProduct to be non-null. The price comes from Products at save time, not
            // from the line's own CurrentUnit or Amount. A line whose ProductId matches no product
            // inserts nothing and raises no error.
            statements.AddRange(sale.SalesProduct.Select(line => Tuple.Create(
                "INSERT INTO SalesProducts (SaleId, ProductId, TotalSaleCount, CurrentUnit) SELECT @id, ProductId, @p1, CurrentUnit FROM Products WHERE ProductId = @p0",
                new object[] { line.ProductId, line.TotalSaleCount })));
            return (int)db.Execute(statements.ToArray());
        }

        /// <summary>The user's sales dated from min to max, each with its item count and amount.</summary>
        public List<Sales> GetMySale(Database db, string userId, DateTime min, DateTime max)
        {
            // The inner join leaves out sales without lines. Both bounds compare whole days and
            // include their end days, so equal min and max give that one day's sales. UserId and
            // SalesProduct are not selected and stay unset.
            return db.Query<Sales>("SELECT s.Id, s.SalesDate, SUM(p.TotalSaleCount) AS TotalItems, SUM(p.TotalSaleCount * p.CurrentUnit) AS Amount "
                + "FROM Sales s JOIN SalesProducts p ON p.SaleId = s.Id WHERE s.UserId = @p0 AND DATE(s.SalesDate) BETWEEN @p1 AND @p2 "
                + "GROUP BY s.Id, s.SalesDate ORDER BY s.Id", userId, min.Date, max.Date);
        }

        public List<SalesProducts> GetSalesDetailById(Database db, string userId, int saleId)
        {
            // Filtering on the user as well means another user's sale id returns an empty list.
            return db.Query<SalesProducts>("SELECT p.ProductId, pr.ProductName, p.TotalSaleCount, p.CurrentUnit, p.TotalSaleCount * p.CurrentUnit AS Amount "
                + "FROM SalesProducts p JOIN Sales s ON s.Id = p.SaleId JOIN Products pr ON pr.ProductId = p.ProductId WHERE s.UserId = @p0 AND s.Id = @p1", userId, saleId);
        }
    }
}
