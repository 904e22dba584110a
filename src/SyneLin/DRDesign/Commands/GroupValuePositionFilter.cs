using System;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Finds the internal force of a member group at a given position and of a given kind of
    /// position.
    /// </summary>
    public class GroupValuePositionFilter
    {
        private const double Tolerance = 1e-10;

        public InternalForcesPosType PositionType { get; set; }

        /// <summary>The model group of the member the force belongs to.</summary>
        public Model2DGroup Group { get; set; }

        /// <summary>Position of the force along the member [m].</summary>
        public double ExpectedValue { get; set; }

        /// <summary>
        /// True when <paramref name="force"/> belongs to the member of <see cref="Group"/>, is of
        /// <see cref="PositionType"/> and lies at <see cref="ExpectedValue"/>.
        /// </summary>
        public bool MatchesGroupValuePosition(MemberInternalForce force)
        {
            return force != null && Group != null
                && Group.BeamModelId.HasValue && force.ModelId.HasValue
                && Group.BeamModelId.Value == force.ModelId.Value
                && force.PosType == PositionType
                && Math.Abs(force.Position - ExpectedValue) <= Tolerance;
        }
    }
}
