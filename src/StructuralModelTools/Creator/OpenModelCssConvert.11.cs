/*
 * Fills an OpenModel CrossSectionParameter from a source cross-section for three section shapes:
 * IZ-degenerate, L-degenerate and double-U. Each converter casts its two objects, copies the
 * active flag and name, resolves the material through creator.GetOpenModelReference with the
 * shared refMap, sets a CrossSectionType, and appends named values to os.Parameters in a fixed
 * order. Parameter names come from ParameterKeys.Create2 with a numeric key. Each converter
 * returns true in every path, including when a cast fails and nothing is written.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using Singletons;

namespace StructuralModelTools.Creator
{
    internal static partial class OpenModelCssConvert
    {
        #region ----------------------------BeamShapeIZDegen-----------------------
        /// <summary>
        /// Copies a BeamShapeIZDegen geometry into nine double parameters, read from the first
        /// component of the source section's component list.
        /// </summary>
        private static bool ConvertBeamShapeIZDegen(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel,
            Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var ss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var os = ooObj as CrossSectionParameter;
            // When either object is not of the expected type, the method writes nothing but still
            // reports true, the same result as a full conversion.
            if (ss == null || os == null)
                return true;

            os.Active = ss.Active;
            os.Name = ss.Name;
            // Only the first component is read, so the source needs at least one component, since
            // First throws on an empty sequence. The resolved reference is cast with as, so a
            // result that is not an OpenElementId gives null.
            os.Material = new ReferenceElement(creator.GetOpenModelReference(ss.Components.First().Material, refMap, false) as OpenElementId);

            // The as-cast gives null unless the first component's geometry really is a
            // BeamShapeIZDegen, and every read of sec below depends on that.
            var sec = ss.Components.First().Geometry as CI.Geometry2D.BeamShapeIZDegen;
            os.CrossSectionType = CrossSectionType.IZParDegen;
            // Each block reads os.Parameters again and appends one ParameterDouble, so the entries
            // end up in the order written here: b, d, tf, tw, DZd, r1, WebInclination,
            // FlangeInclination, ylt.
            var parameters = os.Parameters;
            var parameter = new ParameterDouble();
            parameter.Name = ParameterKeys.Create2(48960);
            parameter.Value = sec.b;
            parameters.Add(parameter);

            var parameters2 = os.Parameters;
            var parameter2 = new ParameterDouble();
            parameter2.Name = ParameterKeys.Create2(48965);
            parameter2.Value = sec.d;
            parameters2.Add(parameter2);

            var parameters3 = os.Parameters;
            var parameter3 = new ParameterDouble();
            parameter3.Name = ParameterKeys.Create2(48972);
            parameter3.Value = sec.tf;
            parameters3.Add(parameter3);

            var parameters4 = os.Parameters;
            var parameter4 = new ParameterDouble();
            parameter4.Name = ParameterKeys.Create2(48977);
            parameter4.Value = sec.tw;
            parameters4.Add(parameter4);

            var parameters5 = os.Parameters;
            var parameter5 = new ParameterDouble();
            parameter5.Name = ParameterKeys.Create2(48982);
            parameter5.Value = sec.DZd;
            parameters5.Add(parameter5);

            var parameters6 = os.Parameters;
            var parameter6 = new ParameterDouble();
            parameter6.Name = ParameterKeys.Create2(48985);
            parameter6.Value = sec.r1;
            parameters6.Add(parameter6);

            var parameters7 = os.Parameters;
            var parameter7 = new ParameterDouble();
            parameter7.Name = ParameterKeys.Create2(48992);
            parameter7.Value = sec.WebInclination;
            parameters7.Add(parameter7);

            var parameters8 = os.Parameters;
            var parameter8 = new ParameterDouble();
            parameter8.Name = ParameterKeys.Create2(48999);
            parameter8.Value = sec.FlangeInclination;
            parameters8.Add(parameter8);

            var parameters9 = os.Parameters;
            var parameter9 = new ParameterDouble();
            parameter9.Name = ParameterKeys.Create2(48359);
            parameter9.Value = sec.ylt;
            // ylt is the ninth and last entry; its key is outside the numeric run used by the
            // eight before it.
            parameters9.Add(parameter9);
            return true;
        }
        #endregion

        #region ----------------------------BeamShapeLDegen ------------------------
        /// <summary>
        /// Same flow as the IZ-degenerate converter, but for a BeamShapeLDegen geometry, which
        /// yields six double parameters.
        /// </summary>
        private static bool ConvertBeamShapeLDegen(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel,
            Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var ss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
            var os = ooObj as CrossSectionParameter;
            if (ss == null || os == null)
                return true;

            os.Active = ss.Active;
            os.Name = ss.Name;
            os.Material = new ReferenceElement(creator.GetOpenModelReference(ss.Components.First().Material, refMap, false) as OpenElementId);

            // The first component's geometry must be a BeamShapeLDegen, otherwise sec is null.
            var sec = ss.Components.First().Geometry as CI.Geometry2D.BeamShapeLDegen;
            os.CrossSectionType = CrossSectionType.LDegen;
            // Entries are appended in this order: Rf, a1, b, d, tf, tw. The a1 key stands apart
            // from the other five.
            var parameters = os.Parameters;
            var parameter = new ParameterDouble();
            parameter.Name = ParameterKeys.Create2(48929);
            parameter.Value = sec.Rf;
            parameters.Add(parameter);

            var parameters2 = os.Parameters;
            var parameter2 = new ParameterDouble();
            parameter2.Name = ParameterKeys.Create2(30520);
            parameter2.Value = sec.a1;
            parameters2.Add(parameter2);

            var parameters3 = os.Parameters;
            var parameter3 = new ParameterDouble();
            parameter3.Name = ParameterKeys.Create2(48934);
            parameter3.Value = sec.b;
            parameters3.Add(parameter3);

            var parameters4 = os.Parameters;
            var parameter4 = new ParameterDouble();
            parameter4.Name = ParameterKeys.Create2(48939);
            parameter4.Value = sec.d;
            parameters4.Add(parameter4);

            var parameters5 = os.Parameters;
            var parameter5 = new ParameterDouble();
            parameter5.Name = ParameterKeys.Create2(48946);
            parameter5.Value = sec.tf;
            parameters5.Add(parameter5);

            var parameters6 = os.Parameters;
            var parameter6 = new ParameterDouble();
            parameter6.Name = ParameterKeys.Create2(48953);
            parameter6.Value = sec.tw;
            parameters6.Add(parameter6);
            return true;
        }
        #endregion

        #region ---------------2U-profile--------------
        /// <summary>
        /// Handles CrossSection2Uo, which carries its material directly instead of through a
        /// component list, and adds no geometric dimensions, only a position string and an angle.
        /// </summary>
        private static bool ConvertCrossSection2Uo(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel,
            Dictionary<CI.DataModel.IModelItem, OpenElementId> refMap)
        {
            var ss = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection2Uo;
            var os = ooObj as CrossSectionParameter;
            if (ss == null || os == null)
                return true;

            os.Active = ss.Active;
            os.Name = ss.Name;
            os.CrossSectionType = CrossSectionType.RolledDoubleUo;
            os.Material = new ReferenceElement(creator.GetOpenModelReference(ss.Material, refMap, false) as OpenElementId);

            // GetString is called here and again below. A null result skips both parameters, which
            // leaves the section with type, name and material but no parameters.
            if (ss.CssPos2Uo.GetString() != null)
            {
                var params0 = os.Parameters;
                var param0 = new ParameterString();
                param0.Name = ParameterKeys.Create2(54477);
                param0.Value = ss.CssPos2Uo.GetString();
                // The string and the Alfa2U double are added together or not at all, so the angle
                // never appears without the position value.
                params0.Add(param0);
                var params1 = os.Parameters;
                var param1 = new ParameterDouble();
                param1.Name = ParameterKeys.Create2(48770);
                param1.Value = ss.Alfa2U;
                params1.Add(param1);
            }

            return true;
        }
        #endregion
    }
}
