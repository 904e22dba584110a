namespace SyneLin.DRDesign.Nonconformity
{
    /// <summary>
    /// One nonconformity found in a design model: the model item it is found at, and whether it
    /// keeps the model from being calculated.
    /// </summary>
    public class DRModelNonConformity
    {
        public ModelBase Item { get; set; }

        public bool IsCritical { get; set; }
    }
}
