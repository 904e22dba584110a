using System;
using GALVENO.Services.Concrete.ReinforcedSection;
using SyneLin.WsLib;



namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
  /// <summary>
  /// IdeaRST view definition with detailing
  /// </summary>
  internal class LShapeLeftDown2CutNonUniform : ReinfSectBeamItemNonUniformBase
  {
    /// <summary>
    /// ID cross section
    /// </summary>
    public static Guid ID = ReinfSectItem_GUID.LShapeLeftDown2CutNonUniform;

    /// <summary>
    /// Constructor
    /// </summary>
    public LShapeLeftDown2CutNonUniform()
    {
      // This uses the non-uniform creator, so it must be paired with the non-uniform base class
      // and with CreateBeginLCSNonUniform below.
      reinfCreator = new ReinfCreatorNonUniformSectShapeLleft2Cut();
    }

    /// <summary>
    /// Complete a cross-section definition
    /// </summary>
    /// <param name="def">define item to complete</param>
    protected override void CreateMyDefine(LibItemDefine def)
    {
      // The non-uniform variant of the local coordinate system setup is needed here, because the
      // creator above is a non-uniform one.
      CreateBeginLCSNonUniform(this, def); // vnitrni nazvy jsou ve Wpf v metode CreateFullyParamForNonUniform
      def.SetCommonParams(ReinfSectLibParams.GetCommonParams());
    }

    /// <summary>
    /// Get a help graphic for definition of parameters
    /// </summary>
    /// <returns>Help graphic BitmapImage (must be freeze)</returns>
    public override System.Windows.Media.Imaging.BitmapImage HelpPicture()
    {
      // The URI is absolute and built from this assembly's name, so the picture must be embedded
      // in the same assembly under the View folder. All L-shape entries here share this one
      // picture.
      return new System.Windows.Media.Imaging.BitmapImage(new Uri(this.ExtractAssemblyName() +
        ".View.PictureHelpDefineSectStirrupAndLongitShapeL.png"
      , UriKind.Absolute));
    }

    /// <summary>
    /// Zapina zda se zobrazuji parametry pro definici detailing reinforcement
    /// </summary>
    protected override bool ShowDetailingReinfParam()
    {
      // This always returns true, so the detailing reinforcement parameters are always offered for
      // this entry.
      return true;
    }
  }
}
