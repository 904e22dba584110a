// Stands in for the Tekla Structures API's cuts and fittings of a part (host program's API, not rebuilt).
// Inserting one records it as a child of the part it cuts.
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Boolean : ModelObject
    {
        public ModelObject Father { get; set; }

        public override bool Insert()
        {
            if (!base.Insert())
            {
                return false;
            }

            Father?.Children.Add(this);
            return true;
        }

        public override bool Delete()
        {
            Father?.Children.Remove(this);
            return base.Delete();
        }
    }

    public class BooleanPart : Boolean
    {
        public enum BooleanTypeEnum
        {
            BOOLEAN_ADD,
            BOOLEAN_CUT,
            BOOLEAN_WELDPREP,
        }

        public Part OperativePart { get; set; }

        public BooleanTypeEnum Type { get; set; }

        public void SetOperativePart(Part part) => OperativePart = part;
    }

    public class Fitting : Boolean
    {
        public Plane Plane { get; set; } = new Plane();
    }

    public class CutPlane : Boolean
    {
        public Plane Plane { get; set; } = new Plane();
    }

    /// <summary>A plane by its origin and two axes.</summary>
    public class Plane
    {
        public Point Origin { get; set; } = new Point();

        public Vector AxisX { get; set; } = new Vector(1, 0, 0);

        public Vector AxisY { get; set; } = new Vector(0, 1, 0);
    }
}
