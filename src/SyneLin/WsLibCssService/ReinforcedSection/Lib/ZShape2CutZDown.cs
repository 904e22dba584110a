/*
 * Variant of the ZShape2Cut item with the same creator type, definition layout and help-picture
 * lookup, but turned by π radians (180°).
 */
using SyneLin.WsLib;
using System;
using GALVENO.Services.Concrete.ReinforcedSection;
using SyneLin.WsLib.PresenterAttributes;
using System.Windows.Media.Imaging;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
  internal class ZShape2CutZDown : ReinfSectBeamItemBase
  {
    public static Guid ID = ReinfSectItem_GUID.ZShape2CutZDown;

    public ZShape2CutZDown()
    {
      ReinfCreatorSectShapeZ2Cut creator = new ReinfCreatorSectShapeZ2Cut();
      // The creator and the item both get an lcsRotation of π, so both use the same 180° turn.
      creator.lcsRotation = Math.PI;
      reinfCreator = creator;
      lcsRotation = Math.PI;
    }

    protected override void CreateMyDefine(LibItemDefine def)
    {
			this.CriticalDataCode(def);

			#region reinforcement
			LibPA_REINFSECT_Reinforcement rein = new LibPA_REINFSECT_Reinforcement();
			def.PutObject_OneMember(rein);
			#endregion
		}

		public override BitmapImage HelpPicture()
		{
			// GetType().Name yields ZShape2CutZDown.bmp here, so this item loads its own picture
			// rather than the unrotated item's.
			BitmapImage retValue = new BitmapImage(new Uri(UriCom.ReinfSectImageDir + GetType().Name + ".bmp", UriKind.Absolute));
			return retValue;
		}
	}
}
