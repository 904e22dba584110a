using CI.Geometry3D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A reinforcement bar of a 3D design model: its framing line and the types of its two ends.
    /// </summary>
    public interface IBar3D
    {
        IPolyLine3D GetFramingLine();

        LongReinfEndType StartType { get; }

        LongReinfEndType EndType { get; }

        LongReinfEndType StartAnchorageType { get; }

        LongReinfEndType EndAnchorageType { get; }

        void ChangeExtreamStart(LongReinfEndType endType);

        void ChangeExtreamEnd(LongReinfEndType endType);
    }
}
