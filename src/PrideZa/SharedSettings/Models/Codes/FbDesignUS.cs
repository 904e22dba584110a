/*
 * Mirrors the EN materials tree with a US prefix on the grades. ConcreteCover keeps the Shared
 * prefix of its declaring base.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Models.Codes
{
    public class USMaterials
    {
        public USOperationDefaults OperationDefaults { get; set; }
    }

    [AddPrefix("US")]
    public class USOperationDefaults : DefaultOperationDefaults
    {
        public string SteelGrade { get; set; }
        public string ConcreteGrade { get; set; }
    }

}
