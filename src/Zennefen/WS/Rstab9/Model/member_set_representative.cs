/*
 * Carries member set representative settings as properties that XmlSerializer maps to unqualified
 * child elements, in the order set by the Order values 209 through 242. Each assignment is
 * reported through INotifyPropertyChanged. Most value properties pair with an XmlIgnore'd flag
 * ending in Specified: XmlSerializer writes the element only while that flag is true and sets the
 * flag when it reads the element, but assigning a value never touches the flag. Arrays serialize
 * as a wrapper element with one named item element per entry, and null arrays or strings are left
 * out. Every setter stores the value first, then calls RaisePropertyChanged with its property's
 * name.
 */
namespace Zennefen.WS.Rstab9.Model
{
    public partial class member_set_representative : object, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// No ElementName is given, so the XML element is named exactly after the property, and
        /// renaming the property changes the wire format. Order=209 fixes this element's position
        /// in the sequence. Once any serialized member of a type carries an Order, XmlSerializer
        /// requires every such member to carry one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=209)]
        public int member_set_model_member_concrete_design_seismic_configuration {
            get {
                // Returns whatever the backing field holds, even when the Specified flag is false.
                // A 0 here cannot by itself tell an element that was absent from one that held 0;
                // the flag below is what separates the two cases.
                return this.member_set_model_member_concrete_design_seismic_configurationField;
            }
            set {
                // The field is assigned before the event fires, so handlers that read the property
                // back see the new value. The old value is never compared, so assigning the same
                // number again still raises PropertyChanged.
                this.member_set_model_member_concrete_design_seismic_configurationField = value;
                // The string must match the property name exactly, because listeners such as data
                // bindings match on it. It is a literal, so renaming the property needs a matching
                // edit here.
                this.RaisePropertyChanged("member_set_model_member_concrete_design_seismic_configuration");
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML itself. XmlSerializer recognizes the pattern of
        /// property name plus Specified. When writing, it emits the element above only if this is
        /// true. When reading, it sets this to true if the element is present and leaves it false
        /// if the element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_concrete_design_seismic_configurationSpecified {
            get {
                return this.member_set_model_member_concrete_design_seismic_configurationFieldSpecified;
            }
            set {
                // Setting false suppresses the element on the next serialization but leaves the
                // stored int untouched, so the in-memory value and the written XML can differ.
                this.member_set_model_member_concrete_design_seismic_configurationFieldSpecified = value;
                // The flag raises its own notification under its own name, so listeners see flag
                // changes separately from changes to the value.
                this.RaisePropertyChanged("member_set_model_member_concrete_design_seismic_configurationSpecified");
            }
        }
        
        /// <summary>
        /// For example, if this is set to 3 but its Specified flag is left false, no element is
        /// written. An object deserialized from that output keeps whatever its fresh backing field
        /// holds and a false flag, so the 3 is lost in the round trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=210)]
        public int member_set_model_moisture_class_timber_design {
            get {
                return this.member_set_model_moisture_class_timber_designField;
            }
            set {
                // On reading, XmlSerializer parses the element text as an xs:int. Text that is not
                // a whole number within int range makes the Deserialize call throw
                // InvalidOperationException.
                this.member_set_model_moisture_class_timber_designField = value;
                this.RaisePropertyChanged("member_set_model_moisture_class_timber_design");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_moisture_class_timber_designSpecified {
            get {
                return this.member_set_model_moisture_class_timber_designFieldSpecified;
            }
            set {
                this.member_set_model_moisture_class_timber_designFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_moisture_class_timber_designSpecified");
            }
        }
        
        /// <summary>
        /// This is the same value-and-flag pair as above, at Order 211. The two halves are
        /// independent, so code that copies settings between objects must copy both members, or the
        /// target will not serialize the value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=211)]
        public int member_set_model_timber_effective_lengths {
            get {
                return this.member_set_model_timber_effective_lengthsField;
            }
            set {
                this.member_set_model_timber_effective_lengthsField = value;
                this.RaisePropertyChanged("member_set_model_timber_effective_lengths");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_timber_effective_lengthsSpecified {
            get {
                return this.member_set_model_timber_effective_lengthsFieldSpecified;
            }
            set {
                this.member_set_model_timber_effective_lengthsFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_timber_effective_lengthsSpecified");
            }
        }
        
        /// <summary>
        /// Order 212 places this right after the Order 211 element in the output. The Order numbers
        /// alone decide the sequence, not where the property sits in the source. A new element
        /// placed between two others therefore needs an Order value that falls between theirs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=212)]
        public int member_set_model_service_class_timber_design {
            get {
                return this.member_set_model_service_class_timber_designField;
            }
            set {
                this.member_set_model_service_class_timber_designField = value;
                this.RaisePropertyChanged("member_set_model_service_class_timber_design");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_service_class_timber_designSpecified {
            get {
                return this.member_set_model_service_class_timber_designFieldSpecified;
            }
            set {
                this.member_set_model_service_class_timber_designFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_service_class_timber_designSpecified");
            }
        }
        
        /// <summary>
        /// Like its neighbours, this int has no range check: any int, including a negative one, is
        /// stored and notified exactly as given.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=213)]
        public int member_set_model_service_conditions_timber_design {
            get {
                return this.member_set_model_service_conditions_timber_designField;
            }
            set {
                this.member_set_model_service_conditions_timber_designField = value;
                this.RaisePropertyChanged("member_set_model_service_conditions_timber_design");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_service_conditions_timber_designSpecified {
            get {
                return this.member_set_model_service_conditions_timber_designFieldSpecified;
            }
            set {
                this.member_set_model_service_conditions_timber_designFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_service_conditions_timber_designSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=214)]
        public int member_set_model_timber_local_cross_section_reductions {
            get {
                return this.member_set_model_timber_local_cross_section_reductionsField;
            }
            set {
                this.member_set_model_timber_local_cross_section_reductionsField = value;
                this.RaisePropertyChanged("member_set_model_timber_local_cross_section_reductions");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_timber_local_cross_section_reductionsSpecified {
            get {
                return this.member_set_model_timber_local_cross_section_reductionsFieldSpecified;
            }
            set {
                this.member_set_model_timber_local_cross_section_reductionsFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_timber_local_cross_section_reductionsSpecified");
            }
        }
        
        /// <summary>
        /// The three configuration ints at Orders 215, 216 and 217 are separate elements with
        /// separate flags; setting one flag does not mark the others as present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=215)]
        public int member_set_model_member_timber_design_uls_configuration {
            get {
                return this.member_set_model_member_timber_design_uls_configurationField;
            }
            set {
                this.member_set_model_member_timber_design_uls_configurationField = value;
                this.RaisePropertyChanged("member_set_model_member_timber_design_uls_configuration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_timber_design_uls_configurationSpecified {
            get {
                return this.member_set_model_member_timber_design_uls_configurationFieldSpecified;
            }
            set {
                this.member_set_model_member_timber_design_uls_configurationFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_member_timber_design_uls_configurationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=216)]
        public int member_set_model_member_timber_design_sls_configuration {
            get {
                return this.member_set_model_member_timber_design_sls_configurationField;
            }
            set {
                this.member_set_model_member_timber_design_sls_configurationField = value;
                this.RaisePropertyChanged("member_set_model_member_timber_design_sls_configuration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_timber_design_sls_configurationSpecified {
            get {
                return this.member_set_model_member_timber_design_sls_configurationFieldSpecified;
            }
            set {
                this.member_set_model_member_timber_design_sls_configurationFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_member_timber_design_sls_configurationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=217)]
        public int member_set_model_member_timber_design_fr_configuration {
            get {
                return this.member_set_model_member_timber_design_fr_configurationField;
            }
            set {
                this.member_set_model_member_timber_design_fr_configurationField = value;
                this.RaisePropertyChanged("member_set_model_member_timber_design_fr_configuration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_timber_design_fr_configurationSpecified {
            get {
                return this.member_set_model_member_timber_design_fr_configurationFieldSpecified;
            }
            set {
                this.member_set_model_member_timber_design_fr_configurationFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_member_timber_design_fr_configurationSpecified");
            }
        }
        
        /// <summary>
        /// From Order 209 to 221, every int property has the same shape. A new int setting added to
        /// this run should bring both the value property and its Specified partner, each raising
        /// under its own name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=218)]
        public int member_set_model_member_transverse_stiffener {
            get {
                return this.member_set_model_member_transverse_stiffenerField;
            }
            set {
                this.member_set_model_member_transverse_stiffenerField = value;
                this.RaisePropertyChanged("member_set_model_member_transverse_stiffener");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_transverse_stiffenerSpecified {
            get {
                return this.member_set_model_member_transverse_stiffenerFieldSpecified;
            }
            set {
                this.member_set_model_member_transverse_stiffenerFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_member_transverse_stiffenerSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=219)]
        public int member_set_model_support {
            get {
                return this.member_set_model_supportField;
            }
            set {
                this.member_set_model_supportField = value;
                this.RaisePropertyChanged("member_set_model_support");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_supportSpecified {
            get {
                return this.member_set_model_supportFieldSpecified;
            }
            set {
                this.member_set_model_supportFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_supportSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=220)]
        public int member_set_model_member_openings {
            get {
                return this.member_set_model_member_openingsField;
            }
            set {
                this.member_set_model_member_openingsField = value;
                this.RaisePropertyChanged("member_set_model_member_openings");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_openingsSpecified {
            get {
                return this.member_set_model_member_openingsFieldSpecified;
            }
            set {
                this.member_set_model_member_openingsFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_member_openingsSpecified");
            }
        }
        
        /// <summary>
        /// Holds a single int. The getter does no lookup, so the value is only what a caller or
        /// XmlSerializer last stored.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=221)]
        public int member_set_model_stress_analysis_configuration {
            get {
                return this.member_set_model_stress_analysis_configurationField;
            }
            set {
                this.member_set_model_stress_analysis_configurationField = value;
                this.RaisePropertyChanged("member_set_model_stress_analysis_configuration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_stress_analysis_configurationSpecified {
            get {
                return this.member_set_model_stress_analysis_configurationFieldSpecified;
            }
            set {
                this.member_set_model_stress_analysis_configurationFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_stress_analysis_configurationSpecified");
            }
        }
        
        /// <summary>
        /// This property is typed as
        /// member_set_representative_member_set_model_deflection_check_direction rather than int.
        /// Its XML text is whatever XmlSerializer's mapping of that type produces and accepts. It
        /// still follows the value-plus-Specified pattern, at Order 222.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=222)]
        public member_set_representative_member_set_model_deflection_check_direction member_set_model_deflection_check_direction {
            get {
                return this.member_set_model_deflection_check_directionField;
            }
            set {
                this.member_set_model_deflection_check_directionField = value;
                this.RaisePropertyChanged("member_set_model_deflection_check_direction");
            }
        }
        
        /// <summary>
        /// When this is false, the typed value above is not written, even if it was assigned.
        /// Reading that XML back leaves the property as the fresh object holds it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_deflection_check_directionSpecified {
            get {
                return this.member_set_model_deflection_check_directionFieldSpecified;
            }
            set {
                this.member_set_model_deflection_check_directionFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_deflection_check_directionSpecified");
            }
        }
        
        /// <summary>
        /// Order 223. This has its own Specified flag, independent of the direction property's
        /// flag, so either element can be written without the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=223)]
        public member_set_representative_member_set_model_deflection_check_displacement_reference member_set_model_deflection_check_displacement_reference {
            get {
                return this.member_set_model_deflection_check_displacement_referenceField;
            }
            set {
                this.member_set_model_deflection_check_displacement_referenceField = value;
                this.RaisePropertyChanged("member_set_model_deflection_check_displacement_reference");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_deflection_check_displacement_referenceSpecified {
            get {
                return this.member_set_model_deflection_check_displacement_referenceFieldSpecified;
            }
            set {
                this.member_set_model_deflection_check_displacement_referenceFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_deflection_check_displacement_referenceSpecified");
            }
        }
        
        /// <summary>
        /// To the serializer, the start and end values at Orders 224 and 225 are two unrelated int
        /// fields. Nothing here keeps them consistent with each other or with the internal-node
        /// rows at Order 226.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=224)]
        public int member_set_model_design_support_on_member_set_start {
            get {
                return this.member_set_model_design_support_on_member_set_startField;
            }
            set {
                this.member_set_model_design_support_on_member_set_startField = value;
                this.RaisePropertyChanged("member_set_model_design_support_on_member_set_start");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_design_support_on_member_set_startSpecified {
            get {
                return this.member_set_model_design_support_on_member_set_startFieldSpecified;
            }
            set {
                this.member_set_model_design_support_on_member_set_startFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_design_support_on_member_set_startSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=225)]
        public int member_set_model_design_support_on_member_set_end {
            get {
                return this.member_set_model_design_support_on_member_set_endField;
            }
            set {
                this.member_set_model_design_support_on_member_set_endField = value;
                this.RaisePropertyChanged("member_set_model_design_support_on_member_set_end");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_design_support_on_member_set_endSpecified {
            get {
                return this.member_set_model_design_support_on_member_set_endFieldSpecified;
            }
            set {
                this.member_set_model_design_support_on_member_set_endFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_design_support_on_member_set_endSpecified");
            }
        }
        
        /// <summary>
        /// XmlArray writes a wrapper element named after this property, holding one element per
        /// array entry under the item name below. Arrays have no Specified flag: a null array omits
        /// the wrapper entirely, while an empty array writes an empty wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=226)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_member_set_model_design_supports_on_inte" +
            "rnal_nodes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_member_set_model_design_supports_on_internal_nodes_row[] member_set_model_design_supports_on_internal_nodes {
            get {
                // Returns the array reference itself. A caller that edits entries in place changes
                // this object without raising PropertyChanged; only assigning a new array notifies
                // listeners.
                return this.member_set_model_design_supports_on_internal_nodesField;
            }
            set {
                this.member_set_model_design_supports_on_internal_nodesField = value;
                this.RaisePropertyChanged("member_set_model_design_supports_on_internal_nodes");
            }
        }
        
        /// <summary>
        /// Strings have no Specified flag. A null value omits the element, while an empty string
        /// writes an empty element, so null and empty come back from a round trip as different
        /// values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=227)]
        public string member_set_model_comment {
            get {
                return this.member_set_model_commentField;
            }
            set {
                this.member_set_model_commentField = value;
                this.RaisePropertyChanged("member_set_model_comment");
            }
        }
        
        /// <summary>
        /// Written as xs:boolean text, true or false; when reading, XmlSerializer also accepts 1
        /// and 0. As with the ints, a stored false cannot be told apart from an absent element
        /// unless the Specified flag is checked.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=228)]
        public bool member_set_model_is_generated {
            get {
                return this.member_set_model_is_generatedField;
            }
            set {
                this.member_set_model_is_generatedField = value;
                this.RaisePropertyChanged("member_set_model_is_generated");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_is_generatedSpecified {
            get {
                return this.member_set_model_is_generatedFieldSpecified;
            }
            set {
                this.member_set_model_is_generatedFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_is_generatedSpecified");
            }
        }
        
        /// <summary>
        /// Unlike the bool just above, this string has no Specified flag. Whether it appears in the
        /// XML depends only on null versus non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=229)]
        public string member_set_model_generating_object_info {
            get {
                return this.member_set_model_generating_object_infoField;
            }
            set {
                this.member_set_model_generating_object_infoField = value;
                this.RaisePropertyChanged("member_set_model_generating_object_info");
            }
        }
        
        /// <summary>
        /// The y-axis and z-axis enabled bools at Orders 230 and 231 are independent, each with its
        /// own flag. Neither setter touches the segment arrays at Orders 232 and 233.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=230)]
        public bool member_set_model_deflection_segments_defined_length_y_axis_enabled {
            get {
                return this.member_set_model_deflection_segments_defined_length_y_axis_enabledField;
            }
            set {
                this.member_set_model_deflection_segments_defined_length_y_axis_enabledField = value;
                this.RaisePropertyChanged("member_set_model_deflection_segments_defined_length_y_axis_enabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_deflection_segments_defined_length_y_axis_enabledSpecified {
            get {
                return this.member_set_model_deflection_segments_defined_length_y_axis_enabledFieldSpecified;
            }
            set {
                this.member_set_model_deflection_segments_defined_length_y_axis_enabledFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_deflection_segments_defined_length_y_axis_enabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=231)]
        public bool member_set_model_deflection_segments_defined_length_z_axis_enabled {
            get {
                return this.member_set_model_deflection_segments_defined_length_z_axis_enabledField;
            }
            set {
                this.member_set_model_deflection_segments_defined_length_z_axis_enabledField = value;
                this.RaisePropertyChanged("member_set_model_deflection_segments_defined_length_z_axis_enabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_deflection_segments_defined_length_z_axis_enabledSpecified {
            get {
                return this.member_set_model_deflection_segments_defined_length_z_axis_enabledFieldSpecified;
            }
            set {
                this.member_set_model_deflection_segments_defined_length_z_axis_enabledFieldSpecified = value;
                this.RaisePropertyChanged("member_set_model_deflection_segments_defined_length_z_axis_enabledSpecified");
            }
        }
        
        /// <summary>
        /// As with the internal-node array, the item element name is joined from two literals at
        /// compile time. Each row is serialized through the mapping of its own row type.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=232)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_member_set_model_deflection_segments_y_a" +
            "xis", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_member_set_model_deflection_segments_y_axis_row[] member_set_model_deflection_segments_y_axis {
            get {
                return this.member_set_model_deflection_segments_y_axisField;
            }
            set {
                this.member_set_model_deflection_segments_y_axisField = value;
                this.RaisePropertyChanged("member_set_model_deflection_segments_y_axis");
            }
        }
        
        /// <summary>
        /// This is the z-axis counterpart, at Order 233. A null here omits only this wrapper, so
        /// y-axis rows can be written without any z-axis element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=233)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_member_set_model_deflection_segments_z_a" +
            "xis", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_member_set_model_deflection_segments_z_axis_row[] member_set_model_deflection_segments_z_axis {
            get {
                return this.member_set_model_deflection_segments_z_axisField;
            }
            set {
                this.member_set_model_deflection_segments_z_axisField = value;
                this.RaisePropertyChanged("member_set_model_deflection_segments_z_axis");
            }
        }
        
        /// <summary>
        /// Order 234. The spaces around the equals signs in this attribute change nothing; the
        /// element name is still the full property name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 234)]
        public bool member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabled {
            get {
                return this.member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledField;
            }
            set {
                this.member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledField = value;
                // The two literals join to exactly this property's name. A typo in either half
                // would notify listeners about a name that no property has, and bindings to this
                // property would stop updating with no error.
                this.RaisePropertyChanged("member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_s" +
                        "urfaces_enabled");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledSpecified {
            get {
                return this.member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledFieldSpecified;
            }
            set {
                this.member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledFieldSpecified = value;
                // This name is also split in two. The joined text ends in Specified, so it matches
                // the flag property's name.
                this.RaisePropertyChanged("member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_s" +
                        "urfaces_enabledSpecified");
            }
        }

        /// <summary>
        /// This starts with member_model_ rather than member_set_model_, so it is a separate
        /// element and field from the y-axis flag at Order 230. Setting one leaves the other
        /// unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=235)]
        public bool member_model_deflection_segments_defined_length_y_axis_enabled {
            get {
                return this.member_model_deflection_segments_defined_length_y_axis_enabledField;
            }
            set {
                this.member_model_deflection_segments_defined_length_y_axis_enabledField = value;
                this.RaisePropertyChanged("member_model_deflection_segments_defined_length_y_axis_enabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_model_deflection_segments_defined_length_y_axis_enabledSpecified {
            get {
                return this.member_model_deflection_segments_defined_length_y_axis_enabledFieldSpecified;
            }
            set {
                this.member_model_deflection_segments_defined_length_y_axis_enabledFieldSpecified = value;
                this.RaisePropertyChanged("member_model_deflection_segments_defined_length_y_axis_enabledSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=236)]
        public bool member_model_deflection_segments_defined_length_z_axis_enabled {
            get {
                return this.member_model_deflection_segments_defined_length_z_axis_enabledField;
            }
            set {
                this.member_model_deflection_segments_defined_length_z_axis_enabledField = value;
                this.RaisePropertyChanged("member_model_deflection_segments_defined_length_z_axis_enabled");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool member_model_deflection_segments_defined_length_z_axis_enabledSpecified {
            get {
                return this.member_model_deflection_segments_defined_length_z_axis_enabledFieldSpecified;
            }
            set {
                this.member_model_deflection_segments_defined_length_z_axis_enabledFieldSpecified = value;
                this.RaisePropertyChanged("member_model_deflection_segments_defined_length_z_axis_enabledSpecified");
            }
        }
        
        /// <summary>
        /// The item element name here is a single literal. It is the XML name of each entry,
        /// separate from the property name used for the wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=237)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_member_model_deflection_segments_y_axis", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_member_model_deflection_segments_y_axis_row[] member_model_deflection_segments_y_axis {
            get {
                return this.member_model_deflection_segments_y_axisField;
            }
            set {
                this.member_model_deflection_segments_y_axisField = value;
                this.RaisePropertyChanged("member_model_deflection_segments_y_axis");
            }
        }
        
        /// <summary>
        /// Order 238. In storage, this array and the y-axis array at Order 237 are unrelated to the
        /// segment arrays at Orders 232 and 233.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=238)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_member_model_deflection_segments_z_axis", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_member_model_deflection_segments_z_axis_row[] member_model_deflection_segments_z_axis {
            get {
                return this.member_model_deflection_segments_z_axisField;
            }
            set {
                this.member_model_deflection_segments_z_axisField = value;
                this.RaisePropertyChanged("member_model_deflection_segments_z_axis");
            }
        }
        
        /// <summary>
        /// Order 239. Each entry becomes one item element named
        /// member_set_representative_concrete_longitudinal_reinforcement_span, inside a wrapper
        /// named concrete_longitudinal_reinforcement_span.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=239)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_concrete_longitudinal_reinforcement_span", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_concrete_longitudinal_reinforcement_span_row[] concrete_longitudinal_reinforcement_span {
            get {
                return this.concrete_longitudinal_reinforcement_spanField;
            }
            set {
                this.concrete_longitudinal_reinforcement_spanField = value;
                this.RaisePropertyChanged("concrete_longitudinal_reinforcement_span");
            }
        }
        
        /// <summary>
        /// Order 240, the shear counterpart. The two span arrays are stored and serialized
        /// independently, and nothing here requires their lengths to match.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=240)]
        [System.Xml.Serialization.XmlArrayItemAttribute("member_set_representative_concrete_shear_reinforcement_span", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public member_set_representative_concrete_shear_reinforcement_span_row[] concrete_shear_reinforcement_span {
            get {
                return this.concrete_shear_reinforcement_spanField;
            }
            set {
                this.concrete_shear_reinforcement_spanField = value;
                this.RaisePropertyChanged("concrete_shear_reinforcement_span");
            }
        }
        
        /// <summary>
        /// Orders 241 and 242 make this string and the next one the last elements written here.
        /// Both are plain strings with no flag and are omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 241)]
        public string id_for_export_import {
            get {
                return this.id_for_export_importField;
            }
            set {
                this.id_for_export_importField = value;
                this.RaisePropertyChanged("id_for_export_import");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 242)]
        public string metadata_for_export_import {
            get {
                return this.metadata_for_export_importField;
            }
            set {
                this.metadata_for_export_importField = value;
                this.RaisePropertyChanged("metadata_for_export_import");
            }
        }

        /// <summary>
        /// This is a field-like event. Subscribers attached here are called synchronously by
        /// RaisePropertyChanged, on the thread that ran the setter.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Every setter goes through this method. Handlers run inside the setter after the field is
        /// stored, so an exception thrown by a handler escapes the setter with the new value
        /// already in place. The method is protected, so derived types can raise notifications for
        /// their own property names.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local before the null check means that a handler removed
            // on another thread between the check and the call cannot cause a null dereference.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // When nothing is subscribed, the event is null and the call is skipped, so a setter
            // then costs only the assignment.
            if ((propertyChanged != null)) {
                // A new PropertyChangedEventArgs is created for each call, with this object as the
                // sender and the given name passed through unchanged.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
