namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Selects where on a member the taken internal forces begin or end: its position along the
    /// member [m] and the solver item there. NaN selects no position, so that end is not trimmed.
    /// </summary>
    public class ForceSelector
    {
        public double Position { get; set; } = double.NaN;

        /// <summary>The solver item (point) at <see cref="Position"/>; the loads made there go to it.</summary>
        public SolverData SolverData { get; set; }
    }
}
