/*
 * Edits a solid T cross-section. When a cross-section is assigned, the ShapeT geometry of its
 * first component fills the width, height, flange thickness, web thickness and material.
 * AplyChanges checks the material and writes the four dimensions back to OriginalCss, held by the
 * base class. It then settles the name and marks the components modified. Only the first component
 * is read or written for geometry and material.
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
  using LibGUI = Libraries.Properties.Resources;
  public class NewEditMassiveTCssVM : NewEditCssVMBase
  {
    private double flangeThickness;
    private double webThickness;
    private double width;
    private double height;

    public NewEditMassiveTCssVM(IMprlManager mprl, DataModel.IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary) : base(mprl, contStorage, css, projLibrary)
    {
    }
    [InjectionConstructor]
    public NewEditMassiveTCssVM(IMprlManager mprl) : base(mprl)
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

    public double FlangeThickness
    {
      get => flangeThickness; set
      {
        flangeThickness = value;
        RaisePropertyChanged();
      }
    }

    public double WebThickness
    {
      get => webThickness; set
      {
        webThickness = value;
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
    /// The order is width, height, flange, web, each scaled by 1000 with 0.1 added before
    /// truncation. For example, 0.2, 0.3, 0.02 and 0.015 give T(200,300,20,15).
    /// </summary>
    private string GeneratedName => $"T({(int)(Width * 1000.0 + 0.1)},{(int)(Height * 1000 + 0.1)},{(int)(FlangeThickness * 1000.0 + 0.1)},{(int)(WebThickness * 1000.0 + 0.1)})";

    protected override void OriginalCssChanged(ICrossSection css)
    {
      base.OriginalCssChanged(css);

      if (css == null)
        return;

      if (!(css.Components.Items[0].Geometry is ShapeT))
        return;
      var geom = css.Components.Items[0].Geometry as ShapeT;
      // Flange thickness maps to TopFlangeWidth and web thickness to WallWidth. AplyChanges writes
      // them back through the same pairing.
      FlangeThickness = geom.TopFlangeWidth;
      WebThickness = geom.WallWidth;
      Width = geom.Width;
      Height = geom.Height;
      Material = css.Components.Items[0].Material;

      // A name is generated only when none is set.
      if (CrossSectionName == "")
        CrossSectionName = GeneratedName;
    }

    public override bool AplyChanges()
    {
      if (Material == null || Material.Name == "###FictiveMaterial###")
      {
        System.Windows.MessageBox.Show("Material is not set!");
        return false;
      }

      // If the geometry is not a ShapeT, the dimensions are skipped, but the material and name are
      // still written.
      var geom = OriginalCss.Components.Items[0].Geometry as ShapeT;
      if (geom != null)
      {
        geom.TopFlangeWidth = FlangeThickness;
        geom.WallWidth = WebThickness;
        geom.Width = Width;
        geom.Height = Height;
      }
      OriginalCss.Components.Items[0].Material = Material;

      string csGeneratedName = GeneratedName;

      // The user confirms whether to replace a custom name that differs from the generated one.
      // Answering No keeps the custom name.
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
