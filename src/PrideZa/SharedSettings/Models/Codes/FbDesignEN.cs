/*
 * Declares an EN materials tree whose OperationDefaults mixes EN-prefixed grade strings with the
 * Shared-prefixed ConcreteCover inherited from DefaultOperationDefaults.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Models.Codes
{
    public class ENMaterials
    {
        public ENOperationDefaults OperationDefaults { get; set; }
    }

    [AddPrefix("EN")]
    public class ENOperationDefaults : DefaultOperationDefaults
    {
        public string SteelGrade { get; set; }
        public string ConcreteGrade { get; set; }
    }
    
    [AddPrefix("Shared")]
    public class DefaultOperationDefaults
    {
        public int ConcreteCover { get; set; }
    }
}
