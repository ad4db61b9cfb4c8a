/*
 * Shape for one product's id, name and total item count.
 */
using System.Web;

public class productsJson
{
    public int productId { get; set; }
    public string productName { get; set; }
    public int totalItems { get; set; }
}
