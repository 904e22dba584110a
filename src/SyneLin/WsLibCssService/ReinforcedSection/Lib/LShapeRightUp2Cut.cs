using System;
using GALVENO.Services.Concrete.ReinforcedSection;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
  /// <summary>
  /// Implements a IdeaRST view definition
  /// </summary>
  internal class LShapeRightUp2Cut : ReinfSectBeamItemBase
  {
    /// <summary>
    /// ID cross section
    /// </summary>
    public static Guid ID = ReinfSectItem_GUID.LShapeRightUp2Cut;


    /// <summary>
    /// Constructor
    /// </summary>
    public LShapeRightUp2Cut()
    {
      // No rotation is set here, so the creator and the item both keep their default lcsRotation.
      reinfCreator = new ReinfCreatorSectShapeLup2Cut();
    }

    /// <summary>
    /// Complete a cross-section definition
    /// </summary>
    /// <param name="def">define item to complete</param>
    protected override void CreateMyDefine(LibItemDefine def)
    {
      // The local coordinate system parameters are created first, then the common parameters are
      // added to the same definition.
      CreateBeginLCS(this, def);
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
  };  // class LShapeRightUp2Cut
}
