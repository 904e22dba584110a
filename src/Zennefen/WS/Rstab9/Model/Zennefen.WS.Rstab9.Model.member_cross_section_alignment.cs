#pragma warning disable 1591

namespace Zennefen.WS.Rstab9.Model {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum member_cross_section_alignment {
        
        /// <remarks/>
        SECTION_ALIGNMENT_BOTTOM,
        
        /// <remarks/>
        SECTION_ALIGNMENT_CENTRIC,
        
        /// <remarks/>
        SECTION_ALIGNMENT_TOP,
    }
}

#pragma warning restore 1591
