#pragma warning disable 1591

namespace Zennefen.WS.Rstab9.Model {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum member_eccentricity_horizontal_cross_section_alignment {
        
        /// <remarks/>
        ALIGN_LEFT,
        
        /// <remarks/>
        ALIGN_MIDDLE,
        
        /// <remarks/>
        ALIGN_RIGHT,
    }
}

#pragma warning restore 1591
