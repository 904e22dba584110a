#pragma warning disable 1591

namespace Zennefen.WS.Rstab9.Model {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum member_cross_section_distribution_type {
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_CURVED,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_FISH_BEAM_LINEAR,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_FISH_BEAM_PARABOLIC,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_LINEAR,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_NONE,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_OFFSET_AT_BOTH_SIDES,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_OFFSET_AT_END_OF_MEMBER,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_OFFSET_AT_START_OF_MEMBER,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_PITCHED_CAMBERED_BEAM_WITH_CONSTANT_HEIGHT,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_PITCHED_CAMBERED_BEAM_WITH_VARIABLE_HEIGHT,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_SADDLE,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_TAPERED_AND_OFFSET_AT_BOTH_SIDES,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_TAPERED_AND_OFFSET_AT_END_OF_MEMBER,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_TAPERED_AND_OFFSET_AT_START_OF_MEMBER,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_TAPERED_AT_BOTH_SIDES,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_TAPERED_AT_END_OF_MEMBER,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_TAPERED_AT_START_OF_MEMBER,
        
        /// <remarks/>
        SECTION_DISTRIBUTION_TYPE_UNIFORM,
    }
}

#pragma warning restore 1591
