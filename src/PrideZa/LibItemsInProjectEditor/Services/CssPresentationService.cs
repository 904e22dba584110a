/*
 * Draws a CSS model into a 2D scene. GetPicture builds a cross-section info object for the model
 * and converts it to a structural cross-section, putting the shared default material in every
 * slot. It then presents the section unless it has no components. Component labels are turned on
 * only for sections of two or more parts that are made wholly of concrete.
 */
using System;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using SyneLin.MPRL;
using PrideZa.CssData.Data;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Conversion;
using PrideZa.CssShapes.Models;
using CI.SceneDrw2D;

namespace PrideZa.LibItemsInProjectEditor.Services
{
    internal class CssPresentationService : ICssPresentationService
    {
        /// <summary>
        /// Built once and shared by all calls; it is created as steel through the ECEN factory.
        /// </summary>
        private static readonly IMaterial DefaultMaterial = new MaterialFactoryECEN(null, null).CreateMatSteel(0);
        private readonly IGetMprlElement _getMprlElement;
        
        public CssPresentationService(IGetMprlElement getMprlElement)
        {
            _getMprlElement = getMprlElement;
        }

        public Scene2D GetPicture(ICssModel cssModel)
        {
            var scene2D = new Scene2D();

            // One entry per material slot of the model, so three slots give three references to
            // the same default material; the model's own materials are not drawn.
            var materials = Enumerable.Repeat(DefaultMaterial, cssModel.Materials.Length).Cast<IMaterial>().ToList();
            ICrossSection css = SMConvert.ToSM(GetCssInfo(cssModel), materials, cssModel.Name, _getMprlElement);
            
            CrossSectionPresenterSetup crossSectionPresenterSetup = new CrossSectionPresenterSetup
            {
                PresentComponentIndex = LabelCssComponents(css),
            };

            // A section with no components returns the blank scene instead of calling the
            // presenter.
            if (css.Components.Items.Count <= 0) return scene2D; // not able to draw
            CrossSectionPresenter.PresentCrossSection(css, scene2D, crossSectionPresenterSetup, true, null);

            return scene2D;
        }

        private static bool LabelCssComponents(ICrossSection css)
        {
            // don't label the components if only one of them is defined
            // if there are at least two components
            if (css.Components is null || css.Components.Items.Count <= 1) return false;

            // ok they are at least two components
            // if the first material is a concrete and no other is found
            if (css.Components.Items[0].Material is IMatConcrete)
                return !css.Components.Items.Any(c => !(c.Material is IMatConcrete));

            return false;
        }

        /// <summary>
        /// Checks composed before general, so a model that is both becomes CssInfoComposed. Every
        /// branch passes an empty material slot array, and the composed and fallback branches use
        /// UserName where the general one uses Name.
        /// </summary>
        private static CssInfo GetCssInfo(ICssModel cssModel)
        {
            if (cssModel is ICssModelComposed cssModelComposed)
            {
                return new CssInfoComposed(cssModel.ShapeObj, Array.Empty<MaterialSlot>(), cssModel.UserName,
                    cssModel.Parent?.Ref, cssModelComposed.Component?.Ref);
            }

            if (cssModel is ICssModelGeneral cssModelGeneral)
            {
                return new CssInfoGeneral(cssModelGeneral.Shape, Array.Empty<MaterialSlot>(), cssModelGeneral.Name,
                    cssModelGeneral.Parent?.Ref);
            }

            return new CssInfo(cssModel.ShapeObj, Array.Empty<MaterialSlot>(), cssModel.UserName, cssModel.Parent?.Ref);
        }
    }

}
