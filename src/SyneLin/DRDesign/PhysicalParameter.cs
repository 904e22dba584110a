namespace SyneLin.DRDesign
{
    /// <summary>
    /// A named physical parameter of a design model (a material diagram, ...).
    /// </summary>
    public abstract class PhysicalParameter
    {
        public string Name { get; set; }

        /// <summary>Kind of the parameter.</summary>
        public PhysicalParameterType Type { get; set; }
    }
}
