using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A support of a design model: the base of the point, line and distributed supports.
    /// A direction is restrained when it is among the fixed directions.
    /// </summary>
    public abstract class Support : ModelBase
    {
        public ISet<SupportDirrection> FixedDirections { get; } = new HashSet<SupportDirrection>();

        public string TagName { get; set; }

        public double DRFactor { get; set; }

        /// <summary>Rotation of the support [rad].</summary>
        public double Angle { get; set; }

        /// <summary>The construction stage the support acts from; 0 for all stages.</summary>
        public int PhaseId { get; set; }

        /// <summary>The support sits on the end point of a link (its anchor point).</summary>
        public bool IsOnLinkPoint { get; set; }

        /// <summary>The model item the support is attached to.</summary>
        public ModelBase Member { get; set; }

        /// <summary>The support's start point was computed by a command, not put in by the user.</summary>
        public bool StartPointIsComputed { get; set; }

        /// <summary>The support's end point was computed by a command, not put in by the user.</summary>
        public bool EndPointIsComputed { get; set; }

        public bool IsFixed(SupportDirrection direction)
        {
            return FixedDirections.Contains(direction);
        }

        public bool IsReleased(SupportDirrection direction)
        {
            return !IsFixed(direction);
        }

        /// <summary>The support leaves the direction free.</summary>
        public bool GetSupportFlag(SupportDirrection direction)
        {
            return IsReleased(direction);
        }

        public bool HasDirection(SupportDirrection direction)
        {
            return IsFixed(direction);
        }

        /// <summary>The support restrains no direction.</summary>
        public bool IsFree()
        {
            return FixedDirections.Count == 0;
        }
    }
}
