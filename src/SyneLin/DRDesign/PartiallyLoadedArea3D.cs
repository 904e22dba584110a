namespace SyneLin.DRDesign
{
    /// <summary>
    /// The 3D data of a partially loaded area, kept as an attribute of the item it belongs to:
    /// the loaded width [m] and the area factor K (0 when the areas do not fit).
    /// </summary>
    public class PartiallyLoadedArea3D
    {
        public double Width { get; set; }

        public double K { get; set; }
    }
}
