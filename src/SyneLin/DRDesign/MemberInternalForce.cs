using CI.Common;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// An internal force of a member at a position along it. The callers name the position, its
    /// kind and the force in more than one way; those names read and write the same values.
    /// </summary>
    public class MemberInternalForce
    {
        public MemberInternalForce()
        {
        }

        public MemberInternalForce(int id, int memberId, double x, InternalForcesPosType posType, InternalForce internalForce)
        {
            Id = id;
            ModelId = memberId;
            X = x;
            PosType = posType;
            InternalForce = internalForce;
        }

        public int Id { get; set; }

        public int ID { get => Id; set => Id = value; }

        /// <summary>Id of the member model the force belongs to; null when not given.</summary>
        public int? ModelId { get; set; }

        public int MemberId { get => ModelId ?? -1; set => ModelId = value; }

        /// <summary>The group (block) of the design model the force acts on.</summary>
        public Model2DGroup Block { get; set; }

        /// <summary>Position along the member.</summary>
        public double X { get; set; }

        public double Position { get => X; set => X = value; }

        public double MmaxI { get => X; set => X = value; }

        public double MemberLength { get => X; set => X = value; }

        public InternalForcesPosType PosType { get; set; }

        public InternalForcesPosType PositionType { get => PosType; set => PosType = value; }

        public InternalForcesPosType MemberInternalForcesPos { get => PosType; set => PosType = value; }

        public InternalForce InternalForce { get; set; }

        public InternalForce Force { get => InternalForce; set => InternalForce = value; }

        /// <summary>Message about the force (e.g. why the stored values were replaced) shown with it.</summary>
        public string Message { get; private set; }

        public void SetMessage(string message)
        {
            Message = message;
        }
    }
}
