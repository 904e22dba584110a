/*
 * Custom pre-design parameters, holding a settable connection Category.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public interface IPDCustomParams
    {
        Category Category { get; set; }
    }
}
