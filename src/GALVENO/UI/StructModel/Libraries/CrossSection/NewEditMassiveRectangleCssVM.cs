/*
 * Edits a solid rectangular cross-section. When a cross-section is assigned, the width and height
 * are read from the Rectangle2D geometry of its first component, together with that component's
 * material. The user then edits them through bindable properties. AplyChanges writes the values
 * back to OriginalCss, held by the base class, and settles the name.
 */
using SyneLin.MPRL;
using SyneLin.MprlModel;
using Prism.Commands;
using Unity;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  using CI.Geometry2D;
  using DataModel = CI.DataModel;
  using MaterialType = SyneLin.WsLibCssService.MaterialType;
  using LibGUI = Libraries.Properties.Resources;
  public class NewEditMassiveRectangleCssVM : NewEditCssVMBase
  {
    private double width;
    private double height;

    public NewEditMassiveRectangleCssVM(IMprlManager mprl, DataModel.IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary) : base(mprl, contStorage, css, projLibrary)
    {
    }
    [InjectionConstructor]
    public NewEditMassiveRectangleCssVM(IMprlManager mprl) : base(mprl)
    {
    }

    public double Width
    {
      get => width; set
      {
        width = value;
        RaisePropertyChanged();
      }
    }

    public double Height
    {
      get => height; set
      {
        height = value; RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Limits material selection to steel entries of the material library.
    /// </summary>
    public override IMprlFilter MaterialTypeFilter => new MprlFilter { ContainerType = TableContainerType.Material, MaterialFilter = MaterialType.Steel};
    /// <summary>
    /// Each dimension is scaled by 1000 and truncated. The added 0.1 stops a product like 249.9999
    /// from truncating to 249, so a width of 0.25 and a height of 0.4 give Rect(250,400).
    /// </summary>
    private string GeneratedName => $"Rect({(int)(width * 1000.0 + 0.1)},{(int)(height * 1000 + 0.1)})";

    protected override void OriginalCssChanged(ICrossSection css)
    {
      base.OriginalCssChanged(css);

      if (css == null)
        return;

      // Only the first component is read. For any other geometry type, the fields keep their
      // previous values and no name is generated.
      if (!(css.Components.Items[0].Geometry is Rectangle2D))
        return;
      var geom = css.Components.Items[0].Geometry as Rectangle2D;
      Width = geom.Width;
      Height = geom.Height;
      Material = css.Components.Items[0].Material;
      if (CrossSectionName == "")
        CrossSectionName = GeneratedName;
    }

    public override bool AplyChanges()
    {
      // A missing material, or the material named ###FictiveMaterial###, returns false before
      // anything in OriginalCss is changed.
      if (Material == null || Material.Name == "###FictiveMaterial###")
      {
        System.Windows.MessageBox.Show("Material is not set!");
        return false;
      }

      var geom = OriginalCss.Components.Items[0].Geometry as Rectangle2D;
      if (geom != null)
      {
        geom.Width = Width;
        geom.Height = Height;
      }
      OriginalCss.Components.Items[0].Material = Material;

      string csGeneratedName = GeneratedName;

      // An empty name takes the generated one. A custom name that differs is kept unless the user
      // answers Yes to replacing it with the generated name.
      if (CrossSectionName == "")
        OriginalCss.Name = csGeneratedName;
      else
      {
        if (csGeneratedName != CrossSectionName)
        {
          if (System.Windows.MessageBox.Show(string.Format(Libraries.Properties.Resources.CssNameMsg, CrossSectionName, csGeneratedName), Libraries.Properties.Resources.Crosssection, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
          {
            CrossSectionName = csGeneratedName;
          }
        }
        OriginalCss.Name = CrossSectionName;
      }

      // Every component is marked modified before the cross-section raises its change
      // notification.
      foreach (var cp in OriginalCss.Components.Items)
      {
        var mod = (DataModel.ElementBase)(object)cp;
        if (mod != null)
          mod.Modify();
      }
      (OriginalCss as DataModel.ElementBase).NotifyAllChanges();
      return true;
    }
  }
}
