using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A prestressing tendon of a design model.
    /// </summary>
    public class Tendon2D : ModelBase
    {
        /// <summary>Stresses checked along the tendon, by position.</summary>
        public IDictionary<double, double> ControlStressPoints { get; } = new Dictionary<double, double>();

        /// <summary>Force by which the prestress was increased.</summary>
        public double IncreasedForce { get; set; }

        /// <summary>The tendon belongs to the initial state; null when not set.</summary>
        public bool? IsInitial { get; set; }
    }
}
