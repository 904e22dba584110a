using AxisVM;
using System.Runtime.InteropServices;

/// <summary>
/// A class for general cross sections servicing
/// </summary>
internal class GeneralCrossSectionService : IGeneralCrossSectionService
{
    /// <summary>
    /// create a new, empty OM crossSectionParameter for an AxisVM cross-section
    /// </summary>
    /// <param name="avmCss">AxisVM cross-section</param>
    /// <param name="createOnlyShape">whether only the shape is wanted</param>
    /// <returns>OM cross-section parameter</returns>
    public virtual SyneLin.OpenModel.CrossSection.CrossSectionParameter GeneralCrossSection(IAxisVMCrossSection avmCss, [MarshalAs(UnmanagedType.U1)] bool createOnlyShape)
    {

        // Neither argument is read here, so every call returns a fresh, default-initialized
        // parameter record; a derived class overriding this virtual method may use them instead.
        return new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
    }
}
