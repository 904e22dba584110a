/*
 * Library item for a reinforced beam section: it uses a ReinfCreatorSectShapeZ2Cut creator,
 * defines critical data plus one reinforcement member, and shows a bitmap help picture.
 */
using SyneLin.WsLib;
using System;
using GALVENO.Services.Concrete.ReinforcedSection;
using SyneLin.WsLib.PresenterAttributes;
using System.Windows.Media.Imaging;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
  internal class ZShape2Cut : ReinfSectBeamItemBase
  {
    public static Guid ID = ReinfSectItem_GUID.ZShape2Cut;

    public ZShape2Cut()
    {
      reinfCreator = new ReinfCreatorSectShapeZ2Cut();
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
			// The file name comes from the runtime type, giving ZShape2Cut.bmp; the joined string
			// must form an absolute URI or the Uri constructor throws.
			BitmapImage retValue = new BitmapImage(new Uri(UriCom.ReinfSectImageDir + GetType().Name + ".bmp", UriKind.Absolute));
			return retValue;
		}
	}
}
