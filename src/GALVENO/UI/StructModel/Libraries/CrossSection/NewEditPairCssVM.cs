using SyneLin.MPRL;
using SyneLin.MprlModel;
using Unity;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  using DataModel = CI.DataModel;
  /// <summary>
  /// Editor of a pair of rolled profiles (two channels by default): the material of both profiles
  /// and the clear distance between them.
  /// </summary>
  public class NewEditPairCssVM : NewEditCssVMBase
  {
    private double distanceBetweenProfiles;

    public NewEditPairCssVM(IMprlManager mprl, DataModel.IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary) : base(mprl, contStorage, css, projLibrary)
    {
    }
    [InjectionConstructor]
    public NewEditPairCssVM(IMprlManager mprl) : base(mprl)
    {
    }

    /// <summary>
    /// Which library sections the profile of the pair may be chosen from.
    /// </summary>
    protected virtual IMprlFilter Filter => new MprlFilter { ContainerType = TableContainerType.CrossSection, CrossSectionTypeFilter = CssType.CHANNEL };

    public double DistanceBetweenProfiles
    {
      get => distanceBetweenProfiles; set
      {
        distanceBetweenProfiles = value;
        RaisePropertyChanged();
      }
    }

    protected override void OriginalCssChanged(ICrossSection css)
    {
      base.OriginalCssChanged(css);

      if (!(css is PairCrossSection pair))
        return;
      DistanceBetweenProfiles = pair.DistaceBetweenProfiles;
      if (css.Components.Items.Count > 0)
        Material = css.Components.Items[0].Material;
    }

    public override bool AplyChanges()
    {
      if (Material == null || Material.Name == "###FictiveMaterial###")
      {
        System.Windows.MessageBox.Show("Material is not set!");
        return false;
      }

      if (OriginalCss is PairCrossSection pair)
        pair.DistaceBetweenProfiles = DistanceBetweenProfiles;
      if (CrossSectionName != "")
        OriginalCss.Name = CrossSectionName;

      // Both profiles take the material and are marked modified before the section notifies.
      foreach (var cp in OriginalCss.Components.Items)
      {
        cp.Material = Material;
        (cp as DataModel.ElementBase)?.Modify();
      }
      (OriginalCss as DataModel.ElementBase).NotifyAllChanges();
      return true;
    }
  }
}
