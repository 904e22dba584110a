namespace SyneLin.DRDesign
{
    /// <summary>
    /// A fixing device (anchor, insert) of a 2D design model, placed at a point of a member.
    /// </summary>
    public class FixingDevicePoint2D : MemberPart2D
    {
        /// <summary>The point the device is placed at.</summary>
        public Point2D Point { get; set; }

        /// <summary>Id of the member the device is placed in.</summary>
        public int BaseMemberID { get; set; }

        /// <summary>Length the device's load is spread over [m].</summary>
        public double LoadLength { get; set; }
    }
}
