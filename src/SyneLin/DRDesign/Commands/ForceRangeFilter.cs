namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Selects the internal forces of one model id between a start and an end selector.
    /// </summary>
    public class ForceRangeFilter
    {
        private const double Tolerance = 1e-10;

        public int ModelId { get; set; }

        /// <summary>Start of the range; null leaves the start open.</summary>
        public ForceSelector StartSelector { get; set; }

        /// <summary>End of the range; null leaves the end open.</summary>
        public ForceSelector EndSelector { get; set; }

        /// <summary>True when <paramref name="force"/> belongs to <see cref="ModelId"/>.</summary>
        public bool IsModelIdMatch(MemberInternalForce force)
        {
            return force != null && force.ModelId == ModelId;
        }

        /// <summary>True when <paramref name="force"/> is at or past the start position.</summary>
        public bool MatchesStartValue(MemberInternalForce force)
        {
            return force != null && StartSelector != null && force.Position >= StartSelector.Position - Tolerance;
        }

        /// <summary>True when <paramref name="force"/> is at or before the end position.</summary>
        public bool MatchesEndValue(MemberInternalForce force)
        {
            return force != null && EndSelector != null && force.Position <= EndSelector.Position + Tolerance;
        }
    }
}
