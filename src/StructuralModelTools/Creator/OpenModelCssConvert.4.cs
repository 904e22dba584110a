/*
 * Converts standard-shape cross-sections from the structural model into OpenModel
 * CrossSectionParameter objects. Each converter casts its two untyped arguments, returns true
 * without changes when either cast fails, then sets the section id and a material reference
 * resolved through Convert with the shared refMap. Finally it appends ParameterDouble entries
 * keyed through StableId. The I, T, reversed T and rectangle converters hand their parameters to
 * separate helpers, while the O, L and U converters build theirs inline and also set MaterialId
 * and OriginalSectionId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.StandardShapes;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Geometry2D;
using static StructuralModelTools.Creator.HelperMethods;

namespace StructuralModelTools.Creator
{
    internal static partial class OpenModelCssConvert
    {
        #region StandardShapes

        /// <summary>
        /// Maps a circular section to OpenModel as a single radius parameter, taken from the first
        /// section component.
        /// </summary>
        private static bool ConvertShapeO(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel,
            Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            // A failed cast still returns true and leaves odCSS untouched, so the return value
            // does not tell a skipped object from a converted one.
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            // MaterialId is taken from the section's own Material, while the Material reference
            // below comes from the first component's material, so the two can refer to different
            // objects.
            odCSS.MaterialId = SMtoOO.ConvertID(smCss.Material);

            // Convert is asked for the first component's material with the shared refMap; its
            // result is cast with as, so any result other than an OpenElementId gives a reference
            // built from null.
            odCSS.Material = new ReferenceElement(
                Convert(creator

                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            odCSS.OriginalSectionId = CrossSectionType.ShapeO;

            // The first component must be a ShapeO; otherwise the as cast yields null and reading
            // Radius throws a NullReferenceException.
            var smComponent = smCss.SectionComponents.First() as ShapeO;
            // Parameters are appended to the existing collection, not replaced, so converting the
            // same object twice adds the entries twice.
            var parameters = odCSS.Parameters;

            var radiusParam = new ParameterDouble();
            // The ParameterKey value, cast to int, is turned into the parameter's id by StableId,
            // and that id identifies which dimension the value means.
            radiusParam.Id = StableId.Instance.GetId((int) ParameterKey.Radius);
            radiusParam.Value = smComponent.Radius;

            parameters.Add(radiusParam);

            return true;
        }

        /// <summary>
        /// Only the id and material reference are set here; neither MaterialId nor
        /// OriginalSectionId is assigned in this method, so anything beyond the id and material
        /// comes from ConvertRectangle2DParameters.
        /// </summary>
        private static bool ConvertRectangle2D(OpenModelCreator creator, object ooObj, object smObj,
            OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            odCSS.Material = new ReferenceElement(
                Convert(creator
                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            // Must run after the id and material are set, since it fills the remaining data on the
            // same odCSS.
            ConvertRectangle2DParameters(odCSS, smCss);

            return true;
        }

        /// <summary>
        /// Same pattern as ConvertRectangle2D, with the I-shape data filled by
        /// ConvertShapeIParameters.
        /// </summary>
        private static bool ConvertShapeI(OpenModelCreator creator, object ooObj, object smObj,
            OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            odCSS.Material = new ReferenceElement(
                Convert(creator
                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            ConvertShapeIParameters(odCSS, smCss);

            return true;
        }

        /// <summary>
        /// Same pattern as ConvertRectangle2D, with the T-shape data filled by
        /// ConvertShapeTParameters.
        /// </summary>
        private static bool ConvertShapeT(OpenModelCreator creator, object ooObj, object smObj,
            OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            odCSS.Material = new ReferenceElement(
                Convert(creator
                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            ConvertShapeTParameters(odCSS, smCss);

            return true;
        }

        /// <summary>
        /// Same pattern as ConvertRectangle2D, with the reversed T-shape data filled by
        /// ConvertShapeTrevParameters.
        /// </summary>
        private static bool ConvertShapeTrev(OpenModelCreator creator, object ooObj, object smObj,
            OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            odCSS.Material = new ReferenceElement(
                Convert(creator
                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            ConvertShapeTrevParameters(odCSS, smCss);

            return true;
        }

        /// <summary>
        /// Maps an angle section to four parameters: Height to Depth_h, Width to Thickness_s,
        /// HorizontalEdgeWidth to FlangeUpperWidth_bo and HorizontalEdgeHeight to
        /// FlangeUpperThickness_to. For example, Height 0.1 and Width 0.01 give Depth_h 0.1 and
        /// Thickness_s 0.01.
        /// </summary>
        private static bool ConvertShapeL(OpenModelCreator creator, object ooObj, object smObj,
            OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            odCSS.MaterialId = SMtoOO.ConvertID(smCss.Material);

            odCSS.Material = new ReferenceElement(
                Convert(creator
                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            odCSS.OriginalSectionId = CrossSectionType.ShapeL;

            // The first component must be a ShapeL, or the property reads below throw on the null
            // cast result.
            var smComponent = smCss.SectionComponents.First() as ShapeL;
            var parameters = odCSS.Parameters;

            var Depth_h = new ParameterDouble();
            Depth_h.Id = StableId.Instance.GetId((int) ParameterKey.Depth_h);
            Depth_h.Value = smComponent.Height;
            parameters.Add(Depth_h);

            // The component's Width is stored under the Thickness_s key, not under a width key.
            var Thickness_s = new ParameterDouble();
            Thickness_s.Id = StableId.Instance.GetId((int) ParameterKey.Thickness_s);
            Thickness_s.Value = smComponent.Width;
            parameters.Add(Thickness_s);

            var FlangeUpperWidth_bo = new ParameterDouble();
            FlangeUpperWidth_bo.Id = StableId.Instance.GetId((int) ParameterKey.FlangeUpperWidth_bo);
            FlangeUpperWidth_bo.Value = smComponent.HorizontalEdgeWidth;
            parameters.Add(FlangeUpperWidth_bo);

            var FlangeUpperThickness_to = new ParameterDouble();
            FlangeUpperThickness_to.Id = StableId.Instance.GetId((int) ParameterKey.FlangeUpperThickness_to);
            FlangeUpperThickness_to.Value = smComponent.HorizontalEdgeHeight;
            parameters.Add(FlangeUpperThickness_to);
            return true;
        }

        /// <summary>
        /// Maps a channel section to six parameters in a fixed order. Height goes to Thickness_s
        /// and Width to Width_w. FlangeUpperWidth_buo is always 0, and HorizontalEdgeWidth goes to
        /// FlangeLowerWidth_bu. HorizontalEdgeHeight goes to SurfaceRoundEdgeThickness_r and Radius
        /// to LowerRoundEdgeThickness_ru.
        /// </summary>
        private static bool ConvertShapeU(OpenModelCreator creator, object ooObj, object smObj,
            OpenModel openModel, Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var smCss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var odCSS = ooObj as CrossSectionParameter;
            if (smCss == null || odCSS == null)
                return true;

            odCSS.Id = SMtoOO.ConvertID(smCss);
            odCSS.MaterialId = SMtoOO.ConvertID(smCss.Material);

            odCSS.Material = new ReferenceElement(
                Convert(creator
                        , smCss.SectionComponents.First().Material
                        , refMap, false)
                    as OpenElementId);

            odCSS.OriginalSectionId = CrossSectionType.ShapeU;

            // The first component must be a ShapeU; otherwise smComponent is null and the first
            // property read throws.
            var smComponent = smCss.SectionComponents.First() as ShapeU;
            var parameters = odCSS.Parameters;

            var Thickness_s = new ParameterDouble();
            Thickness_s.Id = StableId.Instance.GetId((int) ParameterKey.Thickness_s);
            Thickness_s.Value = smComponent.Height;
            parameters.Add(Thickness_s);

            var Width_w = new ParameterDouble();
            Width_w.Id = StableId.Instance.GetId((int) ParameterKey.Width_w);
            Width_w.Value = smComponent.Width;
            parameters.Add(Width_w);

            var FlangeUpperWidth_buo = new ParameterDouble();
            FlangeUpperWidth_buo.Id = StableId.Instance.GetId((int) ParameterKey.FlangeUpperWidth_buo);
            // This value does not depend on the component, so every converted U section carries an
            // upper flange width of 0.
            FlangeUpperWidth_buo.Value = 0;
            parameters.Add(FlangeUpperWidth_buo);

            var FlangeLowerWidth_bu = new ParameterDouble();
            FlangeLowerWidth_bu.Id = StableId.Instance.GetId((int) ParameterKey.FlangeLowerWidth_bu);
            FlangeLowerWidth_bu.Value = smComponent.HorizontalEdgeWidth;
            parameters.Add(FlangeLowerWidth_bu);

            // The component's HorizontalEdgeHeight is stored under the SurfaceRoundEdgeThickness_r
            // key; for example, an edge height of 0.008 yields SurfaceRoundEdgeThickness_r 0.008.
            var SurfaceRoundEdgeThickness_r = new ParameterDouble();
            SurfaceRoundEdgeThickness_r.Id = StableId.Instance.GetId((int) ParameterKey.SurfaceRoundEdgeThickness_r);
            SurfaceRoundEdgeThickness_r.Value = smComponent.HorizontalEdgeHeight;
            parameters.Add(SurfaceRoundEdgeThickness_r);

            // The component's Radius is stored under the LowerRoundEdgeThickness_ru key, which
            // makes it the sixth and last entry in the list.
            var LowerRoundEdgeThickness_ru = new ParameterDouble();
            LowerRoundEdgeThickness_ru.Id = StableId.Instance.GetId((int) ParameterKey.LowerRoundEdgeThickness_ru);
            LowerRoundEdgeThickness_ru.Value = smComponent.Radius;
            parameters.Add(LowerRoundEdgeThickness_ru);

            return true;
        }
        #endregion
    }
}
