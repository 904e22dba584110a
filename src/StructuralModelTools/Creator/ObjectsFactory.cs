/*
 * Builds four lookup tables in the constructor, each mapping a model object's runtime Type to the
 * delegate that handles one stage for it: creating the object, converting it, checking its data,
 * and editing it after creation. A type can appear in several tables with a different handler in
 * each. Dictionary lookups match only the exact Type used as a key. Dictionary.Add throws
 * ArgumentException on a repeated key, so registering a type twice in one table makes construction
 * fail.
 */
using System;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
{
    /// <summary>
    /// Each table is filled in a local dictionary and then stored in its field, except
    /// userConversions, which gets more entries after it is stored.
    /// </summary>
    public ObjectsFactory()
    {
        Dictionary<Type, UserCreatorFunc> dictionary = new Dictionary<Type, UserCreatorFunc>();
        // Element1D, SubStructure, ConnectionPoint and CrossSectionParameter are also keys in the
        // conversion table below, and each gets a different handler there.
        dictionary.Add(typeof(Point2D), CreatorPoint);
        dictionary.Add(typeof(Vector2D), CreatorVector);
        dictionary.Add(typeof(Element1D), CreatorElement1D);
        dictionary.Add(typeof(SubStructure), CreatorSubStructure);
        dictionary.Add(typeof(ConnectionPoint), CreatorConnectionPoint);
        dictionary.Add(typeof(CrossSectionParameter), CreatorCrossSection);
        dictionary.Add(typeof(CrossSectionGeneralColdFormed), ConvertCrossSectionGeneralColdFormed);
        // All steel code variants share CreatorSteelMaterial, so a change to that method affects
        // every one of them. Concrete, welding and reinforcement below follow the same pattern
        // with their own shared creator.
        dictionary.Add(typeof(MatSteelEc2), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelAISC), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelAUS), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelCHN), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelCISC), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelRUS), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelIND), CreatorSteelMaterial);
        dictionary.Add(typeof(MatSteelHKG), CreatorSteelMaterial);
        // The concrete list differs from the steel list: it has SIA and ACI, and it has no CHN or
        // CISC entry.
        dictionary.Add(typeof(MatConcreteEc2), CreatorConcreteMaterial);
        dictionary.Add(typeof(MatConcreteACI), CreatorConcreteMaterial);
        dictionary.Add(typeof(MatConcreteAUS), CreatorConcreteMaterial);
        dictionary.Add(typeof(MatConcreteSIA), CreatorConcreteMaterial);
        dictionary.Add(typeof(MatConcreteRUS), CreatorConcreteMaterial);
        dictionary.Add(typeof(MatConcreteIND), CreatorConcreteMaterial);
        dictionary.Add(typeof(MatConcreteHKG), CreatorConcreteMaterial);
        // The welding list uses the IS suffix where the steel and concrete lists use IND.
        dictionary.Add(typeof(MatWeldingAISC), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingAUS), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingCHN), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingCISC), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingEc2), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingHKG), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingIS), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatWeldingRUS), CreatorWeldingMaterial);
        dictionary.Add(typeof(MatReinforcementACI), CreatorReinforcementMaterial);
        dictionary.Add(typeof(MatReinforcementEc2), CreatorReinforcementMaterial);
        // Stores the finished creator table.
        userCreators = dictionary;
        Dictionary<Type, UserConversionFunc> dictionary2 = new Dictionary<Type, UserConversionFunc>();
        // The conversion table covers more kinds than the creator table: polylines, segments,
        // polygons, loads, temperature curves, combinations, attributes, imperfections, project
        // data and design members.
        dictionary2.Add(typeof(PolyLine3D), ConvertPolyline3D);
        dictionary2.Add(typeof(ArcSegment3D), ConvertArcSegment3D);
        dictionary2.Add(typeof(CrossSectionComponent), ConvertCrossSectionComponent);
        dictionary2.Add(typeof(CrossSectionParameter), ConvertCrossSectionParameter);
        dictionary2.Add(typeof(ReinforcedCrossSection), ConvertReinforcedCrossSection);
        dictionary2.Add(typeof(PolyLine2D), ConvertPolyline2D);
        dictionary2.Add(typeof(Polygon2D), ConvertPolygon2D);
        dictionary2.Add(typeof(LineSegment2D), ConvertLineSegment2D);
        dictionary2.Add(typeof(ArcSegment2D), ConvertArcSegment2D);
        dictionary2.Add(typeof(Element1D), ConvertElement1D);
        dictionary2.Add(typeof(Member1D), ConvertMember1D);
        dictionary2.Add(typeof(PointOnLine3D), ConvertPointOnLine3D);
        dictionary2.Add(typeof(PointLoadOnLine), ConvertPointLoadOnLine);
        dictionary2.Add(typeof(StrainLoadOnLine), ConvertStrainLoadOnLine);
        // Each line-load kind is its own key. A lookup by a load's runtime Type returns only the
        // entry for that exact type, so these loads do not fall back to the LoadOnLine handler.
        dictionary2.Add(typeof(LoadOnLine), ConvertLoadOnLine);
        dictionary2.Add(typeof(TemperatureLoadOnLine), ConvertTemperatureLoadOnLine);
        dictionary2.Add(typeof(TemperatureCurve2D), ConvertTemperatureCurve2D);
        // The material conversion entries cover the same variants as the creator entries above. A
        // new code variant therefore needs a key in both tables to be handled in both stages.
        dictionary2.Add(typeof(MatSteelEc2), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelAISC), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelAUS), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelCHN), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelCISC), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelRUS), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelHKG), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatSteelIND), ConvertSteelMaterial);
        dictionary2.Add(typeof(MatConcreteEc2), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatConcreteACI), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatConcreteAUS), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatConcreteSIA), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatConcreteRUS), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatConcreteIND), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatConcreteHKG), ConvertConcreteMaterial);
        dictionary2.Add(typeof(MatWeldingAISC), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingAUS), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingCHN), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingCISC), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingEc2), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingHKG), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingIS), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatWeldingRUS), ConvertWeldingMaterial);
        dictionary2.Add(typeof(MatReinforcementACI), ConvertReinforcementMaterial);
        dictionary2.Add(typeof(MatReinforcementEc2), ConvertReinforcementMaterial);
        dictionary2.Add(typeof(CombiInputEC), ConvertCombiInputEC);
        dictionary2.Add(typeof(CrossSectionThermalAttribute), ConvertCssThermalAttribute);
        dictionary2.Add(typeof(InitialImperfectionOfPoint), ConvertInitialImperfectionOfPoint);
        dictionary2.Add(typeof(CrossSectionCreepCoefficientAttribute), ConvertCssCreepAttribute);
        dictionary2.Add(typeof(ConnectionPoint), ConvertConnectionPoint);
        dictionary2.Add(typeof(ProjectData), ConvertProjectData);
        dictionary2.Add(typeof(SubStructure), ConvertSubStructure);
        dictionary2.Add(typeof(DesignMember), ConvertDesignMember);
        userConversions = dictionary2;
        // Data checks are registered only for the Ec2 concrete, reinforcement and steel materials,
        // for TemperatureLoadOnLine and for Region3D. Other types have no entry here.
        Dictionary<Type, CheckDataFunc> dictionary3 = new Dictionary<Type, CheckDataFunc>();
        dictionary3.Add(typeof(MatConcreteEc2), CheckDataMatConcreteEc2);
        dictionary3.Add(typeof(MatReinforcementEc2), CheckDataMatReinforcementEc2);
        dictionary3.Add(typeof(MatSteelEc2), CheckDataMatSteelEc2);
        dictionary3.Add(typeof(TemperatureLoadOnLine), CheckDataTemperatureLoadOnLine);
        dictionary3.Add(typeof(Region3D), CheckDataRegion3D);
        // Stores the check table.
        checkData = dictionary3;
        // These entries go through the field after it was assigned. It refers to the same
        // dictionary, so they land in the same conversion table, and any key already added above
        // would throw here.
        userConversions.Add(typeof(StandardCheckSection), ConvertConcreteStandardCheckSection);
        userConversions.Add(typeof(StagedCheckSection), ConvertConcreteStagedCheckSection);
        userConversions.Add(typeof(ConcreteMemberDataEc2), ConvertConcreteMemberDataEc2);
        userConversions.Add(typeof(RebarShape), ConvertRebarShape);
        userConversions.Add(typeof(RebarGeneral), ConvertRebarGeneral);
        userConversions.Add(typeof(RebarSingle), ConvertRebarSingle);
        userConversions.Add(typeof(RebarStirrups), ConvertRebarStirrups);
        // Post-creation editors exist only for the AISC, CISC, HKG and RUS welding materials, each
        // with its own method. The AUS, CHN, Ec2 and IS welding variants have no editor entry.
        Dictionary<Type, UserPostCreationEditDataFunc> dictionary4 = new Dictionary<Type, UserPostCreationEditDataFunc>();
        dictionary4.Add(typeof(MatWeldingAISC), MatWeldingEditorAISC);
        dictionary4.Add(typeof(MatWeldingCISC), MatWeldingEditorCISC);
        dictionary4.Add(typeof(MatWeldingHKG), MatWeldingEditorHKG);
        dictionary4.Add(typeof(MatWeldingRUS), MatWeldingEditorRUS);
        // Stores the editor table, which is the last of the four fields set.
        userPostCreationEditors = dictionary4;
    }
}
}
