namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point support of a 3D design model, on a member part.
    /// </summary>
    public class PointSupport3D : Support
    {
        /// <summary>The member part the support is on.</summary>
        public MemberPart MemberPart { get; set; }

        /// <summary>The support carries shear by friction only.</summary>
        public bool IsFrictionSupport { get; set; }

        /// <summary>The support was made by a command, not put in by the user.</summary>
        public bool IsComputed { get; set; }

        public string SupportMarkAssignment { get; set; }

        /// <summary>Bar diameter of the dowel pattern [m].</summary>
        public double DiameterPattern { get; set; }
    }
}
