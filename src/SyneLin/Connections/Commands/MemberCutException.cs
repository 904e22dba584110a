using System;

namespace SyneLin.Connections.Commands
{
    /// <summary>A member could not be cut or opened by a plate; the reason says why.</summary>
    [Serializable]
    public class MemberCutException : Exception
    {
        /// <summary>Why the cut failed.</summary>
        public enum Reason
        {
            TooSmallDistanceBetweenPlateAndBeamForOpeningCreation,
            TooSmallDistanceBetweenPlateAndBeamForCutting,
        }

        public MemberCutException(Reason reason)
            : base(reason.ToString())
        {
        }
    }
}
