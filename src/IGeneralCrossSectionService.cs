using AxisVM;

/// <summary>
/// Servicing of general cross sections
/// </summary>
internal interface IGeneralCrossSectionService
{
    SyneLin.OpenModel.CrossSection.CrossSectionParameter GeneralCrossSection(IAxisVMCrossSection avmCss, bool createOnlyShape);
}
