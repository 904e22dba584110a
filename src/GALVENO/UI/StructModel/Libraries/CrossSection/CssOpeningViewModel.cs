/*
 * Wraps one cross-section opening for display, naming it "O" plus its id and picking a view model
 * by the polyline's runtime type. ChangeActualOpening passes that view model's component and
 * opening indices to the original cross-section as its selected component.
 */
namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
    using CI.Geometry2D;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.UI.Geometry;

    public class CssOpeningViewModel
    {
        private OpeningGeneralShapeVM openingVM;
        private string name;

        public CssOpeningViewModel(ICrossSection crossSection, IPolyLine2D opening, int id, double cover) {
            this.name = "O" + id.ToString();
            // Rectangle is tested first, then the O shape; any other type, including null, gets
            // the general shape view model.
            if (opening != null && opening is RectanglePoly) {
                this.openingVM = new OpeningRectangleVM(crossSection, cover, opening);
            }
            else {
                if (opening != null && opening is ShapeOPoly) {
                    this.openingVM = new OpeningShapeOVM(crossSection, cover, opening);
                }
                else {
                    this.openingVM = new OpeningGeneralShapeVM(crossSection, cover, opening);
                }
            }
        }

        public OpeningGeneralShapeVM Opening {
            get { return this.openingVM; }
        }

        public string Name {
            get { return this.name; }
        }
        
        /// <summary>
        /// Uses whatever indices the view model holds at call time.
        /// </summary>
        public void ChangeActualOpening()
        {
            this.openingVM.CrossSectionOrig.ActualSelectedComponentEvent(this.openingVM.ComponentIndex, this.openingVM.OpeningIndex);
        }
    }
}
