namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>Names of the parameters of the parametric beam sections; each name is the key it stands for.</summary>
    public static class ParameterName
    {
        public const string PARAM_BOTTOM_FLANGE_HEIGHT = nameof(PARAM_BOTTOM_FLANGE_HEIGHT);
        public const string PARAM_BOTTOM_FLANGE_LEFT_OFFSET = nameof(PARAM_BOTTOM_FLANGE_LEFT_OFFSET);
        public const string PARAM_BOTTOM_FLANGE_RIGHT_OFFSET = nameof(PARAM_BOTTOM_FLANGE_RIGHT_OFFSET);
        public const string PARAM_BOTTOM_FLANGE_THICKNESS = nameof(PARAM_BOTTOM_FLANGE_THICKNESS);
        public const string PARAM_BOTTOM_FLANGE_WIDTH = nameof(PARAM_BOTTOM_FLANGE_WIDTH);
        public const string PARAM_DEGENE_HEIGHT = nameof(PARAM_DEGENE_HEIGHT);
        public const string PARAM_DEGENE_WIDTH = nameof(PARAM_DEGENE_WIDTH);
        public const string PARAM_HEIGHT = nameof(PARAM_HEIGHT);
        public const string PARAM_LEFT_FLANGE_THICKNESS = nameof(PARAM_LEFT_FLANGE_THICKNESS);
        public const string PARAM_TOPFLANGE_MATERIAL_REF = nameof(PARAM_TOPFLANGE_MATERIAL_REF);
        public const string PARAM_TOP_FLANGE_ANGLE = nameof(PARAM_TOP_FLANGE_ANGLE);
        public const string PARAM_TOP_FLANGE_HAUNCHED_HEIGHT = nameof(PARAM_TOP_FLANGE_HAUNCHED_HEIGHT);
        public const string PARAM_TOP_FLANGE_HEIGHT = nameof(PARAM_TOP_FLANGE_HEIGHT);
        public const string PARAM_TOP_FLANGE_HEIGHT_HAUNCH = nameof(PARAM_TOP_FLANGE_HEIGHT_HAUNCH);
        public const string PARAM_TOP_FLANGE_RIGHT_OFFSET = nameof(PARAM_TOP_FLANGE_RIGHT_OFFSET);
        public const string PARAM_TOP_FLANGE_WIDTH = nameof(PARAM_TOP_FLANGE_WIDTH);
        public const string PARAM_WEB_HEIGHT_LEFT = nameof(PARAM_WEB_HEIGHT_LEFT);
        public const string PARAM_WEB_HEIGHT_RIGHT = nameof(PARAM_WEB_HEIGHT_RIGHT);
        public const string PARAM_WEB_THICKNESS = nameof(PARAM_WEB_THICKNESS);
        public const string PARAM_WEB_THICKNESS_BOTTOM = nameof(PARAM_WEB_THICKNESS_BOTTOM);
        public const string PARAM_WEB_THICKNESS_LEFT = nameof(PARAM_WEB_THICKNESS_LEFT);
        public const string PARAM_WEB_THICKNESS_RIGHT = nameof(PARAM_WEB_THICKNESS_RIGHT);
        public const string PARAM_WIDTH = nameof(PARAM_WIDTH);
    }
}
