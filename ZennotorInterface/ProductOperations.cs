/*
 * Lists products filtered by their flags and saves a product, inserting it when it has no id yet
 * and otherwise updating it.
 */
using System.Collections.Generic;
using ZennotorInterface.Models;

namespace ZennotorInterface
{
    public class ProductOperations
    {
        public List<Products> GetProducts(Database db, bool isActive, bool isDeleted)
        {
            // Both flags must match, so inactive or deleted products need their own call.
            return db.Query<Products>("SELECT * FROM Products WHERE IsActive = @p0 AND IsDeleted = @p1 ORDER BY ProductId", isActive, isDeleted);
        }

        /// <summary>Adds the product when its ProductId is 0, else updates it; gives its id.</summary>
        public int SaveProduct(Database db, Products product)
        {
            if (product.ProductId == 0)
            {
                // The new row's id, narrowed from long to int.
                return (int)db.Execute("INSERT INTO Products (ProductName, ProductDescription, CurrentUnit, IsActive, Remark) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    product.ProductName, product.ProductDescription, product.CurrentUnit, product.IsActive, product.Remark);
            }
            // ProductId is bound last, as @p5; ModifiedDate is stamped by the database.
            db.Execute("UPDATE Products SET ProductName = @p0, ProductDescription = @p1, CurrentUnit = @p2, IsActive = @p3, Remark = @p4, ModifiedDate = NOW() WHERE ProductId = @p5",
                product.ProductName, product.ProductDescription, product.CurrentUnit, product.IsActive, product.Remark, product.ProductId);
            return product.ProductId;
        }
    }
}
