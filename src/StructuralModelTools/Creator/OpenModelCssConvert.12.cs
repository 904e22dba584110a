/*
 * Copies structural-model cross-sections of the types CrossSection2Uc, CrossSection2Lu,
 * CrossSection2Lt and CrossSectionBoxFl into an open-model CrossSectionParameter. Each converter
 * checks both objects' types, then sets the name, the description and a fixed CrossSectionType. It
 * resolves the material through the creator and the shared refMap, and then appends keyed
 * parameters to the target's parameter list. Every path, including a type mismatch, returns true.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Model;
using StructuralModelTools.Utils;

namespace StructuralModelTools.Creator;

internal static partial class OpenModelCssConvert
{
    /// <summary>
    /// Converts a CrossSection2Uc in one of two ways: by shape name plus building-up ID when the
    /// steel shape has a name, or else by explicit channel dimensions read from the first
    /// component.
    /// </summary>
    private static bool ConvertCrossSection2Uc(OpenModelCreator creator, object ooObj,
        object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
    {
        // A type mismatch leaves ooObj untouched and still returns true, so callers cannot tell a
        // skip from a conversion by the result.
        if (smObj is not CrossSection2Uc smCs || ooObj is not CrossSectionParameter ooCs)
            return true;

        ooCs.SetName(smCs.GetName());
        ooCs.SetDescription(smCs.GetDescription());

        ooCs.SetType(CrossSectionType.RolledDoubleUc);

        // The reference from GetOpenModelReference is cast with `as`, so a result that is not an
        // OpenElementId becomes a null id inside the ReferenceElement.
        ooCs.SetMaterialId(new ReferenceElement(creator.GetOpenModelReference(smCs.GetMaterial(), refMap, false) as OpenElementId));

        if (smCs.GetSteelShape().GetName() != null)
        {
            var parameters = ooCs.GetParameters();
            var shape = new ParameterString();
            shape.SetKey((long) ParameterId.ST_SHAPE);
            shape.SetValue(smCs.GetSteelShape().GetName());
            parameters.Add(shape);
            var buildingUp = new ParameterDouble();
            buildingUp.SetKey((long) ParameterId.ST_VALUE8);
            // The building-up ID is stored through a ParameterDouble, so it is written as a double
            // value under the ST_VALUE8 key.
            buildingUp.SetValue(smCs.GetBuildingupID());
            parameters.Add(buildingUp);
        }
        else
        {
            // First() throws when the component list is empty. If the component's beam shape is
            // not a CssSteelChannel, `channel` is null and the first dimension read below throws.
            var smComponent = smCs.GetComponents().Read().First();
            var channel = smComponent.AsBeamShape() as CssSteelChannel;
            var parameters = ooCs.GetParameters();
            var buildingUp = new ParameterDouble();
            buildingUp.SetKey((long) ParameterId.ST_VALUE8);
            buildingUp.SetValue(smCs.GetBuildingupID());
            parameters.Add(buildingUp);
            // Parameters are identified by their keys, not by their position, so the order of the
            // Add calls matters only for how the list reads.
            var width1 = new ParameterDouble();
            width1.SetKey((long) ParameterId.C_WIDTH1);
            width1.SetValue(channel.Width);
            parameters.Add(width1);
            var web = new ParameterDouble();
            web.SetKey((long) ParameterId.C_TW);
            web.SetValue(channel.Tw);
            parameters.Add(web);
            var width2 = new ParameterDouble();
            width2.SetKey((long) ParameterId.C_WIDTH2);
            // C_WIDTH2 here and C_TF2 below are written as 0, so only the first width and flange
            // thickness carry the channel's own values.
            width2.SetValue(0);
            parameters.Add(width2);
            var flabeThickness = new ParameterDouble();
            flabeThickness.SetKey((long) ParameterId.C_TF1);
            flabeThickness.SetValue(channel.Tf);
            parameters.Add(flabeThickness);

            var radius = new ParameterDouble();
            radius.SetKey((long) ParameterId.C_R1);
            radius.SetValue(channel.R1);
            parameters.Add(radius);
            var topFlabeThickness = new ParameterDouble();
            topFlabeThickness.SetKey((long) ParameterId.C_TF2);
            topFlabeThickness.SetValue(0);
            parameters.Add(topFlabeThickness);
        }

        return true;
    }

    /// <summary>
    /// Unlike the Uc converter, this one has no fallback branch: it always writes the shape name,
    /// even when GetName() returns null, together with the building-up ID.
    /// </summary>
    private static bool ConvertCrossSection2Lu(OpenModelCreator creator, object ooObj,
        object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
    {
        if (smObj is not CrossSection2Lu smCs || ooObj is not CrossSectionParameter ooCs)
            return true;

        ooCs.SetName(smCs.GetName());
        ooCs.SetDescription(smCs.GetDescription());

        ooCs.SetType(CrossSectionType.RolledDoubleLu);

        ooCs.SetMaterialId(new ReferenceElement(creator.GetOpenModelReference(smCs.GetMaterial(), refMap, false) as OpenElementId));

        // The parameters are appended to the list that GetParameters returns, so anything the
        // target already holds stays in it ahead of these entries.
        var parameters = ooCs.GetParameters();
        var shape = new ParameterString();
        shape.SetKey((long) ParameterId.ST_SHAPE);
        shape.SetValue(smCs.GetSteelShape().GetName());
        parameters.Add(shape);
        var buildingUp = new ParameterDouble();
        buildingUp.SetKey((long) ParameterId.ST_VALUE8);
        buildingUp.SetValue(smCs.GetBuildingupID());
        parameters.Add(buildingUp);

        return true;
    }

    /// <summary>
    /// Same steps as the Lu converter; only the source class checked and the CrossSectionType set
    /// are different.
    /// </summary>
    private static bool ConvertCrossSection2Lt(OpenModelCreator creator, object ooObj,
        object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
    {
        if (smObj is not CrossSection2Lt smCs || ooObj is not CrossSectionParameter ooCs)
            return true;

        ooCs.SetName(smCs.GetName());
        ooCs.SetDescription(smCs.GetDescription());

        ooCs.SetType(CrossSectionType.RolledDoubleLt);

        ooCs.SetMaterialId(new ReferenceElement(creator.GetOpenModelReference(smCs.GetMaterial(), refMap, false) as OpenElementId));

        var parameters = ooCs.GetParameters();
        var shape = new ParameterString();
        shape.SetKey((long) ParameterId.ST_SHAPE);
        shape.SetValue(smCs.GetSteelShape().GetName());
        parameters.Add(shape);
        var buildingUp = new ParameterDouble();
        buildingUp.SetKey((long) ParameterId.ST_VALUE8);
        buildingUp.SetValue(smCs.GetBuildingupID());
        parameters.Add(buildingUp);
        return true;
    }

    /// <summary>
    /// Converts a CrossSectionBoxFl by copying seven dimensions directly from its properties; there
    /// is no lookup by shape name.
    /// </summary>
    private static bool ConvertCrossSectionBoxFl(OpenModelCreator creator, object ooObj,
        object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
    {
        if (smObj is not CrossSectionBoxFl smCs || ooObj is not CrossSectionParameter ooCs)
            return true;

        ooCs.SetName(smCs.GetName());
        ooCs.SetDescription(smCs.GetDescription());

        ooCs.SetType(CrossSectionType.BoxFl);

        ooCs.SetMaterialId(new ReferenceElement(creator.GetOpenModelReference(smCs.GetMaterial(), refMap, false) as OpenElementId));

        var parameters = ooCs.GetParameters();
        var height = new ParameterDouble();
        height.SetKey((long) ParameterId.H);
        height.SetValue(smCs.H);
        parameters.Add(height);
        var upperflange = new ParameterDouble();
        // Source and key names differ here: TFSup goes to TO, TW to ST below, and TFInf to TU. Any
        // change to the key mapping must keep these pairs matched.
        upperflange.SetKey((long) ParameterId.TO);
        upperflange.SetValue(smCs.TFSup);
        parameters.Add(upperflange);
        var wall = new ParameterDouble();
        wall.SetKey((long) ParameterId.ST);
        wall.SetValue(smCs.TW);
        parameters.Add(wall);
        var lowerflange = new ParameterDouble();
        lowerflange.SetKey((long) ParameterId.TU);
        lowerflange.SetValue(smCs.TFInf);
        parameters.Add(lowerflange);
        var width = new ParameterDouble();
        width.SetKey((long) ParameterId.B);
        width.SetValue(smCs.B);
        parameters.Add(width);
        // AFB and AVB keep the same names on both sides and are copied without any conversion.
        var afb = new ParameterDouble();
        afb.SetKey((long) ParameterId.AFB);
        afb.SetValue(smCs.AFB);
        parameters.Add(afb);
        var avb = new ParameterDouble();
        avb.SetKey((long) ParameterId.AVB);
        avb.SetValue(smCs.AVB);
        parameters.Add(avb);
        return true;
    }
}
