namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>
    /// Fills a parametric cross-section with the type and dimensions of a shape.
    /// </summary>
    public static class CrossSectionFactory
    {
        /// <summary>
        /// Rolled circular hollow section of the given radius and wall thickness (m).
        /// </summary>
        public static void FillCssSteelCircularHollow(CrossSectionParameter css, double radius, double thickness)
        {
            css.CrossSectionType = CrossSectionType.RolledCHS;
            css.Parameters.Add(new ParameterDouble { Name = "Radius", Value = radius });
            css.Parameters.Add(new ParameterDouble { Name = "Thickness", Value = thickness });
        }
    }
}
