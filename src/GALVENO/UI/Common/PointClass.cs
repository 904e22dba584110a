namespace GALVENO.UI.Common
{
    /// <summary>
    /// Point of the plane stored as a library parameter value; its coordinates are read, compared
    /// and written back by the parameter editors.
    /// </summary>
    public class PointClass
    {
        public PointClass()
        {
        }

        public PointClass(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
