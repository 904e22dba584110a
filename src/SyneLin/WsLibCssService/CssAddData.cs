using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    public partial class CssAddData
    {
        /// <summary>True when geometry of zero size is kept in the section.</summary>
        [DataMember]
        public bool KeepZeroGeometry { get; set; }

        /// <summary>True when the section keeps the library's default orientation.</summary>
        [DataMember]
        public bool defaultOrientation { get; set; }
    }
}
