/*
 * Mutable holder that carries a single Category value behind the IPDCustomParams interface.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public class PDCustomParams : IPDCustomParams
    {
        public Category Category { get; set; }
    }
}
