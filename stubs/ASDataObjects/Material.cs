// Stands in for Advance Steel's ASDataObjects assembly: rows of its material table (host program's API,
// not rebuilt). A row holds the values a test puts in it; unset values stay null.
namespace ASDataObjects.AstorBase
{
    public class Material
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public double? ElasticModulus { get; set; }
        public double? UnitWeight { get; set; }
        public double? YieldStress { get; set; }
        public double? UltimateStress { get; set; }
        public string getID() => Id;
    }
}
