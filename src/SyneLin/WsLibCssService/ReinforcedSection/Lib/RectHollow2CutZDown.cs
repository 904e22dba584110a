/*
 * Defines a beam section item whose reinforcement is built by a hollow-rectangle creator turned
 * half a revolution, with its local axes turned by the same angle. Definition and validation use
 * shared helpers.
 */
namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
    class RectHollow2CutZDown : ReinfSectBeamItemBase
    {
        public RectHollow2CutZDown()
        {
            var creator = new GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectHollow2Cut();
            // PI radians is 180 degrees.
            creator.SetSectionRotation(System.Math.PI);
            reinfCreator = creator;
            // Matches the creator's rotation.
            lcsRotation = System.Math.PI;
        }

        public static System.Guid ID = ReinfSectItem_GUID.RectHollow2CutZDown;
        protected override void CreateMyDefine(WsLib.LibItemDefine def)
        {
            base.BaseCreateMyDefine(def);
            CreateDefine.Rect(def);
        }

        protected override bool MyValidate(WsLib.LibItemData data, WsLib.ValidateResult ret)
        {
            return CreateData.BaseValidate(this, data, ret);
        }


        public override System.Windows.Media.Imaging.BitmapImage HelpPicture()
        {
            // The resource string must form an absolute URI, otherwise the constructor throws.
            return new System.Windows.Media.Imaging.BitmapImage(new System.Uri(Res.Get(25965), System.UriKind.Absolute));
        }
    }
}
