namespace Zennefen.WS.Rstab9.Model
{
    /// <summary>
    /// The backing fields of the properties declared in the first-commit part of this class.
    /// </summary>
    public partial class member_set_representative
    {
        private int member_set_model_member_concrete_design_seismic_configurationField;

        private bool member_set_model_member_concrete_design_seismic_configurationFieldSpecified;

        private int member_set_model_moisture_class_timber_designField;

        private bool member_set_model_moisture_class_timber_designFieldSpecified;

        private int member_set_model_timber_effective_lengthsField;

        private bool member_set_model_timber_effective_lengthsFieldSpecified;

        private int member_set_model_service_class_timber_designField;

        private bool member_set_model_service_class_timber_designFieldSpecified;

        private int member_set_model_service_conditions_timber_designField;

        private bool member_set_model_service_conditions_timber_designFieldSpecified;

        private int member_set_model_timber_local_cross_section_reductionsField;

        private bool member_set_model_timber_local_cross_section_reductionsFieldSpecified;

        private int member_set_model_member_timber_design_uls_configurationField;

        private bool member_set_model_member_timber_design_uls_configurationFieldSpecified;

        private int member_set_model_member_timber_design_sls_configurationField;

        private bool member_set_model_member_timber_design_sls_configurationFieldSpecified;

        private int member_set_model_member_timber_design_fr_configurationField;

        private bool member_set_model_member_timber_design_fr_configurationFieldSpecified;

        private int member_set_model_member_transverse_stiffenerField;

        private bool member_set_model_member_transverse_stiffenerFieldSpecified;

        private int member_set_model_supportField;

        private bool member_set_model_supportFieldSpecified;

        private int member_set_model_member_openingsField;

        private bool member_set_model_member_openingsFieldSpecified;

        private int member_set_model_stress_analysis_configurationField;

        private bool member_set_model_stress_analysis_configurationFieldSpecified;

        private bool member_set_model_deflection_check_directionFieldSpecified;

        private bool member_set_model_deflection_check_displacement_referenceFieldSpecified;

        private int member_set_model_design_support_on_member_set_startField;

        private bool member_set_model_design_support_on_member_set_startFieldSpecified;

        private int member_set_model_design_support_on_member_set_endField;

        private bool member_set_model_design_support_on_member_set_endFieldSpecified;

        private string member_set_model_commentField;

        private bool member_set_model_is_generatedField;

        private bool member_set_model_is_generatedFieldSpecified;

        private string member_set_model_generating_object_infoField;

        private bool member_set_model_deflection_segments_defined_length_y_axis_enabledField;

        private bool member_set_model_deflection_segments_defined_length_y_axis_enabledFieldSpecified;

        private bool member_set_model_deflection_segments_defined_length_z_axis_enabledField;

        private bool member_set_model_deflection_segments_defined_length_z_axis_enabledFieldSpecified;

        private bool member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledField;

        private bool member_set_model_member_set_rib_generating_longitudinal_reinforcement_items_from_surfaces_enabledFieldSpecified;

        private bool member_model_deflection_segments_defined_length_y_axis_enabledField;

        private bool member_model_deflection_segments_defined_length_y_axis_enabledFieldSpecified;

        private bool member_model_deflection_segments_defined_length_z_axis_enabledField;

        private bool member_model_deflection_segments_defined_length_z_axis_enabledFieldSpecified;

        private string id_for_export_importField;

        private string metadata_for_export_importField;
    }
}
