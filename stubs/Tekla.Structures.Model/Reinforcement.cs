// Stands in for the Tekla Structures API's reinforcement: single rebars and rebar groups with their
// grade, size, hooks and bar geometries (host program's API, not rebuilt). The bar geometries are
// what a test gives the bar (the program computes them from the shape).
using System.Collections;
using System.Collections.Generic;

namespace Tekla.Structures.Model
{
    public abstract class Reinforcement : ModelObject
    {
        public ModelObject Father { get; set; }

        public string Name { get; set; } = string.Empty;

        public string Grade { get; set; } = string.Empty;

        public Material Material { get; set; } = new Material();

        public string Size { get; set; } = string.Empty;

        public RebarHookData StartHook { get; set; } = new RebarHookData();

        public RebarHookData EndHook { get; set; } = new RebarHookData();

        /// <summary>The bars' geometries without and with the hooks (a test fills these).</summary>
        public List<RebarGeometry> Geometries { get; } = new List<RebarGeometry>();

        public List<RebarGeometry> GeometriesWithHooks { get; } = new List<RebarGeometry>();

        public ArrayList GetRebarGeometries(bool withHooks) => new ArrayList(withHooks ? GeometriesWithHooks : Geometries);

        public override bool Insert()
        {
            if (!base.Insert())
            {
                return false;
            }

            Father?.Children.Add(this);
            return true;
        }
    }

    /// <summary>A reinforcing bar or group of bars.</summary>
    public abstract class Rebar : Reinforcement
    {
    }

    public class SingleRebar : Rebar
    {
    }

    public class RebarGroup : Rebar
    {
    }

    /// <summary>One bar: its bend points (Shape.Points) and bend radii.</summary>
    public class RebarGeometry
    {
        public PolyLine Shape { get; set; } = new PolyLine();

        public ArrayList BendingRadiuses { get; set; } = new ArrayList();

        public double Diameter { get; set; }
    }

    public class PolyLine
    {
        public ArrayList Points { get; set; } = new ArrayList();
    }

    public class RebarHookData
    {
        public enum RebarHookShapeEnum
        {
            NO_HOOK,
            HOOK_90_DEGREES,
            HOOK_135_DEGREES,
            HOOK_180_DEGREES,
            CUSTOM_HOOK,
        }

        public RebarHookShapeEnum Shape { get; set; }

        public double Angle { get; set; }

        public double Length { get; set; }

        public double Radius { get; set; }
    }
}
