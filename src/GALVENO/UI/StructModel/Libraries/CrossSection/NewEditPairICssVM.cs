/*
 * Derives from NewEditPairCssVM and changes only the library filter, to cross-sections of type
 * CssType.ICss. Both constructors pass straight to the base, and Unity uses the one marked
 * InjectionConstructor.
 */
using SyneLin.MPRL;
using SyneLin.MprlModel;
using Prism.Commands;
using Unity;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  using DataModel = CI.DataModel;
  public class NewEditPairICssVM : NewEditPairCssVM
  {
    public NewEditPairICssVM(IMprlManager mprl, DataModel.IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary) : base(mprl, contStorage, css, projLibrary)
    {
    }
    [InjectionConstructor]
    public NewEditPairICssVM(IMprlManager mprl) : base(mprl)
    {
    }

    protected override IMprlFilter Filter => new MprlFilter { ContainerType = TableContainerType.CrossSection, CrossSectionTypeFilter = CssType.ICss};
  }
}
