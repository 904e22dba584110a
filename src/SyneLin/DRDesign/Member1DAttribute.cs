using System.Windows.Media;
using CI.Geometry2D;
using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Attribute of a model group made from a 1D member: the member axis in the model plane, its
    /// placement matrix, its cross-sections and how its ends are trimmed. The callers name the
    /// member axis in several ways; those names read and write the same line.
    /// </summary>
    public class Member1DAttribute
    {
        /// <summary>Member axis in the model plane.</summary>
        public IPolyLine2D Member1D { get; set; }

        public IPolyLine2D Member2D2 { get => Member1D; set => Member1D = value; }

        public IPolyLine2D EdgeInModel { get => Member1D; set => Member1D = value; }

        public IPolyLine2D MemberLine { get => Member1D; set => Member1D = value; }

        public IPolyLine2D ReferenceLine { get => Member1D; set => Member1D = value; }

        public IPolyLine2D CrossSection { get => Member1D; set => Member1D = value; }

        /// <summary>Placement of the member in the model plane.</summary>
        public Matrix Transform { get; set; } = Matrix.Identity;

        /// <summary>Region the member spans (slab part along the member), if any.</summary>
        public IRegion2D SpanLine2D { get; set; }

        public IRegion2D Region { get; set; }

        /// <summary>Cross-section library names at the member's begin and end.</summary>
        public string CrossSectionLib1 { get; set; }

        public string CrossSectionLib2 { get; set; }

        public TrimMemberType TrimMemberType { get; set; }

        public int TypeNo { get; set; }

        /// <summary>Input the member was made from.</summary>
        public IMember1DParam Member1DParam { get; set; }

        public Matrix GetMatrix()
        {
            return Transform;
        }
    }
}
