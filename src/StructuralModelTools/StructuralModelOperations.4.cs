/*
 * Builds rib cross-sections for beams that lie against 2D slab or wall elements.
 * AddRibOperationData groups each member's elements into RibOperationData entries, keyed by
 * sections, material, adjoining elements, the sides the slab sits on and an eccentricity type.
 * CreateRibCss turns one such entry into a new cross-section and names it. It reads the entry's
 * Css1, Elem1, YPlus, YMinus, EccType and Material. GetDirectionValueYplus decides the sides (Y+
 * and/or Y−) by testing the member's geometry against the slab outline and its openings.
 */
using GALVENO.StructModel;
using CI.StructuralElements.CrossSectionOperations;
using CI;
using SyneLin.OpenModel.Model;
using GALVENO.StructModel.Libraries.Material;
using System.Windows;
using System.Linq;
using System;
using System.Collections.Generic;
using CI.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.BuildingModelInterfaces.BuildingModel;
using CI.Geometry2DOperations;
using CI.Geometry3DOperations;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.StructuralElements;
using GALVENO.Services.Common;
using static SyneLin.OpenModel.Model.RibEccentricityType;
using System.Xml.Linq;
using static CI.StructuralElements.CrossSectionOperations.CssEndsManager;
using CI.DataModel.GeneralEnum;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        #region RIBS
        /// <summary>
        /// Chooses a factory shape from the first component's geometry, the eccentricity type and
        /// the sides, and falls back to a plain welded region. It then appends the slab name and
        /// side captions to the section name.
        /// </summary>
        private static ICrossSection CreateRibCss(IImportToIDSetup importSetup, IStructuralModel structuralModel, ICrossSection originCrossSection, RibOperationData item)
        {
            // The configured value is used unless automatic mode is set; then it is the slab
            // thickness times a constant, e.g. 0.2 × 6 = 1.2.
            double effWidthValue = importSetup.EffectiveWidthValue;
            if (importSetup.EffectiveWidthInput == EffectiveWidthInput.Automatically)
            {
                effWidthValue = item.Elem1.Thickness * importSetup.EffectiveWidthConstant;
            }
            ICrossSection cssNew = null;
            // Only the first component is examined, so the origin section must have at least one
            // component.
            IRegion2D rect = originCrossSection.Components.Items[0].Geometry;
            switch (rect)
            {
                case CI.Geometry2D.Rectangle2D _:
                    // EccType values outside 0–3 leave cssNew null, which the fallback below
                    // handles.
                    switch (item.EccType)
                    {
                        // The origin section object itself is returned, so the renaming at the end
                        // changes its name too.
                        case 0:
                            cssNew = originCrossSection;
                            break;
                        case 1:
                            {
                                double tw;
                                double h;
                                double eccentricity;
                                // The break inside this block leaves the inner switch, so a
                                // two-sided rib skips the one-sided branches below.
                                if (item.YPlus)
                                {
                                    if (item.YMinus)
                                    {
                                        tw = (rect as CI.Geometry2D.Rectangle2D).Width;
                                        h = (rect as CI.Geometry2D.Rectangle2D).Height;
                                        eccentricity = item.Elem1.Thickness;
                                        cssNew = structuralModel.CrossSectionFactory.CreateRibWelded(effWidthValue, tw, h, eccentricity, item.Material);
                                        break;
                                    }
                                }
                                // Only one of these can run here. If neither side is set, cssNew
                                // stays null and the region fallback applies.
                                if (item.YPlus)
                                {
                                    tw = (rect as CI.Geometry2D.Rectangle2D).Width;
                                    h = (rect as CI.Geometry2D.Rectangle2D).Height;
                                    eccentricity = item.Elem1.Thickness;
                                    cssNew = structuralModel.CrossSectionFactory.CreateRibELement1(tw, effWidthValue, eccentricity, h, item.Material);
                                }
                                if (item.YMinus)
                                {
                                    tw = (rect as CI.Geometry2D.Rectangle2D).Width;
                                    h = (rect as CI.Geometry2D.Rectangle2D).Height;
                                    eccentricity = item.Elem1.Thickness;
                                    cssNew = structuralModel.CrossSectionFactory.CreateRibElement2(tw, effWidthValue, eccentricity, h, item.Material);
                                }
                                break;
                            }
                        case 2:
                            {
                                double tw;
                                double h;
                                double eccentricity;
                                if (item.YPlus)
                                {
                                    if (item.YMinus)
                                    {
                                        tw = (rect as CI.Geometry2D.Rectangle2D).Width;
                                        h = (rect as CI.Geometry2D.Rectangle2D).Height;
                                        // The offset is half of what remains of the web width
                                        // after the slab thickness: tw 0.3 and thickness 0.2 give
                                        // 0.05.
                                        eccentricity = (tw - item.Elem1.Thickness) * 0.5;
                                        cssNew = structuralModel.CrossSectionFactory.CreateRibWeldedLTopSurface(tw, h, h, eccentricity, eccentricity, effWidthValue, item.Material);
                                        break;
                                    }
                                }
                                // A one-sided type 2 rib keeps the rectangle's own outline and
                                // openings, with zero offsets.
                                Region2D vD = new Region2D(rect.Outline, rect.Openings);
                                cssNew = structuralModel.CrossSectionFactory.CreateRibWeld(item.Material, vD, 0, 0, 0);
                                break;
                            }
                        case 3:
                            {
                                double tw;
                                double h;
                                double eccentricity;
                                if (item.YPlus)
                                {
                                    if (item.YMinus)
                                    {
                                        tw = (rect as CI.Geometry2D.Rectangle2D).Width;
                                        h = (rect as CI.Geometry2D.Rectangle2D).Height;
                                        eccentricity = item.Elem1.Thickness;
                                        cssNew = structuralModel.CrossSectionFactory.CreateRibWeldedTopSurfaceSlab(effWidthValue, tw, h, eccentricity, item.Material);
                                        break;
                                    }
                                }
                                // For one-sided type 3 ribs the eccentricity is the web width
                                // minus the slab thickness, e.g. 0.3 − 0.2 = 0.1.
                                double tw2;
                                double eccentricity2;
                                if (item.YPlus)
                                {
                                    tw2 = (rect as CI.Geometry2D.Rectangle2D).Width;
                                    h = (rect as CI.Geometry2D.Rectangle2D).Height;
                                    eccentricity2 = tw2 - item.Elem1.Thickness;
                                    cssNew = structuralModel.CrossSectionFactory.CreateRibELement1(tw2, h, eccentricity2, effWidthValue, item.Material);
                                }
                                // When YMinus is also set, the YMinus section below replaces the
                                // one just built for YPlus.
                                if (!item.YMinus)
                                {
                                    break;
                                }
                                double tw3 = (rect as CI.Geometry2D.Rectangle2D).Width;
                                double h2 = (rect as CI.Geometry2D.Rectangle2D).Height;
                                double eccentricity3 = tw3 - item.Elem1.Thickness;
                                cssNew = structuralModel.CrossSectionFactory.CreateRibElement2(tw3, h2, eccentricity3, effWidthValue, item.Material);
                                break;
                            }
                    }

                    break;
                // Trapezoids get a dedicated shape only when the slab lies on both sides. All
                // other trapezoid cases drop to the fallback.
                case Trapezoid1 _:
                    if (item.YPlus && item.YMinus)
                    {
                        // Top width equal to height within 0.001 is read as a vertically placed
                        // rib; only EccType 3 is handled for it.
                        bool isRibLocatedVertically = MathOp.Equality(((CI.Geometry2D.Trapezoid1)rect).WidthTop, ((CI.Geometry2D.Trapezoid1)rect).Height, 0.001);
                        if (isRibLocatedVertically)
                        {
                            if (item.EccType == 3)
                            {
                                double w = ((CI.Geometry2D.Trapezoid1)rect).WidthBottom;
                                double height = ((CI.Geometry2D.Trapezoid1)rect).Height;
                                double ecc = item.Elem1.Thickness;
                                // Half of the top-width/height difference, scaled by (w − ecc)/w:
                                // difference 0.002, w 0.2 and ecc 0.1 give 0.001 / 0.2 × 0.1 =
                                // 0.0005.
                                double diff = (((CI.Geometry2D.Trapezoid1)rect).WidthTop - ((CI.Geometry2D.Trapezoid1)rect).Height) / 2d / w * (w - ecc);
                                cssNew = structuralModel.CrossSectionFactory.CreateRibElem1RibElem2Trap1(effWidthValue, w, height, ecc, diff, item.Material);
                            }
                        }
                        else
                        {
                            // Height equal to bottom width within 0.001 is read as a horizontally
                            // placed rib; only EccType 1 is handled for it.
                            bool isRibLocatedHorizontally = MathOp.Equality(((CI.Geometry2D.Trapezoid1)rect).Height, ((CI.Geometry2D.Trapezoid1)rect).WidthBottom, 0.001);
                            if (isRibLocatedHorizontally && item.EccType == 1)
                            {
                                double w = ((CI.Geometry2D.Trapezoid1)rect).WidthBottom;
                                double width = ((CI.Geometry2D.Trapezoid1)rect).WidthTop;
                                double ecc = item.Elem1.Thickness;
                                // Same scaling as the vertical case, with height and top width
                                // swapped.
                                double diff = (((CI.Geometry2D.Trapezoid1)rect).Height - ((CI.Geometry2D.Trapezoid1)rect).WidthTop) / 2d / w * (w - ecc);
                                cssNew = structuralModel.CrossSectionFactory.CreateRibElem1RibElem2Trap2(effWidthValue, w, ecc, width, diff, item.Material);
                            }
                        }
                    }
                    break;
            }
            // Covers any other geometry type and every branch above that produced nothing.
            if (cssNew == null)
            {
                Region2D rbRg = new Region2D(rect.Outline, rect.Openings);
                cssNew = structuralModel.CrossSectionFactory.CreateRibWeld(item.Material, rbRg, 0, 0, 0);
            }
            cssNew.Name = item.Css1.Name;
            // The suffix is built in a fixed order, Y+ caption first and then Y−, so a two-sided
            // rib carries both.
            string suffix = string.Empty;
            if (item.YPlus)
            {
                suffix = string.Concat(suffix, Resource.iCaptionSetEcc);
            }

            if (item.YMinus)
            {
                suffix = string.Concat(suffix, Resource.iCaptionSetEcc2);
            }

            // Result is Css1's name followed by the formatted caption that holds the slab name and
            // the side suffix.
            cssNew.Name = string.Concat(cssNew.Name, string.Format(Resource.iCaptionForSetECC, item.Elem1.Name, suffix));
            return cssNew;
        }

        /// <summary>
        /// Sets both outputs in every path. When neither the outline nor any opening decides the
        /// side, both sides are reported.
        /// </summary>
        private static void GetDirectionValueYplus(IMember1D mem, IElement2D elem2D_1, IElement2D elem2D_2, out bool yplus, out bool yminus)
        {
            // With two adjoining elements the side cannot be decided, so both are set.
            if (elem2D_1 != null && elem2D_2 != null)
            {
                //Can't decide, so say yes
                yplus = true;
                yminus = true;
            }
            else
            {
                // This branch reads elem2D_1.Geometry, so the caller must supply elem2D_1 here.
                // The initial true in result is overwritten by the out call.
                bool result = true;
                // A match against the outer outline decides the side: a true result means Y+ only,
                // false means Y− only.
                if (MemberOutlinePrivateExtensions.IsFloorBeam(mem.Geometry, elem2D_1.Geometry.Outline, out result))
                {
                    if (result)
                    {
                        yplus = true;
                        yminus = false;
                    }
                    else
                    {
                        yplus = false;
                        yminus = true;
                    }
                }
                else
                {
                    // Otherwise the first opening the member lies on decides the side, with the
                    // same true/false meaning.
                    foreach (IPolyLine3D ed in elem2D_1.Geometry.Openings)
                    {
                        if (MemberOutlinePrivateExtensions.IsFloorBeam(mem.Geometry, ed, out result))
                        {
                            if (result)
                            {
                                yplus = true;
                                yminus = false;
                                return;
                            }

                            yplus = false;
                            yminus = true;
                            return;
                        }
                    }
                    // No outline or opening matched.
                    yplus = true;
                    yminus = true;
                }
            }
        }

        /// <summary>
        /// Adds the member's elements to a matching entry or to a new one. Membranes, steel
        /// materials and type-0 ribs whose offset does not match are skipped.
        /// </summary>
        public static void AddRibOperationData(IList<RibOperationData> ribOperationDataList, int eccType, ICrossSection cssBeg, ICrossSection cssEnd, IMaterial mat, IElement2D elem2D_1, IElement2D elem2D_2, IMember1D mem)
        {
            // Either adjoining element being a membrane excludes the member.
            if (elem2D_1 != null && elem2D_1.Type == Element2DType.Membrane)
            {
                return;
            }
            if (elem2D_2 != null && elem2D_2.Type == Element2DType.Membrane)
            {
                return;
            }
            // Steel materials get no rib section.
            if (mat is IMatSteel)
            {
                return;
            }            
            bool yplus = false;
            bool yminus = false;
            GetDirectionValueYplus(mem, elem2D_1, elem2D_2, out yplus, out yminus);
            // Type 0 is kept only if the first element's Z eccentricity equals the negated section
            // top minus half the slab thickness, within 0.001, and is then stored as type 3.
            // Example: bounds.Y −0.2 and thickness 0.2 give −(−0.2 − 0.1) = 0.3, which must match
            // EccentricityZ; otherwise the member is dropped.
            if (eccType == 0)
            {
                double sign = -1d;
                System.Windows.Rect bounds = cssBeg.GetBoundingRect();
                if (MathOp.Equality(sign * (bounds.Y - elem2D_1.Thickness * 0.5), mem.Elements[0].EccentricityZ, 0.001))
                {
                    eccType = 3;
                }
                else
                {
                    return;
                }
            }
            // Entries are shared when all eight keys match, with sections, material and elements
            // compared as references. Matching members only append their elements, so one section
            // is later built per distinct combination.
            foreach (var item in ribOperationDataList)
            {
                if (item.Css1 == cssBeg && item.Css2 == cssEnd && item.Material == mat && item.Elem1 == elem2D_1 && item.Elem2 == elem2D_2 && item.YPlus == yplus && item.YMinus == yminus && item.EccType == eccType)
                {
                    foreach (var el in mem.Elements)
                    {
                        item.Elements.Add(el);
                    }
                    return;
                }
            }
            // No entry matched, so a new one is created and seeded with this member's elements.
            RibOperationData newItem = new RibOperationData();
            newItem.Css1 = cssBeg;
            newItem.Css2 = cssEnd;
            newItem.Material = mat;
            newItem.Elem1 = elem2D_1;
            newItem.Elem2 = elem2D_2;
            newItem.YPlus = yplus;
            newItem.YMinus = yminus;
            newItem.EccType = eccType;
            foreach (var el in mem.Elements)
            {
                newItem.Elements.Add(el);
            }
            ribOperationDataList.Add(newItem);
        }
        #endregion
    }
}
