/*
 * Draws the reinforcement of a reinforced cross-section into a Scene2D: stirrups, head transverse
 * bars, longitudinal bars, tendons and tendon ducts, plus a test of whether a bar lies inside the
 * section. Each Present method first adds every item of its kind in its default color. Then, if
 * the selected item is of a matching kind, it adds that item a second time in a selection color so
 * it is drawn over its normal copy. Colors depend on the class-level taperedCss flag, and stirrups
 * also use the rotation held by cssPresenter. Added parts carry either the source object or the
 * string tag returned by ToScene2D.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.UI.Presentation2D.CrossSection;
    using GALVENO.UI.Presentation2D.GenGraphPresenter;
    using GALVENO.UI.Presentation2D.Material;
    using GALVENO.UI.Presentation2D.ReinforcedSection;
    using GALVENO.UI.Presentation2D;
    using GALVENO.UI.Services.Concrete.Material;
    using GALVENO.UI.Services.Presentation.CrossSection;
    using CI.SceneDrw2D;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using CI.Geometry2D;
    using GALVENO.BasicTypes;
    using CI.GiCL2D;
    using GALVENO.UI.EditUC.Basic;
    using GALVENO.UI.ServiceCSS;
    using GALVENO.UI.ServiceMaterial;
    using GALVENO.UI.ServicesSetups;
    using GALVENO.BasicTypes.NotifyPropertyChanged;
    using GALVENO.UI.PrintARCSSual;
    using GALVENO.StructModel.Libraries.CrossSection;

    public static partial class ReinfSectionPresenter
    {
        static void PresentStirrups(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, ReinfSectDrawingSetup drawingSetup, bool tagObject = true, object selObject = null)
        {
            // Converts the presenter's rotation from radians to degrees for scene.Add, so π/2
            // becomes 90; with no cssPresenter the stirrups are added unrotated.
            double cssAngl = cssPresenter != null ? cssPresenter.AngleRotCrossSectionRad * 180 / Math.PI : 0;

            // On a tapered section the tapered-tendon color replaces the normal stirrup color.
            Color presentCol = taperedCss ? DefaultPresentTypesSetup.ToTaperedTendonColor() : DefaultPresentTypesSetup.Instance.PresentStirrupNormalForeColor;

            foreach (IOneStirrup st in reinfSection.CssShearReinf.AllStirrups)
            {
                Scene2D stSc = ToScene2D(reinfSection.CssShearReinf, st, presentCol, tagObject);
                // ToScene2D can return null, and such stirrups are skipped rather than added.
                if (stSc != null) scene.Add(stSc, 1, cssAngl);
            }

            // The selected stirrup is added after all the others, on the same layer and angle, so
            // its highlighted copy ends up drawn over its normal one.
            if (selObject != null && selObject is IOneStirrup)
            {
                ICssShearReinf cssShearReinf = reinfSection.CssShearReinf;
                IOneStirrup st = selObject as IOneStirrup;

                // With SelectedOverrideColor set, the highlight color is used; otherwise the
                // selection pattern color is used.
                Color c = drawingSetup.SelectedOverrideColor ? drawingSetup.HighlighSelectedItemColor : drawingSetup.ColorSelectedPattern;
                Scene2D selSt = ToScene2D(cssShearReinf, st, c, tagObject);
                if (selSt != null) scene.Add(selSt, 1, cssAngl);
            }
        }

        static void PresentTransvReinf(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, bool tagObject = true)
        {

            foreach (ITransverseBar ht in reinfSection.HeadTransverseBar.AllBars)
            {
                Scene2D.Pen p = DefaultPresentTypesSetup.ToPen(DefaultPresentTypesSetup.Instance.PresentTransvReinf, ht.Diameter);
                // The polyline is fetched by the bar's index in AllBars, and bars that yield no
                // polyline are skipped.
                IPolyLine2D headCable = reinfSection.HeadTransverseBar.AsPolyLine2DInLocalCoord(reinfSection.HeadTransverseBar.AllBars.IndexOf(ht));
                // Each pen's width comes from the bar diameter; when tagObject is false the entity
                // is added without a tag.
                if (headCable != null) scene.Add(headCable.ToScene2DEntity(false), p, tagObject ? ht : null);
            }
        }

        static void PresentLongReinfBars(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, ReinfSectDrawingSetup drawingSetup, bool tagObject = true, bool labelBars = false)
        {

            Color presentCol = taperedCss ? DefaultPresentTypesSetup.ToTaperedTendonColor() : DefaultPresentTypesSetup.Instance.PresentReinfLayer1NormalForeGndColor;

            foreach (IReinfBarsGroupBase bl in reinfSection.ReinfReinfData.AllLongiBars)
            {
                string strTag = "";
                // Numbering is requested only when labelBars and ShowLongiBarsElementNumbering are
                // both true; the non-short-circuit & gives the same result as && here.
                Scene2D barSetSc = ToScene2D(reinfSection, bl, drawingSetup, presentCol, tagObject, out strTag, assignNumberingToCurvedBars: labelBars & mySetupPresenter.ShowLongiBarsElementNumbering);
                if (barSetSc != null) scene.Add(barSetSc, tagObject: strTag);
            }

            // Only the selected item is redrawn here, in the highlight or pattern color, over its
            // normal copy.
            if (drawingSetup.SelectedItemToPresent != null)
            {
                string strTag = string.Empty;
                Scene2D selBarSetSc = null;

                // Present Selected Item - iReinfBarsGroupBase
                if (drawingSetup.SelectedItemToPresent is IReinfBarsGroupBase)
                {
                    selBarSetSc = ToScene2D(reinfSection, drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase, drawingSetup, drawingSetup.SelectedOverrideColor ? drawingSetup.HighlighSelectedItemColor : drawingSetup.ColorSelectedPattern, tagObject, out strTag, assignNumberingToCurvedBars: labelBars & mySetupPresenter.ShowLongiBarsElementNumbering);
                }

                // Present Selected Item - iReinfBarBase
                if (drawingSetup.SelectedItemToPresent is IReinfBarBase)
                {
                    // If the selected item implements both interfaces, this single-bar scene
                    // replaces the group scene built above.
                    selBarSetSc = ToScene2D(reinfSection, drawingSetup.SelectedItemToPresent as IReinfBarBase, drawingSetup, drawingSetup.SelectedOverrideColor ? drawingSetup.HighlighSelectedItemColor : drawingSetup.ColorSelectedPattern, tagObject, out strTag);
                }
                if (selBarSetSc != null) scene.Add(selBarSetSc, tagObject: strTag);
            }
        }

        static void PresentTendons(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, ReinfSectDrawingSetup drawingSetup, bool tagObject = true, bool labelBars = false)
        {
            foreach (IReinfBarsGroupBase bl in reinfSection.AllTendons)
            {
                string strTag = string.Empty;
                // A null LayerOrderOutter counts as 0, so only a positive order picks the
                // outermost color: order 2 gives the outermost color, while null or 0 gives the
                // normal color.
                Color tCol = (bl.LayerOrderOutter ?? 0) > 0 ? DefaultPresentTypesSetup.Instance.PresentTendonOuttestColor : DefaultPresentTypesSetup.Instance.PresentTendonNormalColor;
                // The tapered color overrides both the outermost and normal tendon colors.
                tCol = taperedCss ? DefaultPresentTypesSetup.ToTaperedTendonColor() : tCol;

                Scene2D barSetSc = ToScene2D(reinfSection, bl, drawingSetup, tCol, tagObject, out strTag, labelBars & mySetupPresenter.ShowTendonNumbering);
                if (barSetSc != null) scene.Add(barSetSc, tagObject: strTag);
            }

            if (drawingSetup.SelectedItemToPresent != null)
            {
                string strTag = string.Empty;
                Scene2D selBarSetSc = null;

                // Present Selected Item - iReinfBarsGroupBase
                if (drawingSetup.SelectedItemToPresent is IReinfBarsGroupBase)
                {
                    // A selected group is redrawn here only if it is a tendon bar collection, and
                    // always in the pattern color, never the override color.
                    if ((drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase).IsTendonBarsCollection)
                    {
                        selBarSetSc = ToScene2D(reinfSection, drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase, drawingSetup, drawingSetup.ColorSelectedPattern, tagObject, out strTag, labelBars & mySetupPresenter.ShowTendonNumbering);
                    }
                }

                // Present Selected Item - iReinfBarBase
                if (drawingSetup.SelectedItemToPresent is IReinfBarBase)
                {
                    // A selected single bar is redrawn only when it is a tendon bar.
                    if (drawingSetup.SelectedItemToPresent is ITendonBar)
                    {
                        selBarSetSc = ToScene2D(reinfSection, drawingSetup.SelectedItemToPresent as IReinfBarBase, drawingSetup, drawingSetup.ColorSelectedPattern, tagObject, out strTag);
                    }
                }

                // Present Selected Item - tendon duct layer
                if (drawingSetup.SelectedItemToPresent is IReinfBarsGroupBase)
                {
                    // A selected duct layer is redrawn only when its duct diameter matches that of
                    // the first outer tendon layer.
                    if ((drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase).IsTendonDuctCollection)
                    {
                        IReinfBarsGroupBase ductLayer = drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase;
                        // The first tendon whose expected tension value has a positive
                        // LayerOrderOutter is taken; if there is none, nothing is drawn for the
                        // duct.
                        IReinfBarsGroupBase firstCssSectLayer = reinfSection.AllTendons.FirstOrDefault(f => f.Tension.ExpValue.LayerOrderOutter.HasValue & (f.Tension.ExpValue.LayerOrderOutter ?? 0) > 0);

                        if (firstCssSectLayer != null)
                        {
                            // This second color follows the same positive-order rule used in the
                            // tendon loop, but reads the layer's own LayerOrderOutter.
                            Color colr = (firstCssSectLayer.LayerOrderOutter ?? 0) > 0 ? DefaultPresentTypesSetup.Instance.PresentTendonOuttestColor : DefaultPresentTypesSetup.Instance.PresentTendonNormalColor;
                            // Compares the duct diameters at index 0 within 1e-06: 0.08 and
                            // 0.0800004 match, while 0.08 and 0.09 do not.
                            if (firstCssSectLayer.GetLayerDiameter(TypeBarDiameterFromLayer.DuctDiameter, 0).IsEqual(ductLayer.GetLayerDiameter(TypeBarDiameterFromLayer.DuctDiameter, 0), 1e-06))
                            {
                                selBarSetSc = ToScene2D(reinfSection, ductLayer, drawingSetup, drawingSetup.ColorSelectedPattern, colr, tagObject, out strTag, labelBars & mySetupPresenter.ShowTendonNumbering);
                            }
                        }
                    }
                }
                // Only the last scene built above is added, since each match overwrites
                // selBarSetSc.
                if (selBarSetSc != null) scene.Add(selBarSetSc, tagObject: strTag);
            }
        }

        static void PresentTendonDucts(IReinforcedSection reinfSection, Scene2D scene, ReinfSectDrawingSetup drawingSetup, bool tagObject = true)
        {
            foreach (IReinfBarsGroupBase bl in reinfSection.AllTendonDucts)
            {
                string strTag = string.Empty;
                // Every duct gets the duct red and duct path colors, and ducts are never numbered.
                Scene2D barSetSc = ToScene2D(reinfSection, bl, drawingSetup, DefaultPresentTypesSetup.ToTendonDuctRedColor(), DefaultPresentTypesSetup.ToTendonDuctPathColor(), tagObject, out strTag, assignNumberingToCurvedBars: false);
                if (barSetSc != null) scene.Add(barSetSc, tagObject: strTag);
            }

            if (drawingSetup.SelectedItemToPresent != null)
            {
                string strTag = string.Empty;
                Scene2D selBarSetSc = null;

                // Present Selected Item - iReinfBarsGroupBase
                if (drawingSetup.SelectedItemToPresent is IReinfBarsGroupBase && (drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase).IsTendonDuctCollection)
                {
                    selBarSetSc = ToScene2D(reinfSection, drawingSetup.SelectedItemToPresent as IReinfBarsGroupBase, drawingSetup, drawingSetup.ColorSelectedPattern, tagObject, out strTag, assignNumberingToCurvedBars: false);
                }

                // Present Selected Item - iReinfBarBase
                if (drawingSetup.SelectedItemToPresent is IReinfBarBase)
                {
                    // A selected single bar is redrawn only when it is a duct bar.
                    if (drawingSetup.SelectedItemToPresent is ITendonDuctBar)
                    {
                        selBarSetSc = ToScene2D(reinfSection, drawingSetup.SelectedItemToPresent as IReinfBarBase, drawingSetup, drawingSetup.ColorSelectedPattern, tagObject, out strTag);
                    }
                }
                if (selBarSetSc != null) scene.Add(selBarSetSc, tagObject: strTag);
            }
        }

        /// <summary>
        /// Returns true as soon as the bar position lies inside any component polygon, and false if
        /// none contains it or there are no components.
        /// </summary>
        static bool BarInsideCrossSection(ICrossSection crossSection, IReinfBarBase bar)
        {
            foreach (ICssComponent comp in crossSection.CssComponents.AllCssComponents)
            {
                // Outlines with fewer than three points cannot bound an area and are skipped,
                // unless the shape is ShapeO, which is tested anyway.
                if (comp.ShapeOutline.Outline.Points.Count < 3 & !(comp.ShapeOutline is ShapeO)) continue;
                // A new tester is built from each component's polygon on every call, and nothing
                // is cached between bars.
                PointInsideInPolygon polyPointCross = new PointInsideInPolygon(comp.AsPolygon());
                if (polyPointCross.PointInside(bar.Position.X, bar.Position.Y)) return true;
            }
            return false;
        }
    }
}
