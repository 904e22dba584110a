namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>One member of a classified connection typology.</summary>
    public class ConnectedMemberData
    {
        public ConnectedMemberData()
        {
            Orientation = new MemberOrientation();
        }

        /// <summary>Part id: 0 for the bearing member, 1-based in position order for the others.</summary>
        public int PartId { get; set; }

        public int Position { get; set; }

        /// <summary>Angle of the member to the global Z axis (bearing member).</summary>
        public double Rotation { get; set; }

        public int TypProfile { get; set; }

        public string Profile { get; set; }

        public string Material { get; set; }

        public ContinuityType ContinuityType { get; set; }

        public MemberOrientation Orientation { get; set; }

        public ConnectionDirection ConnectionDirection { get; set; }
    }
}
