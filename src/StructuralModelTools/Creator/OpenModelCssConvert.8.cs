/*
 * Converts a structural-model cross-section into a parameterised open-model cross-section for two
 * haunched beam shapes, S and D. Each converter checks the types of both objects, copies the name
 * and type, and converts the material of the first sub-model through ConvertModelItem with the
 * shared refMap. It then reads the first sub-model's geometry as the matching shape class and
 * appends named double parameters to op.Parameters in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using CI.Geometry2D;
using SyneLin.OpenModel;
using CI.DataModel;
using Singletons;

namespace StructuralModelTools.Creator
{
    internal static partial class OpenModelCssConvert
    {
        #region user defined convert
        /// <summary>
        /// Appends seven parameters. The result is true on every path, including when the type
        /// check fails and nothing is written.
        /// </summary>
        static bool ConvertBeamShapeTrevChamferHaunchS(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            // If smObj is not a CrossSection or ooObj is not a CrossSectionParameter, it returns
            // true without touching op, so a mismatch is never reported to the caller.
            if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection cs && ooObj is CrossSectionParameter op)) return true;
            // set mandatory members
            op.Name = cs.Name;
            op.Type = cs.Type;
            // First() throws InvalidOperationException when the components hold no sub-models. The
            // `as` cast gives null when the converted item is not an OpenElementId, and that null
            // is what gets wrapped.
            op.Material = new ReferenceElement(ConvertModelItem(creator, cs.GetComponents().GetSubModels().First().GetMaterial(), refMap, false) as OpenElementId);
            // The `as` cast gives null when the geometry is some other shape class; the first sm
            // member access below would then throw NullReferenceException.
            BeamShapeTrevChamferHaunchS sm = cs.GetComponents().GetSubModels().First().Geometry as BeamShapeTrevChamferHaunchS;
            // set extra members
            op.CrossSectionType = CrossSectionType.BeamShapeTrevChamferHaunchS;
            // Parameters are added with Add, so anything op.Parameters already holds stays in
            // front of them. Calling this converter twice on the same op adds a second set.
            List<Parameter> opParams = op.Parameters;
            ParameterDouble p0 = new ParameterDouble();
            p0.Name = ParameterKeys.Create2(49034);
            p0.Value = sm.l_h;
            opParams.Add(p0);
            List<Parameter> opParams1 = op.Parameters;
            ParameterDouble p1 = new  ParameterDouble();
            p1.Name = ParameterKeys.Create2(49050);
            p1.Value = sm.h_h;
            opParams1.Add(p1);
            List<Parameter> opParams2 = op.Parameters;
            ParameterDouble p2 = new  ParameterDouble();
            p2.Name = ParameterKeys.Create2(49073);
            p2.Value = sm.l_p;
            opParams2.Add(p2);
            List<Parameter> opParams3 = op.Parameters;
            ParameterDouble p3 = new  ParameterDouble();
            p3.Name = ParameterKeys.Create2(49194);
            p3.Value = sm.phi2_p;
            opParams3.Add(p3);
            List<Parameter> opParams4 = op.Parameters;
            ParameterDouble p4 = new  ParameterDouble();
            p4.Name = ParameterKeys.Create2(48929);
            p4.Value = sm.d;
            opParams4.Add(p4);
            List<Parameter> opParams5 = op.Parameters;
            ParameterDouble p5 = new  ParameterDouble();
            p5.Name = ParameterKeys.Create2(49082);
            p5.Value = sm.d2;
            opParams5.Add(p5);
            List<Parameter> opParams6 = op.Parameters;
            ParameterDouble p6 = new  ParameterDouble();
            p6.Name = ParameterKeys.Create2(30520);
            p6.Value = sm.phi;
            opParams6.Add(p6);

            // Reached only after all seven parameters have been appended.
            return true;
        }
        /// <summary>
        /// Follows the same steps as the S variant, but appends eight parameters. It adds phi1_p,
        /// which the S variant does not read, and uses a different key order for h_h and l_p.
        /// </summary>
        static bool ConvertBeamShapeTrevChamferHaunchD(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection cs && ooObj is CrossSectionParameter op)) return true;
            // set mandatory members
            op.Name = cs.Name;
            op.Type = cs.Type;
            // Like the S variant, this takes the material from the first sub-model only. Any
            // further sub-models do not affect the result.
            op.Material = new ReferenceElement(ConvertModelItem(creator, cs.GetComponents().GetSubModels().First().GetMaterial(), refMap, false) as OpenElementId);
            // If the geometry is not BeamShapeTrevChamferHaunchD, sm is null and the first
            // parameter assignment throws.
            BeamShapeTrevChamferHaunchD sm = cs.GetComponents().GetSubModels().First().Geometry as BeamShapeTrevChamferHaunchD;
            // set extra members
            op.CrossSectionType = CrossSectionType.BeamShapeTrevChamferHaunchD;
            // Each key comes from ParameterKeys.Create2 with a fixed number. The parameters are
            // appended in the order written here: l_h, h_h, l_p, phi1_p, phi2_p, d, d2, phi.
            List<Parameter> opParams7 = op.Parameters;
            ParameterDouble p0 = new ParameterDouble();
            p0.Name = ParameterKeys.Create2(49034);
            p0.Value = sm.l_h;
            opParams7.Add(p0);
            List<Parameter> opParams8 = op.Parameters;
            ParameterDouble p1 = new  ParameterDouble();
            p1.Name = ParameterKeys.Create2(49041);
            p1.Value = sm.h_h;
            opParams8.Add(p1);
            List<Parameter> opParams9 = op.Parameters;
            ParameterDouble p2 = new  ParameterDouble();
            p2.Name = ParameterKeys.Create2(49050);
            p2.Value = sm.l_p;
            opParams9.Add(p2);
            List<Parameter> opParams10 = op.Parameters;
            ParameterDouble p3 = new  ParameterDouble();
            p3.Name = ParameterKeys.Create2(49073);
            p3.Value = sm.phi1_p;
            opParams10.Add(p3);
            List<Parameter> opParams11 = op.Parameters;
            ParameterDouble p4 = new  ParameterDouble();
            p4.Name = ParameterKeys.Create2(49194);
            p4.Value = sm.phi2_p;
            opParams11.Add(p4);
            List<Parameter> opParams12 = op.Parameters;
            ParameterDouble p5 = new  ParameterDouble();
            p5.Name = ParameterKeys.Create2(48929);
            p5.Value = sm.d;
            opParams12.Add(p5);
            List<Parameter> opParams13 = op.Parameters;
            ParameterDouble p6 = new  ParameterDouble();
            p6.Name = ParameterKeys.Create2(49082);
            p6.Value = sm.d2;
            opParams13.Add(p6);
            List<Parameter> opParams14 = op.Parameters;
            ParameterDouble p7 = new  ParameterDouble();
            p7.Name = ParameterKeys.Create2(30520);
            p7.Value = sm.phi;
            opParams14.Add(p7);

            // Reached only after all eight parameters have been appended.
            return true;
        }
        #endregion
    }
}
