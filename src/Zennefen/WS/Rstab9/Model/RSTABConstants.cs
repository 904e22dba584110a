namespace Zennefen.WS.Rstab9.Model {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Type of case object load type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum case_object_load_type {
        
        /// <summary>
        /// Permanent
        /// </summary>
        LOAD_TYPE_PERMANENT,
        
        /// <summary>
        /// Transient
        /// </summary>
        LOAD_TYPE_TRANSIENT,
    }
    
    /// <summary>
    /// Type of combination
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_combination_type {
        
        /// <summary>
        /// 2CHS (Rectangular hollow sections with gaps)
        /// </summary>
        BUILT_UP_NG_2CHS,
        
        /// <summary>
        /// 2CHS (Rectangular hollow sections with gaps)
        /// </summary>
        BUILT_UP_NG_2CHS_A,
        
        /// <summary>
        /// 2HB (Two HB-sections with gaps)
        /// </summary>
        BUILT_UP_NG_2HB,
        
        /// <summary>
        /// 2HF (Built-up HF sections with gaps)
        /// </summary>
        BUILT_UP_NG_2HF,
        
        /// <summary>
        /// 2I (Two I-sections with gaps)
        /// </summary>
        BUILT_UP_NG_2I,
        
        /// <summary>
        /// 2I (Two I-sections (axis A) with gaps)
        /// </summary>
        BUILT_UP_NG_2I_A,
        
        /// <summary>
        /// 2LCLI (Two channels reversed back-to-back with gaps)
        /// </summary>
        BUILT_UP_NG_2LCLI,
        
        /// <summary>
        /// 2LCLIR (Two channels back-to-back with gaps)
        /// </summary>
        BUILT_UP_NG_2LCLIR,
        
        /// <summary>
        /// 2LCLIR (Two channels back-to-back with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LCLIR_A,
        
        /// <summary>
        /// 2LCLI (Two channels reversed back-to-back with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LCLI_A,
        
        /// <summary>
        /// 2LCLO (Two channels face-to-face with gaps)
        /// </summary>
        BUILT_UP_NG_2LCLO,
        
        /// <summary>
        /// 2LCLOC (Two channels face-to-face with gap)
        /// </summary>
        BUILT_UP_NG_2LCLOC,
        
        /// <summary>
        /// 2LCLOC (Two channels face-to-face with gap (axis A))
        /// </summary>
        BUILT_UP_NG_2LCLOC_A,
        
        /// <summary>
        /// 2LCLOR (Two channels revers with gaps)
        /// </summary>
        BUILT_UP_NG_2LCLOR,
        
        /// <summary>
        /// 2LCLOR (Two channels revers with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LCLOR_A,
        
        /// <summary>
        /// 2LCLO (Two channels face-to-face with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LCLO_A,
        
        /// <summary>
        /// 2LHLI (Two angles in mirrored with gaps)
        /// </summary>
        BUILT_UP_NG_2LHLI,
        
        /// <summary>
        /// 2LHLI (Two angles in mirrored with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LHLI_A,
        
        /// <summary>
        /// 2LHLO (Two angles back-to-back with gaps)
        /// </summary>
        BUILT_UP_NG_2LHLO,
        
        /// <summary>
        /// 2LHLO (Two angles back-to-back with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LHLO_A,
        
        /// <summary>
        /// 2LLHLI (Two unequal angles in mirrored with gaps)
        /// </summary>
        BUILT_UP_NG_2LLHLI,
        
        /// <summary>
        /// 2LLHLI (Two unequal angles in mirrored with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LLHLI_A,
        
        /// <summary>
        /// 2LLHLO (Two unequal angles back-to-back with gaps)
        /// </summary>
        BUILT_UP_NG_2LLHLO,
        
        /// <summary>
        /// 2LLHLO (Two unequal angles back-to-back with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2LLHLO_A,
        
        /// <summary>
        /// 2LSHLI (Two unequal angles back-to-back in mirrored with gaps/2L(S))
        /// </summary>
        BUILT_UP_NG_2LSHLI,
        
        /// <summary>
        /// 2LSHLI (Two unequal angles back-to-back in mirrored with gaps/2L(S) (axis A))
        /// </summary>
        BUILT_UP_NG_2LSHLI_A,
        
        /// <summary>
        /// 2LSHLO (Two unequal angles back-to-back with gaps/2L(S) (axis B))
        /// </summary>
        BUILT_UP_NG_2LSHLO,
        
        /// <summary>
        /// 2LSHLO (Two unequal angles back-to-back with gaps/2L(S) (axis A))
        /// </summary>
        BUILT_UP_NG_2LSHLO_A,
        
        /// <summary>
        /// 2RB (HB-sections welded together)
        /// </summary>
        BUILT_UP_NG_2RB,
        
        /// <summary>
        /// 2RHSH (Rectangular hollow sections adjacent horizontal with gaps)
        /// </summary>
        BUILT_UP_NG_2RHSH,
        
        /// <summary>
        /// 2RHSH (Rectangular hollow sections adjacent horizontal with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2RHSH_A,
        
        /// <summary>
        /// 2RHSV (Rectangular hollow sections adjacent vertical with gaps)
        /// </summary>
        BUILT_UP_NG_2RHSV,
        
        /// <summary>
        /// 2RHSV (Rectangular hollow sections adjacent vertical with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2RHSV_A,
        
        /// <summary>
        /// 2SB (HB-sections with gaps)
        /// </summary>
        BUILT_UP_NG_2SB,
        
        /// <summary>
        /// 2SHS (Two square hollow sections with gaps)
        /// </summary>
        BUILT_UP_NG_2SHS,
        
        /// <summary>
        /// 2SHS (Two square hollow sections with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2SHS_A,
        
        /// <summary>
        /// 2UCCC (U-sections vertical with gaps)
        /// </summary>
        BUILT_UP_NG_2UCCC,
        
        /// <summary>
        /// 2UF (U-sections horizontal with gaps)
        /// </summary>
        BUILT_UP_NG_2UF,
        
        /// <summary>
        /// 2UI (Two U-sections vertical with gaps)
        /// </summary>
        BUILT_UP_NG_2UI,
        
        /// <summary>
        /// 2UI (Two U-sections vertical with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2UI_A,
        
        /// <summary>
        /// 2UO (Two U-sections adjacent horizontal with gaps)
        /// </summary>
        BUILT_UP_NG_2UO,
        
        /// <summary>
        /// 2UO (Two U-sections adjacent horizontal with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_2UO_A,
        
        /// <summary>
        /// 2UU (Two U-sections adjacent vertical with gaps)
        /// </summary>
        BUILT_UP_NG_2UU,
        
        /// <summary>
        /// 2VF (Built-up VF cross-section with gaps)
        /// </summary>
        BUILT_UP_NG_2VF,
        
        /// <summary>
        /// 3I (Three I-sections with gaps)
        /// </summary>
        BUILT_UP_NG_3I,
        
        /// <summary>
        /// 4LHLO (4L(S) = squares of two mirrored angles welded beside each other with gaps)
        /// </summary>
        BUILT_UP_NG_4LHLO,
        
        /// <summary>
        /// 4LHLO (4L(S) = squares of two mirrored angles welded beside each other with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_4LHLO_A,
        
        /// <summary>
        /// 4LLI (4L = two angles in mirrored with gaps)
        /// </summary>
        BUILT_UP_NG_4LLI,
        
        /// <summary>
        /// 4LLI (4L = two angles in mirrored with gaps  (axis A))
        /// </summary>
        BUILT_UP_NG_4LLI_A,
        
        /// <summary>
        /// 4LLO (4L = two angles back-to-back with gaps)
        /// </summary>
        BUILT_UP_NG_4LLO,
        
        /// <summary>
        /// 4LLO (4L = two angles back-to-back with gaps (axis A))
        /// </summary>
        BUILT_UP_NG_4LLO_A,
        
        /// <summary>
        /// CIHF (Input of built-up HF cross-section)
        /// </summary>
        BUILT_UP_NG_CIHF,
        
        /// <summary>
        /// CIMD (Input of axis)
        /// </summary>
        BUILT_UP_NG_CIMD,
        
        /// <summary>
        /// HNBH
        /// </summary>
        BUILT_UP_NG_HNBH,
        
        /// <summary>
        /// I1F (I-section with flanges)
        /// </summary>
        BUILT_UP_NG_I1F,
        
        /// <summary>
        /// I1HIC (I-section with horizontal stiffeners)
        /// </summary>
        BUILT_UP_NG_I1HIC,
        
        /// <summary>
        /// I1IC (I-section with I-sections in between)
        /// </summary>
        BUILT_UP_NG_I1IC,
        
        /// <summary>
        /// I2F (I-section with flanges)
        /// </summary>
        BUILT_UP_NG_I2F,
        
        /// <summary>
        /// I2HF (I-section with horizontal rectangular sections)
        /// </summary>
        BUILT_UP_NG_I2HF,
        
        /// <summary>
        /// I2HIC (I-section with horizontal stiffeners)
        /// </summary>
        BUILT_UP_NG_I2HIC,
        
        /// <summary>
        /// I2I (I-section with I-sections)
        /// </summary>
        BUILT_UP_NG_I2I,
        
        BUILT_UP_NG_I2L,
        
        BUILT_UP_NG_I2LLL,
        
        BUILT_UP_NG_I2LSL,
        
        BUILT_UP_NG_ICI_MAX,
        
        BUILT_UP_NG_ICI_MIN,
        
        BUILT_UP_NG_IHF,
        
        BUILT_UP_NG_IL,
        
        BUILT_UP_NG_ILLL,
        
        BUILT_UP_NG_ILSL,
        
        BUILT_UP_NG_IUD,
        
        BUILT_UP_NG_IUU,
        
        BUILT_UP_NG_IVF,
        
        BUILT_UP_NG_IWT,
        
        BUILT_UP_NG_P2BF,
        
        BUILT_UP_NG_P2L,
        
        BUILT_UP_NG_P2LLL,
        
        BUILT_UP_NG_P2LSL,
        
        BUILT_UP_NG_P2T,
        
        BUILT_UP_NG_P2U,
        
        BUILT_UP_NG_PBF,
        
        BUILT_UP_NG_PL,
        
        BUILT_UP_NG_PLLL,
        
        BUILT_UP_NG_PLSL,
        
        BUILT_UP_NG_PT,
        
        BUILT_UP_NG_PU,
        
        BUILT_UP_NG_TENDON_C,
        
        BUILT_UP_NG_TENDON_S,
        
        BUILT_UP_NG_UF,
    }
    
    /// <summary>
    /// Cross-section emissions estimation units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_emissions_members_length_unit {
        
        /// <summary>
        /// Centimeters
        /// </summary>
        EMISSIONS_ESTIMATION_CM,
        
        /// <summary>
        /// Feet
        /// </summary>
        EMISSIONS_ESTIMATION_FT,
        
        /// <summary>
        /// Inches
        /// </summary>
        EMISSIONS_ESTIMATION_IN,
        
        /// <summary>
        /// Kilometers
        /// </summary>
        EMISSIONS_ESTIMATION_KM,
        
        /// <summary>
        /// Metres
        /// </summary>
        EMISSIONS_ESTIMATION_M,
        
        /// <summary>
        /// Millimeters
        /// </summary>
        EMISSIONS_ESTIMATION_MM,
        
        /// <summary>
        /// Yards
        /// </summary>
        EMISSIONS_ESTIMATION_YD,
    }
    
    /// <summary>
    /// Cross-section emissions estimation units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_emissions_members_surface_unit {
        
        /// <summary>
        /// Square Centimeters
        /// </summary>
        EMISSIONS_ESTIMATION_CM2,
        
        /// <summary>
        /// Square Feet
        /// </summary>
        EMISSIONS_ESTIMATION_FT2,
        
        /// <summary>
        /// Square Inches
        /// </summary>
        EMISSIONS_ESTIMATION_IN2,
        
        /// <summary>
        /// Square Metres
        /// </summary>
        EMISSIONS_ESTIMATION_M2,
        
        /// <summary>
        /// Square Millimeters
        /// </summary>
        EMISSIONS_ESTIMATION_MM2,
        
        /// <summary>
        /// Square Yards
        /// </summary>
        EMISSIONS_ESTIMATION_YD2,
    }
    
    /// <summary>
    /// Cross-section emissions estimation units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_emissions_members_volume_unit {
        
        /// <summary>
        /// Cubic Centimeters
        /// </summary>
        EMISSIONS_ESTIMATION_CM3,
        
        /// <summary>
        /// Fluid ounces
        /// </summary>
        EMISSIONS_ESTIMATION_FLOZ,
        
        /// <summary>
        /// Cubic Feet
        /// </summary>
        EMISSIONS_ESTIMATION_FT3,
        
        /// <summary>
        /// Imperial gallons
        /// </summary>
        EMISSIONS_ESTIMATION_IMPGAL,
        
        /// <summary>
        /// Cubic Inches
        /// </summary>
        EMISSIONS_ESTIMATION_IN3,
        
        /// <summary>
        /// Litres
        /// </summary>
        EMISSIONS_ESTIMATION_L,
        
        /// <summary>
        /// Cubic Metres
        /// </summary>
        EMISSIONS_ESTIMATION_M3,
        
        /// <summary>
        /// Cubic Millimeters
        /// </summary>
        EMISSIONS_ESTIMATION_MM3,
        
        /// <summary>
        /// Pints
        /// </summary>
        EMISSIONS_ESTIMATION_PT,
        
        /// <summary>
        /// Quarts
        /// </summary>
        EMISSIONS_ESTIMATION_QT,
        
        /// <summary>
        /// US gallons
        /// </summary>
        EMISSIONS_ESTIMATION_USGAL,
        
        /// <summary>
        /// Cubic Yards
        /// </summary>
        EMISSIONS_ESTIMATION_YD3,
    }
    
    /// <summary>
    /// Cross-section emissions estimation units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_emissions_members_weight_unit {
        
        /// <summary>
        /// Hundredweight
        /// </summary>
        EMISSIONS_ESTIMATION_CWT,
        
        /// <summary>
        /// Grams
        /// </summary>
        EMISSIONS_ESTIMATION_G,
        
        /// <summary>
        /// Kilograms
        /// </summary>
        EMISSIONS_ESTIMATION_KG,
        
        EMISSIONS_ESTIMATION_LB,
        
        EMISSIONS_ESTIMATION_OZ,
        
        EMISSIONS_ESTIMATION_SLUG,
        
        EMISSIONS_ESTIMATION_T,
        
        EMISSIONS_ESTIMATION_TON,
    }
    /// <summary>
    /// Cross-section function data function type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_function_data_function_type {
        
        /// <summary>
        /// Creep coefficient
        /// </summary>
        FUNCTION_TYPE_CREEP_COEFFICIENT,
        
        /// <summary>
        /// Shrinkage strain ca
        /// </summary>
        FUNCTION_TYPE_SHRINKAGE_STRAIN_CA,
        
        /// <summary>
        /// Shrinkage strain cd
        /// </summary>
        FUNCTION_TYPE_SHRINKAGE_STRAIN_CD,
        
        /// <summary>
        /// Shrinkage strain cs
        /// </summary>
        FUNCTION_TYPE_SHRINKAGE_STRAIN_CS,
    }
    
    /// <summary>
    /// Cross-section manufacturing_type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_manufacturing_type {
        
        /// <summary>
        /// Cold-formed
        /// </summary>
        MANUFACTURING_TYPE_COLD_FORMED,
        
        /// <summary>
        /// Glulam
        /// </summary>
        MANUFACTURING_TYPE_GLULAM,
        
        /// <summary>
        /// Hot-rolled
        /// </summary>
        MANUFACTURING_TYPE_HOT_ROLLED,
        
        /// <summary>
        /// No processing
        /// </summary>
        MANUFACTURING_TYPE_NONE,
        
        /// <summary>
        /// Sawn
        /// </summary>
        MANUFACTURING_TYPE_SAWN,
        
        /// <summary>
        /// Welded
        /// </summary>
        MANUFACTURING_TYPE_WELDED,
    }
    
    /// <summary>
    /// Cross-section member units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_members_length_unit {
        
        /// <summary>
        /// Centimeters
        /// </summary>
        COST_ESTIMATION_CM,
        
        /// <summary>
        /// Feet
        /// </summary>
        COST_ESTIMATION_FT,
        
        /// <summary>
        /// Inches
        /// </summary>
        COST_ESTIMATION_IN,
        
        /// <summary>
        /// Kilometers
        /// </summary>
        COST_ESTIMATION_KM,
        
        /// <summary>
        /// Metres
        /// </summary>
        COST_ESTIMATION_M,
        
        /// <summary>
        /// Millimeters
        /// </summary>
        COST_ESTIMATION_MM,
        
        /// <summary>
        /// Yards
        /// </summary>
        COST_ESTIMATION_YD,
    }
    
    /// <summary>
    /// Cross-section member units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_members_surface_unit {
        
        /// <summary>
        /// Square Centimeters
        /// </summary>
        COST_ESTIMATION_CM2,
        
        /// <summary>
        /// Square Feet
        /// </summary>
        COST_ESTIMATION_FT2,
        
        /// <summary>
        /// Square Inches
        /// </summary>
        COST_ESTIMATION_IN2,
        
        /// <summary>
        /// Square Metres
        /// </summary>
        COST_ESTIMATION_M2,
        
        /// <summary>
        /// Square Millimeters
        /// </summary>
        COST_ESTIMATION_MM2,
        
        /// <summary>
        /// Square Yards
        /// </summary>
        COST_ESTIMATION_YD2,
    }
    
    /// <summary>
    /// Cross-section member units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_members_volume_unit {
        
        /// <summary>
        /// Cubic Centimeters
        /// </summary>
        COST_ESTIMATION_CM3,
        
        /// <summary>
        /// Fluid ounces
        /// </summary>
        COST_ESTIMATION_FLOZ,
        
        /// <summary>
        /// Cubic Feet
        /// </summary>
        COST_ESTIMATION_FT3,
        
        /// <summary>
        /// Imperial gallons
        /// </summary>
        COST_ESTIMATION_IMPGAL,
        
        /// <summary>
        /// Cubic Inches
        /// </summary>
        COST_ESTIMATION_IN3,
        
        /// <summary>
        /// Litres
        /// </summary>
        COST_ESTIMATION_L,
        
        /// <summary>
        /// Cubic Metres
        /// </summary>
        COST_ESTIMATION_M3,
        
        /// <summary>
        /// Cubic Millimeters
        /// </summary>
        COST_ESTIMATION_MM3,
        
        /// <summary>
        /// Pints
        /// </summary>
        COST_ESTIMATION_PT,
        
        /// <summary>
        /// Quarts
        /// </summary>
        COST_ESTIMATION_QT,
        
        /// <summary>
        /// US gallons
        /// </summary>
        COST_ESTIMATION_USGAL,
        
        /// <summary>
        /// Cubic Yards
        /// </summary>
        COST_ESTIMATION_YD3,
    }
    
    /// <summary>
    /// Cross-section member units
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.zennefen.com/rstab.xsd")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public enum cross_section_members_weight_unit {
        
        /// <summary>
        /// Hundredweight
        /// </summary>
        COST_ESTIMATION_CWT,
        
        /// <summary>
        /// Grams
        /// </summary>
        COST_ESTIMATION_G,
        
        /// <summary>
        /// Kilograms
        /// </summary>
        COST_ESTIMATION_KG,
        
        /// <summary>
        /// Pounds
        /// </summary>
        COST_ESTIMATION_LB,
        
        /// <summary>
        /// Ounces
        /// </summary>
        COST_ESTIMATION_OZ,
        
        /// <summary>
        /// Slugs
        /// </summary>
        COST_ESTIMATION_SLUG,
        
        /// <summary>
        /// Tonnes
        /// </summary>
        COST_ESTIMATION_T,
        
        /// <summary>
        /// Tons
        /// </summary>
        COST_ESTIMATION_TON,
    }
}
