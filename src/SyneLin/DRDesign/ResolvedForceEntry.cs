using System.Collections.Generic;
using System.Windows;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where an internal force is applied: the member group and position it is taken at, the
    /// member group and position of the connected (impulse) member, and the orientation. The
    /// callers name each value in more than one way; those names read and write the same value.
    /// </summary>
    public class ResolvedForceEntry
    {
        /// <summary>The groups of the member the entry belongs to.</summary>
        public List<Model2DGroup> Groups { get; set; }

        public void SetBlock(List<Model2DGroup> groups)
        {
            Groups = groups;
        }

        public OrientationType OrientationType { get; set; }

        public OrientationType Orientation { get => OrientationType; set => OrientationType = value; }

        public Model2DGroup NewGroup { get; set; }

        public Model2DGroup Group { get => NewGroup; set => NewGroup = value; }

        /// <summary>Position along the member of NewGroup.</summary>
        public double Height { get; set; }

        public double X { get => Height; set => Height = value; }

        /// <summary>The point in the model plane.</summary>
        public Point Position { get; set; }

        public Point Point { get => Position; set => Position = value; }

        public SolverData SolverData { get; set; }

        public Model2DGroup ImpulseGroup { get; set; }

        public Model2DGroup ConnectedGroup { get => ImpulseGroup; set => ImpulseGroup = value; }

        /// <summary>Position along the member of ImpulseGroup.</summary>
        public double ImpulseDistance { get; set; }

        public double ConnectedX { get => ImpulseDistance; set => ImpulseDistance = value; }
    }
}
