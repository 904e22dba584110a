/*
 * Defines the property form for a tongue plate connection operation and converts between the
 * form's stored values and a TonguePlateData record. CreateMyDefine declares the properties and
 * their defaults. InitializeOperation fills sizes from the connected beams and then calls
 * CleanUpDefaultValues, which sets materials, plate thicknesses and weld sizes; on a cleanup pass
 * it also rounds those of plates already in the model. MyValidate hides properties based on the
 * connection target, tongue type, alignment and connection type, sets selection filters and
 * rejects invalid input. FromCM and ToCM copy values in both directions through the same integer
 * property ids, and they pass the plate, weld and bolt sections to three static sub-library
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using CI.ApplicationSettings.Preferences.WeldSize;
using CI.Common;
using ConModeler;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.Properties;
using CI;
using CI.Mathematics;
using CI.Math;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Connection;
using GALVENO.StructModel.Libraries.Material;
using CI.ApplicationSettings.PreDesign;
using CI.SectionDB.PrimaryData;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.Templates;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Validation;
using SyneLin.ConnectionPresenter;
using SyneLin.Models;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using System.Windows.Media.Media3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using SyneLin.Common;
using SyneLin.Connections.Tools.Welding;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Editor command for the tongue plate operation; the values of its properties are stored in
    /// LibItemData under integer ids and mapped to and from TonguePlateData.
    /// </summary>
    [Guid("D6E74E67-A252-4bf9-8148-7C115CB1ADF5")]
    public class TonguePlateLibCmd2 : LibCommandItem<TonguePlateData>
    {
        /// <summary>
        /// Each member is cast to int and used as a property id in LibItemData, and plateEnums
        /// picks a range of members by position. Reordering or inserting members would therefore
        /// move stored values to different properties and change which fields plateEnums hides.
        /// </summary>
        public enum myID
        {
            MainGroup,
            ConnectedMember,
            ConnectedTo,
            Plate,
            Member,
            MemberPlate,
            PlateGroup,
            PlateBottomObjType,
            PlateBottomBeam,
            PlateBottomPlate,
            PlateSideObjType,
            PlateSideBeam,
            PlateSidePlate,
            PlateMaterial,
            PlateThickness,
            PlateWidth,
            PlateHeight,
            PlatePositionX,
            PlateAngle,
            PlateShapeCode,
            PlateShapeParam1,
            PlateShapeParam2,
            ConnectionGroup,
            ConnectionXposition,
            ConnectionTongueLength,
            ConnectionTongueWidth,
            ConnectionTongueExcentricity,
            ConnectionAlignment,
            ConnectionTongueType,
            ConnectionOverlap,
            ConnectionLidThickness,
            ConnectionLidOffsets,
            ConnectionLidShape,
            ConnectionType,
            InsideWeldLength,
            Version,
            WeldDataPlate,
            WeldDataLid,
            WeldDataTonguePlate,
            GussetPlateData,
            LidPlateData,
            WeldGroup,
            RemainingPart,
            R1Entity,
            R2Entity
        };

        /// <summary>
        /// Property ids outside the myID range. This class reads and writes them as a tongue weld
        /// (105), a material selection (150), a tongue plate thickness (151) and a bolt position
        /// group (409), next to the properties it declares itself.
        /// </summary>
        private const int tonguePlateWeldId = 105;
        private const int tonguePlateMaterialId = 150;
        private const int tonguePlateThicknessId = 151;
        private const int boltsPositionsId = 409;

        /// <summary>
        /// After the base constructor runs, the units provider is created here only if it is still
        /// null, because MyValidate needs it to check plate thicknesses.
        /// </summary>
        public TonguePlateLibCmd2(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {


            if (myUnitsProvider == null)
            {
                myUnitsProvider = new UnitsProvider();
            }
        }

        /// <summary>
        /// These sub-library helpers are static, so one instance of each serves every command
        /// object of this type. Their AddMyDefine, MyValidate, FromCM and ToCM calls add and handle
        /// their own block of properties inside the same LibItemData.
        /// </summary>
        private static readonly PlateDataSubLib basicPlateData = new PlateDataSubLib();
        private static readonly WeldSubLibCmd weldData = new WeldSubLibCmd();

        /// <summary>
        /// The bolt section is built for the Contravent polar input type with a second argument of
        /// 0. CreateMyDefine, MyValidate, FromCM and ToCM all go through this one instance.
        /// </summary>
        private static readonly ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.Contravent, 0);


        /// <summary>
        /// Takes the 16 members after the first six, from PlateGroup through PlateShapeParam2.
        /// MyValidate hides this whole gusset-plate block at once when the tongue connects to the
        /// connected member or to plates of a beam.
        /// </summary>
        private static readonly myID[] plateEnums =
            Enum.GetValues(typeof(myID)).Cast<myID>().Skip(6).Take(16).ToArray();

      

        /// <summary>
        /// Declares the groups, fields, defaults and units of the form in the order the calls are
        /// made. Defaults come from DefaultSizeHelper under the active rounding preference, so
        /// metric and imperial projects get different starting sizes.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // Stored wizard settings are used only if they exist and match the current design
            // code. Otherwise defaults for the current code are built. Without connection data the
            // settings become null and are passed that way to the weld material lookup.
            DataContract.WizardSettings wizardSettings = SettingsStorage.ReadData<DataContract.WizardSettings>();

            // mmAnd1deciDigit is the fallback rounding when no context data is available;
            // otherwise the context's own rounding replaces it.
            PreferredRounding preferredRounding = PreferredRounding.mmAnd1deciDigit;
            if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
            {
                CodeType currentDesignCode = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wizardSettings == null || currentDesignCode != wizardSettings.DesignCode)
                {
                    wizardSettings = DataContract.WizardSettings.Default(currentDesignCode);
                }
                preferredRounding = myContextProvider.ActualContext.Rounding;
            }
            else
            {
                wizardSettings = null;
            }

            var culture = System.Globalization.CultureInfo.InvariantCulture;

            // This default gap seeds the bolt number group further down. The lid offset string is
            // the rounded 0.01 default converted to millimetres with one decimal in invariant
            // culture: if the helper returns 0.01, the text is "10.0".
            double plateDefGap = DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding);
            string lidOffset = (DefaultSizeHelper.GetClosestDefaultSize(0.01, preferredRounding) * 1000).ToString("F1", culture);

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_TonguePlateHeader, string.Empty);
            def.AddObject((int)myID.ConnectedMember, Resources.Member, Resources.Tongue_ConnectedMemberTT, new SelectOpCmdProp());
            // The remaining-part choice is declared here, but MyValidate always hides it.
            def.AddEnum<AddedMemberPartCode>((int)myID.RemainingPart, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.A, LibCmdDefines.AddedMemberPartPlusMininusDefine);
            def.AddEnum<ConnectedToType>((int)myID.ConnectedTo, Resources.ConnectedTo, Resources.Tongue_ConnectedToTT, ConnectedToType.OtherPlates, LibCmdDefines.DefConnectedToNN2xEFList);
            def.AddObject((int)myID.Plate, Resources.Guss_Plates, Resources.Guss_PlatesTT, new SelectOpCmdProp());
            def.AddObject((int)myID.Member, Resources.Guss_Members, Resources.Guss_MembersTT, new SelectOpCmdProp());
            def.AddObject((int)myID.MemberPlate, Resources.Guss_MemberPlates, Resources.Guss_MemberPlatesTT, new SelectOpCmdProp());
            def.AddGroupe((int)myID.PlateGroup, Resources.Tongue_NewGussetPlate, string.Empty);

            // The bottom and side object type enums, plus their separate beam and plate pickers,
            // are always hidden by MyValidate. The selections that are actually used are R1Entity
            // and R2Entity below.
            def.AddEnum((int)myID.PlateBottomObjType, Resources.Guss_BottomObjType, Resources.Guss_BottomObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
            def.AddObject((int)myID.PlateBottomBeam, Resources.Guss_BottomObject, Resources.Guss_BottomObjectTT, new SelectOpCmdProp());
            def.AddObject((int)myID.PlateBottomPlate, Resources.Guss_BottomObject, Resources.Guss_BottomObjectTT, new SelectOpCmdProp());

            def.AddEnum((int)myID.PlateSideObjType, Resources.Guss_SideObjType, Resources.Guss_SideObjTypeTT, RequiredPartType.None, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
            def.AddObject((int)myID.PlateSideBeam, Resources.Guss_SideObject, Resources.Guss_SideObjectTT, new SelectOpCmdProp());
            def.AddObject((int)myID.PlateSidePlate, Resources.Guss_SideObject, Resources.Guss_SideObjectTT, new SelectOpCmdProp());

            // R1Entity and R2Entity are pickers with a filter switch. They start on Beam and None
            // respectively, and the list of part types they can switch between is serialized into
            // the definition as binary.
            def.AddObject((int)myID.R1Entity, Resources.Guss_BottomObject, Resources.Guss_BottomObjTypeTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit.NoUnit, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            def.AddObject((int)myID.R2Entity, Resources.Guss_SideObject, Resources.Guss_SideObjTypeTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.None }, true, TypeUnit.NoUnit, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

            // The material picker accepts only steel. CleanUpDefaultValues later overwrites its
            // MatId from the model.
            def.AddObject((int)myID.PlateMaterial, Resources.MaterialCaption, Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp() { Filter = MaterialType.Steel, DefaultValue = true });
            def.AddObject((int)myID.PlateThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.ResultDim1D);

            def.AddDouble((int)myID.PlateWidth, Resources.Cmd_Width, Resources.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, preferredRounding), TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.PlateHeight, Resources.Cmd_Depth, Resources.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.15, preferredRounding), TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.PlatePositionX, Resources.Guss_ShiftingCaption, Resources.Guss_ShiftingTT, 0, TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.PlateAngle, Resources.Cmd_Beam_Rotation, Resources.Tongue_InclinationTT, 0, TypeUnit.Angle);
            def.AddEnum((int)myID.PlateShapeCode, Resources.ShapeCaption, Resources.Guss_PltShapeTT, PlateShapeCode.Rectangular, LibCmdDefines.PlateShapeCodeDefine);
            def.AddDouble((int)myID.PlateShapeParam1, Resources.Cmd_Dimension_D1, Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.PlateShapeParam2, Resources.Cmd_Dimension_D2, Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.ResultDim1D);

            def.AddGroupe((int)myID.ConnectionGroup, Resources.Guss_Connection, string.Empty);
            def.AddDouble((int)myID.ConnectionXposition, Resources.Cmd_PositionX, Resources.Guss_GapTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, preferredRounding), TypeUnit.ResultDim1D);

            // The plate sub-library adds its own properties for the Tongue part type here, between
            // the X position and the alignment field, and FromCM and ToCM later handle them.
            basicPlateData.AddMyDefine(def, SyneLin.Connections.Data.PlateEditor.PartType.Tongue, myContextProvider.ActualContext, myUnitsProvider);
            def.AddEnum((int)myID.ConnectionAlignment, Resources.Guss_Alignment, Resources.Tongue_AlignmentTT, PositionCode.Centre, LibCmdDefines.FrontRearCentreDefine);

            def.AddEnum((int)myID.ConnectionTongueType, Resources.TypeCaption, Resources.Tongue_TypeTT, TongueType.Simplified, LibCmdDefines.TongueTypeDefine);
            def.AddDouble((int)myID.ConnectionTongueLength, Resources.Tongue_Length, Resources.Tongue_LengthTT, DefaultSizeHelper.GetClosestDefaultSize(0.15, preferredRounding), TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.ConnectionTongueWidth, Resources.Tongue_Width, Resources.Tongue_WidthTT, 0, TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.ConnectionOverlap, Resources.Tongue_Overlap, Resources.Tongue_OverlapTT, DefaultSizeHelper.GetClosestDefaultSize(0.1, preferredRounding), TypeUnit.ResultDim1D);
            def.AddDouble((int)myID.ConnectionTongueExcentricity, Resources.Tongue_Excentricity, Resources.Tongue_ExcentricityTT, 0, TypeUnit.ResultDim1D);
            def.AddObject((int)myID.ConnectionLidThickness, Resources.Tongue_LidThickness, Resources.Tongue_LidThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.ResultDim1D);
            // The lid offsets are kept as text that a view-side converter with a factor of 1000
            // turns into values. MyValidate checks the syntax with DataHelper.ParseToOffset only
            // for Simplified tongues.
            def.AddString((int)myID.ConnectionLidOffsets, Resources.Tongue_LidOffsets, Resources.Tongue_LidOffsetsTT, lidOffset, TypeUnit.ResultDim1D, "ConModeler ConModeler.ConnectionPlugIn.View.OffsetStringConverter1000", "default");
            def.AddEnum((int)myID.ConnectionLidShape, Resources.Tongue_LidShape, Resources.Tongue_LidShapeTT, PlateShapeCode.Rectangular, LibCmdDefines.ShapeCodeRectCircleDefine);
            def.AddEnum((int)myID.ConnectionType, Resources.ConnectionType, Resources.Tongue_PlateConnectionTypeTT, ConnectionType.Bolted, LibCmdDefines.DefConnectionTypeBoltWeld);

            def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup, String.Empty);
            // A single default weld material, taken from the wizard settings and the context, is
            // shared by the three weld properties below.
            var weldMaterial = WeldSubLibCmd.GetDefaultWeldMaterial(wizardSettings, myContextProvider.ActualContext);

            // All three weld properties start with size 0. CleanUpDefaultValues replaces the sizes
            // with model-based or default values; the fillet or butt type chosen here is kept.
            def.AddObject((int)myID.WeldDataPlate, Resources.PlateCaption, Resources.GussetWeldTT,
                new WeldDataCmdProp()
                {
                    WeldType = WeldTypeCode.Fillet,
                    Size = 0,
                    Material = weldMaterial
                });
            def.AddObject((int)myID.WeldDataLid, Resources.LidWeldCaption, Resources.LidWeldTT,
                new WeldDataCmdProp()
                {
                    WeldType = WeldTypeCode.Butt,
                    Size = 0,
                    Material = weldMaterial
                });
            def.AddObject((int)myID.WeldDataTonguePlate, Resources.TonguePlateWeldCaption, Resources.TongueWeldTT,
                new WeldDataCmdProp()
                {
                    WeldType = WeldTypeCode.Butt,
                    Size = 0,
                    Material = weldMaterial
                });

            def.AddDouble((int)myID.InsideWeldLength, Resources.InsideWeldLength, Resources.Tongue_InsideWeldLengthTT, 0, TypeUnit.ResultDim1D);

            // The weld sub-library adds its butt-weld block for the tongue-to-plate weld.
            // MyValidate shows or hides it depending on alignment and connection type.
            weldData.AddMyDefine(def, WeldTypeCode.Butt, Resources.Tongue_WeldTongue_Plate, Resources.TongueToPlateWeldTT, true, myContextProvider.ActualContext);
            // Declares hex bolts with row positions, a datum depth of 0 and one number group equal
            // to the default gap. InitializeOperation later overwrites property 409 with 0.05 (or
            // 0.0508 in inches).
            boltsData3.AddMyDefine(def,
                Fastener.HexBolt,
                preferredRounding,
                ConnectorsSubLibCmd3.HeaderType.RowsPositions,
                datumDepths: NumberGroups.Create(0),
                numbersGroupValue: NumberGroups.Create(plateDefGap)
                );

            // Plate-editor data for the gusset and lid starts with no operations and no edges.
            // MyValidate hides both entries, and FromCM and ToCM carry them through ShapeData.
            def.AddObject((int)myID.GussetPlateData, Resources.PlateEditor, String.Empty, new PlateEditorData() { PartType = SyneLin.Connections.Data.PlateEditor.PartType.GussetPlate, Operations = new List<object>(), CountEdge = 0, IsWeldEdge = false });
            def.AddObject((int)myID.LidPlateData, Resources.PlateEditor, String.Empty, new PlateEditorData() { PartType = SyneLin.Connections.Data.PlateEditor.PartType.Lid, Operations = new List<object>(), CountEdge = 0, IsWeldEdge = false });

            // Version starts at 0 and is hidden; VersionUpdate does not change it.
            def.AddInt((int)myID.Version, string.Empty, string.Empty, 0);
        }

        /// <summary>
        /// Chooses steel materials, plate thicknesses and weld sizes and writes them into libData.
        /// If cleanup is true, it also looks up the operation's existing gusset plate, tongue and
        /// cap in the model, rounds their thicknesses up to the settings' precision, writes those
        /// back to the plates and resizes their welds. If cleanup is false, fixed defaults are
        /// written.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract conData = null;
            if (context != null)
            {
                conData = context.DataWs;
            }

            // Only the inches rounding preference switches to the imperial defaults; any other
            // preference uses the metric ones.
            bool isInch = (pDSettings.PreferredRounding == PreferredRounding.inches);
            var currentOperationId = GetOperationID(libData);

            // Beams that belong to the current operation. Main and added members are looked up
            // only among these.
            var connectedBeams = context.ConnectionModel.Beams.Values.Where(
                b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            var connectedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);

            //
            // Beam with given OperationId
            //

            var mainMemberPlate = connectedBeams.Find(b => b.OperationId == connectedMember.ActualId)?.Plates.Values.FirstOrDefault();

            //
            // Find any another connected beam (end or continuous).
            //

            var beam2 = connectedBeams.FirstOrDefault(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId) && !b.IsTimberSection());
            // The material source is the first plate of the first non-timber beam of the
            // operation. If there is none, it falls back to the first steel plate anywhere in the
            // model.
            var mainMemberContinuousPlate = beam2?.Plates.Values.FirstOrDefault();

            if (mainMemberContinuousPlate == null)
            {
                mainMemberContinuousPlate = context.ConnectionModel?.AllPlates?.Values?.FirstOrDefault(p => p.Material is IMatSteel);
            }

            // The material comes first from the main member's plate, then from the fallback plate.
            // If neither is steel, the first steel material of the project is used; if the project
            // has none, the stored MatId is kept unchanged.
            MaterialData steelMaterial = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == MaterialType.Steel);
            IMatSteel matSteel = (mainMemberPlate?.Material as IMatSteel) ?? (mainMemberContinuousPlate?.Material as IMatSteel);

            if (matSteel == null)
            {
                var matOp = libData.ReadObject<MatOpCmdProp>(tonguePlateMaterialId);
                matOp.MatId = steelMaterial?.IdMprl?.Id ?? matOp.MatId;
                libData.WriteObject(tonguePlateMaterialId, matOp);
            }
            else
                libData?.WriteMaterial(matSteel, tonguePlateMaterialId);

            //
            //Additional member
            //
            IPlate addedMemberPlate = null;
            // The added member's plate is looked up by its selected part type: among the
            // operation's beams for Beam, or among all plates for Plate. With None it stays null
            // and the material falls back to the main member's continuous plate.
            var addedMember = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
            if (addedMember.PartType == RequiredPartType.Beam)
            {
                addedMemberPlate = connectedBeams.Find(b => b.OperationId == addedMember.ActualId)?.Plates?.Values?.FirstOrDefault();
            }
            else if (addedMember.PartType == RequiredPartType.Plate)
            {
                addedMemberPlate = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(b => b.OperationId == addedMember.ActualId);
            }

            var addedMemberSteelMaterial =
                (addedMemberPlate?.Material as IMatSteel) ?? (mainMemberContinuousPlate?.Material as IMatSteel);

            if (addedMemberSteelMaterial == null)
            {
                var matOp = libData.ReadObject<MatOpCmdProp>((int)myID.PlateMaterial);
                matOp.MatId = steelMaterial?.IdMprl?.Id ?? matOp.MatId;
                libData.WriteObject((int)myID.PlateMaterial, matOp);
            }
            else
                libData?.WriteMaterial(addedMemberSteelMaterial, (int)myID.PlateMaterial);


            // Defaults used when cleanup is false, or for parts missing on a cleanup pass:
            // thickness 0.01 (0.0127 in inches) and weld size 0.004 (0.00635 in inches).
            var def = isInch ? 0.0127 : 0.01;
            double plate3Thickness;
            double plate2Thickness;

            double plate1Thickness = plate2Thickness = plate3Thickness = def;

            var weldSize = isInch ? 0.00635 : 0.004;
            double capWeldSize = weldSize;
            double tp_to_gp_wSize = weldSize;
            double tp_to_cap_wSize = weldSize;
            double gp_wSize = weldSize;

            IPlate gussetPlate = null;
            IPlate tonguePlate = null;
            IPlate lid = null;


            // On a cleanup pass, a missing plate or one with zero thickness gets 0.012 (0.0127 in
            // inches) instead of the 0.01 default above.
            if (cleanup)
            {
                gussetPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p =>
                    p.OperationId == currentOperationId &&
                    p.PartType == GALVENO.StructModel.Libraries.Connection.PartType.GussetPlate);

                // The gusset plate is found by operation id and the GussetPlate part type. Its
                // thickness is rounded with mode "up" to PrecisionRoundingPltThickness and then
                // assigned back to the model plate, so libData and the model agree.
                plate1Thickness = (gussetPlate != null && gussetPlate.Thickness != 0.0)
                    ? CI.Mathematics.Rounding.Mround2(gussetPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")
                    : (isInch ? 0.0127 : 0.012);

                if (gussetPlate != null)
                {
                    gussetPlate.Thickness = plate1Thickness;

                    // Only the weld list from the returned tuple is used. All of its welds get the
                    // single size computed by CalculateCleanUpWeldSize.
                    var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, gussetPlate, true).Item1;
                    (gp_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                    welds?.ForEach(w => w.Size = gp_wSize);
                }

                tonguePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == GALVENO.StructModel.Libraries.Connection.PartType.Tongue);

                plate2Thickness = (tonguePlate != null && tonguePlate.Thickness != 0.0)
                    ? CI.Mathematics.Rounding.Mround2(tonguePlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")
                    : (isInch ? 0.0127 : 0.012);

                if (tonguePlate != null)
                {
                    tonguePlate.Thickness = plate2Thickness;

                    var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, tonguePlate, true).Item1;

                    // Tongue welds are split into welds touching a gusset plate and welds touching
                    // a cap. If no weld touches a cap, every weld that does not touch a gusset
                    // plate counts as a cap weld. Each group then gets its own computed size.
                    if (welds.Any())
                    {
                        var welds_tp_to_gp = welds?.Where(w => (w.ConnectedParts.Any(p => p is IPlate ep && ep.PartType == GALVENO.StructModel.Libraries.Connection.PartType.GussetPlate)));
                        var welds_tp_to_cap = welds?.Where(w => (w.ConnectedParts.Any(p => p is IPlate ep && ep.PartType == GALVENO.StructModel.Libraries.Connection.PartType.Cap)));

                        if (!welds_tp_to_cap.Any())
                        {
                            welds_tp_to_cap = welds.Except(welds_tp_to_gp);
                        }

                        (tp_to_cap_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds_tp_to_cap);
                        welds_tp_to_cap?.ForEach(w => w.Size = tp_to_cap_wSize);

                        (tp_to_gp_wSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds_tp_to_gp);
                        welds_tp_to_gp?.ForEach(w => w.Size = tp_to_gp_wSize);
                    }
                }


                // The lid is the operation's plate with the Cap part type. It gets the same
                // round-up and weld resizing as the other plates.
                lid = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == GALVENO.StructModel.Libraries.Connection.PartType.Cap);
                plate3Thickness = (lid != null && lid.Thickness != 0.0)
                    ? CI.Mathematics.Rounding.Mround2(lid.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")
                    : (isInch ? 0.0127 : 0.012);

                if (lid != null)
                {
                    lid.Thickness = plate3Thickness;
                    var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, lid, true).Item1;
                    (capWeldSize, _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                    welds?.ForEach(w => w.Size = capWeldSize);
                }
            }

            // The stored weld types are read first so that the writes below change only the size
            // and keep the fillet or butt choice.
            var weld_1 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate);
            var weld_2 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlate);
            var weld_3 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataLid);
            var weld_4 = libData.ReadObject<WeldDataCmdProp>(tonguePlateWeldId);


            // The lid, gusset and tongue thicknesses go to ConnectionLidThickness, PlateThickness
            // and id 151.
            libData.WritePlateThickness(plate3Thickness, (int)myID.ConnectionLidThickness);
            libData.WritePlateThickness(plate1Thickness, (int)myID.PlateThickness);
            libData.WritePlateThickness(plate2Thickness, tonguePlateThicknessId);

            // WeldDataTonguePlate gets the tongue-to-cap size and id 105 gets the tongue-to-gusset
            // size, matching the two Tongue entries in GetPropertyMap.
            libData.WriteWeld(weld_1.WeldType, gp_wSize, conData, (int)myID.WeldDataPlate);
            libData.WriteWeld(weld_2.WeldType, tp_to_cap_wSize, conData, (int)myID.WeldDataTonguePlate);
            libData.WriteWeld(weld_3.WeldType, capWeldSize, conData, (int)myID.WeldDataLid);
            libData.WriteWeld(weld_4.WeldType, tp_to_gp_wSize, conData, tonguePlateWeldId);
        }

        /// <summary>
        /// Seeds a new operation from the model. It picks the connected member and the beam below
        /// it, derives the tongue width and connection X position from their section heights and
        /// directions, writes fixed metric or imperial sizes, and then calls CleanUpDefaultValues
        /// without cleanup so materials, thicknesses and welds get defaults.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            bool isInch = (pDSettings.PreferredRounding == PreferredRounding.inches);

            (double coordsRounding, double offsetRounding, double atgRounding, double toleranceRounding) = InitializeOperationTools.GetRoundings(pDSettings);
            var currentOperationId = GetOperationID(libData);

            //Connected member is one connected beam.
            //If operation has multiple beams, use end member. If beam members not found, use simply a first connected member.
            IConnectedBeam firstConnected = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);
            // An ended beam is preferred as the connected member, and a continuous beam is used if
            // there is no ended one. If neither exists, ConnectedMember is not written and h1
            // stays 0.
            IConnectedBeam firstEnded = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, useOnlyRCBoltModel: true);
            IConnectedBeam connectedMember = firstEnded ?? firstConnected;

            double h1 = 0.0;
            bool isTube = false;

            if (connectedMember != null)
            {
                var selectOpId = new SelectOpCmdProp() { ActualId = connectedMember.OperationId };
                libData.WriteObject((int)myID.ConnectedMember, selectOpId);

                // h1 is the bounding height of the connected member's cross-section and later
                // becomes the default tongue width; a tube member also switches the lid shape to
                // circular.
                h1 = connectedMember.CrossSection.Bounds.Height;
                isTube = connectedMember.IsTube();
            }

            // The bottom beam is the first continuous beam. Otherwise it is an ended beam other
            // than the connected member, and as a last resort the connected member itself.
            IConnectedBeam endedBeam = firstConnected ?? InitializeOperationTools.GetEndedBeams(context.ConnectionModel, currentOperationId).FirstOrDefault(b => b != connectedMember) ?? connectedMember;
            double h23 = 0.0;

            // 90.0 stays in place when there is no bottom beam or no connected member. For
            // example, with a bottom beam 0.3 high and no connected member, X = (0.12 + 0.15) / 90
            // = 0.003 before rounding.
            double distance = 90.0;
            if (endedBeam != null)
            {
                var selectOpId = new SelectOpCmdProp() { ActualId = endedBeam.OperationId };
                libData.WriteObject((int)myID.PlateBottomBeam, selectOpId);

                h23 = endedBeam.CrossSection.Bounds.Height;

                if (connectedMember != null)
                {
                    // Both directions toward the connection are normalized so that the dot product
                    // is the cosine of the angle between them.
                    Vector3D a1 = connectedMember.GetToConnectionDir().Direction;
                    a1.Normalize();
                    Vector3D a2 = endedBeam.GetToConnectionDir().Direction;
                    a2.Normalize();

                    double dot = Vector3D.DotProduct(a1, a2);
                    // sqrt(1 - dot²) is the sine of that angle; Max(0, …) keeps rounding error
                    // from producing a negative root. Perpendicular beams give dot 0 and distance
                    // 1; beams 30° apart give dot ≈ 0.866 and distance 0.5.
                    distance = Math.Sqrt(Math.Max(0.0, 1.0 - dot * dot));

                    // Nearly parallel beams would make the distance close to zero and the X
                    // position huge, so it is clamped at 0.1. This caps X at ten times the
                    // numerator.
                    if (distance < 0.1)
                        distance = 0.1;
                }
            }

            libData.WriteDouble((int)myID.PlateWidth, isInch ? 0.254 : 0.25);
            libData.WriteDouble((int)myID.PlateHeight, isInch ? 0.1016 : 0.11);
            // X = (0.12 + h23/2) / distance, then rounded to the coordinate rounding. Example: a
            // 0.3 high bottom beam perpendicular to the member gives 0.27; the same beam at 30°
            // gives 0.54.
            libData.WriteDouble((int)myID.ConnectionXposition, CI.Mathematics.Rounding.Mround2(((isInch ? 0.12065 : 0.12) + h23 / 2) / distance, coordsRounding, ""));
            libData.WriteDouble((int)myID.ConnectionTongueLength, isInch ? 0.1016 : 0.11);
            // The tongue width defaults to the connected member's section height, rounded; without
            // a member it is 0.
            libData.WriteDouble((int)myID.ConnectionTongueWidth, CI.Mathematics.Rounding.Mround2(h1, coordsRounding, ""));

            libData.WriteEnum((int)myID.ConnectionLidShape, isTube ? PlateShapeCode.CircularWithReturn : PlateShapeCode.Rectangular);
            // The connection type follows the project's manufacturing preference. For a Beams
            // target, MyValidate later turns Welded back into Bolted.
            libData.WriteEnum((int)myID.ConnectionType, pDSettings.ManufacturingPreference);
            libData.WriteDouble((int)myID.ConnectionOverlap, isInch ? 0.1016 : 0.1);
            // The lid offset text is the default in millimetres: "10.0" metric, "12.7" in inches
            // (0.0127 × 1000).
            libData.WriteString((int)myID.ConnectionLidOffsets, ((isInch ? 0.0127 : 0.01) * 1000).ToString("F1", CultureInfo.InvariantCulture));
            // Property 409 gets one bolt position group of 0.05 (0.0508 in inches), replacing the
            // gap-based default from CreateMyDefine.
            libData.WriteObject(boltsPositionsId, NumberGroups.Create(isInch ? 0.0508 : 0.05));

            // Called with cleanup false so that only defaults and materials are written and the
            // model's plates and welds are left as they are.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Fills ret with hidden properties, selection filters and either an error message or the
        /// validated data. It returns false at the first failing check: weld data, plate data,
        /// plate thickness, lid offset syntax, overlap, inside weld length or lid thickness. Hiding
        /// follows the connection target, tongue type, alignment and connection type.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            bool isReadOnly = false;

            // A true entry in UnVisibility marks a property as hidden. Version, both plate-editor
            // entries and the angle are never shown.
            ret.UnVisibility.Add((int)myID.Version, true);
            ret.UnVisibility.Add((int)myID.GussetPlateData, true);
            ret.UnVisibility.Add((int)myID.LidPlateData, true);
            ret.UnVisibility.Add((int)myID.PlateAngle, true);
            // The weld block is validated here first, and its result is not used at this point.
            // The welded branch below validates it again and acts on the error.
            weldData.MyValidate(initialize, data, context, ret, ref isReadOnly);

            var currentOperationId = GetOperationID(data);

            var entity = data.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);

            List<SelectOpCmdProp> defSelectOpCmdProps = new List<SelectOpCmdProp>();
            defSelectOpCmdProps.AddRange(LibCmdTools.GetAddedMembers(context));
            defSelectOpCmdProps.AddRange(LibCmdTools.GetRigidSupportMemberItemsToExcludeFromFilter(context));
            // The connected-member picker is filtered for beams of this operation. Added members
            // and rigid-support items are passed in as the items to exclude from the filter.
            LibCmdTools.SetFilterForBeam<SelectOpCmdProp>(data, context, currentOperationId, ret, entity, (int)myID.ConnectedMember, true, defSelectOpCmdProps);

            ret.UnVisibility[(int)myID.RemainingPart] = true;

            // Simplified and Cut tongues hide overlap and inside weld length. Every other type
            // hides the lid thickness, offsets, shape and lid weld, and Retraced also hides the
            // inside weld length.
            TongueType tongueType = data.ReadEnum<TongueType>((int)myID.ConnectionTongueType);
            if (tongueType == TongueType.Simplified || tongueType == TongueType.Cut)
            {
                ret.UnVisibility.Add((int)myID.ConnectionOverlap, true);
                ret.UnVisibility.Add((int)myID.InsideWeldLength, true);
            }
            else
            {
                ret.UnVisibility.Add((int)myID.ConnectionLidThickness, true);
                ret.UnVisibility.Add((int)myID.ConnectionLidOffsets, true);
                ret.UnVisibility.Add((int)myID.ConnectionLidShape, true);
                if (tongueType == TongueType.Retraced)
                {
                    ret.UnVisibility.Add((int)myID.InsideWeldLength, true);
                }

                ret.UnVisibility.Add((int)myID.WeldDataLid, true);
            }

            ret.UnVisibility[(int)myID.PlateAngle] = true;

            // Negative-volume items are left out of the R1/R2 beam filters. The plate filters use
            // only plates that are not negative.
            List<SelectOpCmdProp> menuItemsToFilteredOutPlates = new List<SelectOpCmdProp>(LibCmdTools.GetNegativeVolumeItemsToExcludeFromFilter(context));
            List<IPlate> allPlatesWithout2DPlates =
                context.ConnectionModel.Parts.Values.OfType<IPlate>().Where(x => !x.IsNegative()).ToList();

            // The gusset-plate fields depend on the target. OtherPlates and Beams show the R1/R2
            // pickers and the plate sizes; ConnectedMember and Plates hide the whole plateEnums
            // block and pick an existing plate instead.
            var connectedTo = data.ReadEnum<ConnectedToType>((int)myID.ConnectedTo);
            switch (connectedTo)
            {
                case ConnectedToType.OtherPlates:
                case ConnectedToType.Beams:
                    ret.UnVisibility.Add((int)myID.Plate, true);
                    ret.UnVisibility.Add((int)myID.Member, true);
                    ret.UnVisibility.Add((int)myID.MemberPlate, true);

                    // The separate bottom/side type and object fields are hidden in every case
                    // here; R1Entity and R2Entity take their place.
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomObjType, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateBottomBeam, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSideObjType, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSidePlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.PlateSideBeam, true);

                    SelectOpCmdWithFilterSwitchProp entityR1 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    SelectOpCmdWithFilterSwitchProp entityR2 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);

                    // If R1 is neither a beam nor a plate, the shape code, both shape parameters
                    // and the angle are hidden.
                    if (entityR1.PartType == RequiredPartType.Beam)
                    {
                        LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, entityR1, (int)myID.R1Entity, false, menuItemsToFilteredOutPlates);
                    }
                    else if (entityR1.PartType == RequiredPartType.Plate)
                    {
                        LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, entityR1, (int)myID.R1Entity, allPlatesWithout2DPlates);
                    }
                    else
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeCode, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateAngle, true);
                    }

                    // Choosing a beam or plate as side object R2 hides the position along X. With
                    // None, the shape fields are hidden instead.
                    if (entityR2.PartType == RequiredPartType.Beam)
                    {
                        LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, entityR2, (int)myID.R2Entity, false, menuItemsToFilteredOutPlates);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
                    }
                    else if (entityR2.PartType == RequiredPartType.Plate)
                    {
                        LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, entityR2, (int)myID.R2Entity, allPlatesWithout2DPlates);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlatePositionX, true);
                    }

                    else
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeCode, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                    }

                    // The shape parameters are shown only for the Tube shape code, no matter what
                    // the branches above decided.
                    if (data.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode) != PlateShapeCode.Tube)
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam1, true);
                        WriteVisibility(ret.UnVisibility, (int)myID.PlateShapeParam2, true);
                    }

                    if (connectedTo == ConnectedToType.Beams)
                    {
                        WriteVisibility(ret.UnVisibility, (int)myID.ConnectionType, true);
                    }

                    // With a Beams target the connection type is hidden and a stored Welded value
                    // is reset to Bolted, so the later branch always takes the bolted path.
                    if (connectedTo == ConnectedToType.Beams)
                    {
                        if (data.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.Welded)
                        {
                            data.WriteEnum<ConnectionType>((int)myID.ConnectionType, ConnectionType.Bolted);
                        }
                    }

                    break;
                // The tongue attaches to an existing plate. Its picker lists plates parallel to
                // the connected member's direction to the connection, within tolerance
                // 0.08715574274765818, that are also not negative.
                case ConnectedToType.ConnectedMember:
                    LibCmdTools.SetVisibilityFor(plateEnums, true, ret.UnVisibility);

                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.Member, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.MemberPlate, true);
                    ret.UnVisibility[(int)myID.R1Entity] = true;
                    ret.UnVisibility[(int)myID.R2Entity] = true;

                    // ActualId 0 or less means no member is selected yet, so no plate filter is
                    // set.
                    if (entity.ActualId > 0)
                    {
                        var item = context.ConnectionModel.BeamByOperationId(entity.ActualId);
                        if (item != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), item.GetToConnectionDir().Direction, out var parallelPlates, 0.08715574274765818))
                        {
                            // filtering plate
                            parallelPlates = parallelPlates.Intersect(allPlatesWithout2DPlates).ToList();
                            var defSelectOpCmdProp = data.ReadObject<SelectOpCmdProp>((int)myID.Plate);

                            LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, defSelectOpCmdProp, (int)myID.Plate, parallelPlates);
                        }
                    }

                    break;
                // The tongue attaches to a plate of another beam. The connected member itself is
                // added to the exclusion list so it cannot also be picked as that beam.
                case ConnectedToType.Plates:
                    LibCmdTools.SetVisibilityFor(plateEnums, true, ret.UnVisibility);

                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataPlate, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.Plate, true);
                    ret.UnVisibility[(int)myID.R1Entity] = true;
                    ret.UnVisibility[(int)myID.R2Entity] = true;

                    var selectPlate = data.ReadObject<SelectOpCmdProp>((int)myID.Member);
                    menuItemsToFilteredOutPlates.Add(entity);
                    LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, selectPlate, (int)myID.Member, true, menuItemsToFilteredOutPlates);

                    if (entity.ActualId > 0 && selectPlate.ActualId > 0)
                    {
                        var item1 = context.ConnectionModel.BeamByOperationId(entity.ActualId);
                        var item2 = context.ConnectionModel.BeamByOperationId(selectPlate.ActualId);
                        // Here the tolerance is 1e-06, and only the chosen beam's own plates are
                        // tested against the member's direction.
                        if (item1 != null && item2 != null && ConnectionModelTools.GetParallelPlatesToVector(item2.Plates.Values, item1.GetToConnectionDir().Direction, out var plates, 1e-06))
                        {
                            // The MemberPlate selection is an index into this parallel-plate list;
                            // FromCM and ToCM store it 1-based.
                            SetPlateOfBeamFiltering(data, ret, (int)myID.MemberPlate, plates, 1, false, 0);
                        }
                    }

                    break;
                default:
                    // A ConnectedTo value outside the four handled targets throws instead of
                    // returning a result.
                    throw new NotImplementedException();
            }


            // End-face alignment hides the connection type and all bolt fields whatever the stored
            // connection type, and it makes the same weld-block visibility call as the bolted
            // branch.
            if (data.ReadEnum<PositionCode>((int)myID.ConnectionAlignment) == PositionCode.EndFace)
            {
                ret.UnVisibility[(int)myID.ConnectionType] = true;
                boltsData3.HideAll(ret.UnVisibility);
                weldData.SetVisibility(true, data, ret.UnVisibility);
            }
            else
            {
                // Welded hides the bolts and returns the weld validation error, if any. Bolted
                // validates the bolt block with the total section area sizing method.
                if (data.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.Welded)
                {
                    boltsData3.HideAll(ret.UnVisibility);
                    var error = weldData.MyValidate(initialize, data, context, ret, ref isReadOnly);
                    if (!String.IsNullOrEmpty(error))
                    {
                        ret.Message = error;
                        return false;
                    }
                }
                else
                {
                    weldData.SetVisibility(true, data, ret.UnVisibility);
                    boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.TotalSectionArea, ref isReadOnly);
                }
            }

            // The read-only flag is reset so that the bolt and weld blocks do not affect the plate
            // block's validation.
            isReadOnly = false;
            var errorLine = basicPlateData.MyValidate(initialize, data, context, ret, ref isReadOnly);
            if (!String.IsNullOrEmpty(errorLine))
            {
                ret.Message = errorLine;
                return false;
            }

            // The gusset plate thickness is checked even when the gusset fields are hidden for the
            // ConnectedMember or Plates targets.
            string errorMsg = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.PlateThickness).Thickness,
                myUnitsProvider);
            if (!String.IsNullOrEmpty(errorMsg))
            {
                ret.Message = errorMsg;
                return false;
            }

            // Simplified tongues must have lid offset text that DataHelper.ParseToOffset accepts;
            // any exception from it becomes the invalid-format message.
            if (tongueType == TongueType.Simplified)
            {
                string lidOffsets = data.ReadString((int)myID.ConnectionLidOffsets);
                try
                {
                    // try parsing the offset list for syntax correctness
                    DataHelper.ParseToOffset(lidOffsets);
                }
                catch
                {
                    ret.Message = Resources.InvalidStringFormat;
                    return false;
                }
            }
            else
            {
                // For every other type, Cut included, the overlap must be strictly positive and
                // the inside weld length zero or more. For example, an overlap of 0 fails.
                if (data.ReadDouble((int)myID.ConnectionOverlap) <= 0)
                {
                    ret.Message = String.Format(Resources.NegativeValue, Resources.Tongue_Overlap);
                    return false;
                }

                if (data.ReadDouble((int)myID.InsideWeldLength) < 0)
                {
                    ret.Message = String.Format(Resources.NegativeValue, Resources.InsideWeldLength);
                    return false;
                }
            }

            // The lid thickness is checked only for the two types that show the lid fields.
            if (tongueType == TongueType.Simplified || tongueType == TongueType.Cut)
            {
                errorMsg = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.ConnectionLidThickness).Thickness, myUnitsProvider);
                if (!String.IsNullOrEmpty(errorMsg))
                {
                    ret.Message = errorMsg;
                    return false;
                }
            }

            // The validated data is handed back only when every check has passed.
            ret.ResData = data;
            return true;
        }



        /// <summary>
        /// Stored data needs no conversion for any global version here, so this override leaves
        /// libData unchanged.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
        }

        /// <summary>
        /// Writes a TonguePlateData record into libData. Beam and plate paths are turned back into
        /// operation ids, the gusset section is filled only for the OtherPlates and Beams targets,
        /// and the welds, bolts and plate-editor shapes follow.
        /// </summary>
        public override void FromCM(LibItemData libData, TonguePlateData cmdData, IConnectionEditorContext context)
        {
            libData.WriteObject((int)myID.ConnectedMember, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ConnectedMemberPath, context) });
            libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);
            libData.WriteEnum((int)myID.ConnectedTo, cmdData.ConnectedTo);

            switch (cmdData.ConnectedTo)
            {
                case ConnectedToType.OtherPlates:
                case ConnectedToType.Beams:
                    // The bottom and side paths are written both to the legacy beam/plate/type
                    // fields and to the R1/R2 selections that MyValidate and ToCM actually read.
                    LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.BottomObjectPath, (int)myID.PlateBottomBeam, (int)myID.PlateBottomPlate, (int)myID.PlateBottomObjType);
                    LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.SideObjectPath, (int)myID.PlateSideBeam, (int)myID.PlateSidePlate, (int)myID.PlateSideObjType);

                    SelectOpCmdWithFilterSwitchProp selectBottomObjectPath = new SelectOpCmdWithFilterSwitchProp();
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomObjectPath, (int)myID.R1Entity, selectBottomObjectPath);

                    SelectOpCmdWithFilterSwitchProp selectSideObjectPath = new SelectOpCmdWithFilterSwitchProp();
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.SideObjectPath, (int)myID.R2Entity, selectSideObjectPath);

                    int operationId = 0;
                    // A material name of the form "#N" becomes material id N, for example "#7"
                    // gives 7. Any other name, or none, stores 0, which ToCM turns back into a
                    // null name.
                    if (!String.IsNullOrEmpty(cmdData.PlateMaterialName) && cmdData.PlateMaterialName.Substring(0, 1).Equals("#"))
                    {
                        operationId = int.Parse(cmdData.PlateMaterialName.Substring(1, cmdData.PlateMaterialName.Length - 1));
                    }

                    MatOpCmdProp matOpCmdProp = libData.ReadObject<MatOpCmdProp>((int)myID.PlateMaterial);
                    matOpCmdProp.MatId = operationId;
                    libData.WriteObject((int)myID.PlateMaterial, matOpCmdProp);

                    // The thickness in metres becomes a millimetre text with two decimals, for
                    // example 0.012 gives "12.00".
                    libData.WriteObject((int)myID.PlateThickness, SimpleCssFactory.Plate_T((cmdData.PlateThickness * 1000).ToString("F2")));
                    libData.WriteDouble((int)myID.PlateWidth, cmdData.PlateWidth);
                    libData.WriteDouble((int)myID.PlateHeight, cmdData.PlateHeight);
                    libData.WriteDouble((int)myID.PlatePositionX, cmdData.PlatePositionX);
                    libData.WriteDouble((int)myID.PlateAngle, cmdData.PlateAngle);
                    libData.WriteEnum((int)myID.PlateShapeCode, cmdData.PlateShapeCode);
                    libData.WriteDouble((int)myID.PlateShapeParam1, cmdData.PlateShapeParam1);
                    libData.WriteDouble((int)myID.PlateShapeParam2, cmdData.PlateShapeParam2);
                    // The gusset weld is written only when the record has one; otherwise the
                    // defined default stays.
                    if (cmdData.PlateWeld != null)
                    {
                        var material_gp_wd = ParseWeldingMaterial(cmdData.PlateWeld.WeldMaterialName, context.DataWs);

                        var gp_wd = new WeldDataCmdProp() { WeldType = cmdData.PlateWeld.WeldType, Size = cmdData.PlateWeld.Size, Material = material_gp_wd };
                        libData.WriteObject((int)myID.WeldDataPlate, gp_wd);
                    }
                    break;

                case ConnectedToType.ConnectedMember:
                    // The plate is stored only if the plate the path points to is among the plates
                    // parallel to the main member, tested with tolerance 1e-06. Its id combines
                    // operation id and sub-id through GetIdentifier.
                    int mainMemberOperationId = TemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
                    if (mainMemberOperationId > 0)
                    {
                        var mainMember = context.ConnectionModel.BeamByOperationId(mainMemberOperationId);
                        if (mainMember != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), mainMember.GetToConnectionDir().Direction, out var parallelPlates, 1e-06))
                        {
                            TemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out var plateOfBeamParentOperationID, out var plateOfBeamSubId);
                            var plateOfBeams = context.ConnectionModel.PartByOperationId(plateOfBeamParentOperationID, plateOfBeamSubId);
                            if (parallelPlates.Contains<IConnectionPart>(plateOfBeams))
                            {
                                var operationValue = ConnectionModelTools.GetIdentifier((uint)plateOfBeams.OperationId, (uint)plateOfBeams.OperationSubId);
                                libData.WriteObject((int)myID.Plate, new SelectOpCmdProp() { ActualId = (int)operationValue });
                            }
                        }
                    }


                    break;
                case ConnectedToType.Plates:
                    int beamOperationId = TemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
                    if (beamOperationId > 0)
                    {
                        // The path gives the owning beam's operation id, which goes into Member,
                        // and the plate's key in that beam's Plates.
                        TemplatesTools.ParsePlateOfBeam(cmdData.ConnectedToPlatePath, out var plateOfBeamOperationId, out var plateOfBeamPartId);
                        libData.WriteObject((int)myID.Member, new SelectOpCmdProp() { ActualId = plateOfBeamOperationId });
                        var mainMember_2 = context.ConnectionModel.BeamByOperationId(beamOperationId);
                        var platesOfBeam = context.ConnectionModel.BeamByOperationId(plateOfBeamOperationId);
                        if (mainMember_2 != null && platesOfBeam != null && ConnectionModelTools.GetParallelPlatesToVector(platesOfBeam.Plates.Values, mainMember_2.GetToConnectionDir().Direction, out var plates, 1e-06))
                        {
                            var plateItem = platesOfBeam.Plates[plateOfBeamPartId];
                            // The stored value is the 1-based position of that plate in the
                            // parallel list, for example 1 for the first. If the plate is not in
                            // the list, MemberPlate is left unchanged.
                            var plateIndex = plates.IndexOf(plateItem);
                            if (plateIndex >= 0)
                            {
                                libData.WriteObject((int)myID.MemberPlate, new SelectOpCmdProp() { ActualId = plateIndex + 1 });
                            }
                        }
                    }


                    break;

                default:
                    throw new NotImplementedException();
            }

            // These fields are written after the switch for every target.
            libData.WriteDouble((int)myID.ConnectionXposition, cmdData.ConnectionXposition);
            libData.WriteDouble((int)myID.ConnectionTongueLength, cmdData.ConnectionTongueLength);
            libData.WriteDouble((int)myID.ConnectionTongueWidth, cmdData.ConnectionTongueWidth);
            libData.WriteDouble((int)myID.ConnectionTongueExcentricity, cmdData.ConnectionTongueExcentricity);
            // The plate sub-library reads its own fields from the record here, in the same
            // position as in ToCM.
            basicPlateData.FromCM(libData, cmdData, context);

            libData.WriteEnum((int)myID.ConnectionAlignment, cmdData.ConnectionAlignment);
            libData.WriteEnum((int)myID.ConnectionTongueType, cmdData.ConnectionTongueType);
            libData.WriteDouble((int)myID.ConnectionOverlap, cmdData.ConnectionOverlap);
            // The lid thickness is converted to a millimetre text the same way as the gusset
            // thickness.
            libData.WriteObject((int)myID.ConnectionLidThickness, SimpleCssFactory.Plate_T((cmdData.ConnectionLidThickness * 1000).ToString("F2")));
            libData.WriteString((int)myID.ConnectionLidOffsets, cmdData.ConnectionLidOffsets);
            libData.WriteEnum((int)myID.ConnectionLidShape, cmdData.ConnectionLidShape);
            libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);
            weldData.FromCM(libData, cmdData.Weld, context);
            libData.WriteDouble((int)myID.InsideWeldLength, cmdData.InsideWeldLength);

            // Unlike the gusset weld, the lid and tongue weld records are read without a null
            // check.
            var material_tp_wd = ParseWeldingMaterial(cmdData.LidWeld.WeldMaterialName, context.DataWs);
            var weld_wd = new WeldDataCmdProp() { WeldType = cmdData.LidWeld.WeldType, Size = cmdData.LidWeld.Size, Material = material_tp_wd };
            libData.WriteObject((int)myID.WeldDataLid, weld_wd);

            var material_tp_cap = ParseWeldingMaterial(cmdData.TonguePlateWeld.WeldMaterialName, context.DataWs);
            var cap_wd = new WeldDataCmdProp() { WeldType = cmdData.TonguePlateWeld.WeldType, Size = cmdData.TonguePlateWeld.Size, Material = material_tp_cap };
            libData.WriteObject((int)myID.WeldDataTonguePlate, cap_wd);

            // The bolt sub-library reads its fastening data after the weld properties are set.
            boltsData3.FromCM(libData, cmdData.Fastening, context);

            PlateEditorData gussetPlate = null;
            if (cmdData.ShapeData != null)
            {
                gussetPlate = cmdData.ShapeData.FirstOrDefault(x => x.PartType == SyneLin.Connections.Data.PlateEditor.PartType.GussetPlate);
            }

            // A missing gusset or lid entry in ShapeData is replaced by PlateEditorData.Default
            // with the part type set, so both plate-editor properties always get a value.
            if (gussetPlate == null)
            {
                gussetPlate = PlateEditorData.Default;
                gussetPlate.PartType = SyneLin.Connections.Data.PlateEditor.PartType.GussetPlate;
            }

            libData.WriteObject((int)myID.GussetPlateData, gussetPlate);

            PlateEditorData lidPlate = null;
            if (cmdData.ShapeData != null)
            {
                lidPlate = cmdData.ShapeData.FirstOrDefault(x => x.PartType == SyneLin.Connections.Data.PlateEditor.PartType.Lid);
            }

            if (lidPlate == null)
            {
                lidPlate = PlateEditorData.Default;
                lidPlate.PartType = SyneLin.Connections.Data.PlateEditor.PartType.Lid;
            }

            libData.WriteObject((int)myID.LidPlateData, lidPlate);
        }

        /// <summary>
        /// Builds TonguePlateData from libData, the reverse of FromCM. Selections are turned into
        /// paths, the gusset data is filled only for the OtherPlates and Beams targets, and the
        /// record is completed with welds, bolts and plate-editor shapes.
        /// </summary>
        public override void ToCM(TonguePlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            var entity = libData.ReadObject<SelectOpCmdProp>((int)myID.ConnectedMember);
            cmdData.ConnectedMemberPath = LibCmdTools.GetBeamPathOrNull(entity.ActualId, context);
            cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);
            cmdData.ConnectedTo = libData.ReadEnum<ConnectedToType>((int)myID.ConnectedTo);

            switch (cmdData.ConnectedTo)
            {
                case ConnectedToType.OtherPlates:
                case ConnectedToType.Beams:
                    var entityR1 = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R1Entity);
                    // The same ActualId is passed twice to GetObjectPath, together with the
                    // selection's part type, to build the bottom and side paths.
                    cmdData.BottomObjectPath = LibCmdTools.GetObjectPath(context, entityR1.ActualId, entityR1.ActualId, entityR1.PartType);
                    var entityR2 = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.R2Entity);
                    cmdData.SideObjectPath = LibCmdTools.GetObjectPath(context, entityR2.ActualId, entityR2.ActualId, entityR2.PartType);

                    cmdData.PlateThickness = libData.ReadObject<PlateMprlData>((int)myID.PlateThickness).Thickness;
                    cmdData.PlateWidth = libData.ReadDouble((int)myID.PlateWidth);
                    cmdData.PlateHeight = libData.ReadDouble((int)myID.PlateHeight);
                    cmdData.PlatePositionX = libData.ReadDouble((int)myID.PlatePositionX);
                    cmdData.PlateAngle = libData.ReadDouble((int)myID.PlateAngle);
                    cmdData.PlateShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.PlateShapeCode);
                    cmdData.PlateShapeParam1 = libData.ReadDouble((int)myID.PlateShapeParam1);
                    cmdData.PlateShapeParam2 = libData.ReadDouble((int)myID.PlateShapeParam2);
                    LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate), cmdData.PlateWeld,
                        context.DataWs.HeaderData.DesignCode);

                    // Without a side object the shape code is always exported as Rectangular,
                    // overriding the value read above.
                    if (entityR2.PartType == RequiredPartType.None)
                    {
                        cmdData.PlateShapeCode = PlateShapeCode.Rectangular;
                    }
                    break;

                case ConnectedToType.ConnectedMember:
                    // A plate path is exported only when a member is selected, it still exists and
                    // parallel plates are found with the same tolerance MyValidate uses.
                    if (entity.ActualId > 0)
                    {
                        var item = context.ConnectionModel.BeamByOperationId(entity.ActualId);
                        if (item != null && ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), item.GetToConnectionDir().Direction, out var plates2, 0.08715574274765818))
                        {
                            var defSelectOpCmdProp = libData.ReadObject<SelectOpCmdProp>((int)myID.Plate);
                            var operationId = defSelectOpCmdProp.ActualId;
                            cmdData.ConnectedToPlatePath = LibCmdTools.GetPlatePath(operationId, context);
                        }
                    }

                    break;
                case ConnectedToType.Plates:
                    var plateOfBeamSelectOpCmdProp = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
                    if (entity.ActualId > 0 && plateOfBeamSelectOpCmdProp.ActualId > 0)
                    {
                        var item1 = context.ConnectionModel.BeamByOperationId(entity.ActualId);
                        var item2 = context.ConnectionModel.BeamByOperationId(plateOfBeamSelectOpCmdProp.ActualId);
                        if (item1 != null && item2 != null && ConnectionModelTools.GetParallelPlatesToVector(item2.Plates.Values, item1.GetToConnectionDir().Direction, out var plates, 1e-06))
                        {
                            var defSelectOpCmdProp = libData.ReadObject<SelectOpCmdProp>((int)myID.MemberPlate);
                            // MemberPlate is 1-based, so 1 refers to plates[0]. A value of 0 or
                            // beyond the list leaves ConnectedToPlatePath unset.
                            int plateIndex = defSelectOpCmdProp.ActualId - 1;
                            if (plateIndex >= 0 && plateIndex < plates.Count)
                            {
                                var p = plates[plateIndex];
                                cmdData.ConnectedToPlatePath = LibCmdTools.GetPlateOfBeamPath(plateOfBeamSelectOpCmdProp.ActualId, p.Id, context);
                            }
                        }
                    }


                    break;

                default:
                    throw new NotImplementedException();
            }

            cmdData.ConnectionXposition = libData.ReadDouble((int)myID.ConnectionXposition);
            cmdData.ConnectionTongueLength = libData.ReadDouble((int)myID.ConnectionTongueLength);
            cmdData.ConnectionTongueWidth = libData.ReadDouble((int)myID.ConnectionTongueWidth);
            cmdData.ConnectionTongueExcentricity = libData.ReadDouble((int)myID.ConnectionTongueExcentricity);
            basicPlateData.ToCM(cmdData, libData, context);
            // The material name the plate sub-library just wrote is copied to ConPltMaterialName
            // before PlateMaterialName is overwritten below, so this order matters.
            cmdData.ConPltMaterialName = cmdData.PlateMaterialName;

            MatOpCmdProp matOpCmdProp = libData.ReadObject<MatOpCmdProp>((int)myID.PlateMaterial);
            // Material ids below 1 mean no selection and become null; otherwise the name is "#"
            // followed by the id, which FromCM parses back.
            if (matOpCmdProp.MatId < 1)
            {
                cmdData.PlateMaterialName = null;
            }
            else
                cmdData.PlateMaterialName = "#" + matOpCmdProp.MatId.ToString();

            cmdData.ConnectionAlignment = libData.ReadEnum<PositionCode>((int)myID.ConnectionAlignment);
            cmdData.ConnectionTongueType = libData.ReadEnum<TongueType>((int)myID.ConnectionTongueType);
            cmdData.ConnectionOverlap = libData.ReadDouble((int)myID.ConnectionOverlap);
            cmdData.ConnectionLidThickness = libData.ReadObject<PlateMprlData>((int)myID.ConnectionLidThickness).Thickness;
            cmdData.ConnectionLidOffsets = libData.ReadString((int)myID.ConnectionLidOffsets);
            cmdData.ConnectionLidShape = libData.ReadEnum<PlateShapeCode>((int)myID.ConnectionLidShape);
            cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
            weldData.ToCM(cmdData.Weld, libData, context);
            cmdData.InsideWeldLength = libData.ReadDouble((int)myID.InsideWeldLength);

            //tongue-plate item
            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataTonguePlate),
                cmdData.TonguePlateWeld, context.DataWs.HeaderData.DesignCode);

            LibCmdTools.WeldToCM(libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataLid), cmdData.LidWeld, context.DataWs.HeaderData.DesignCode);

            //bolts
            boltsData3.ToCM(cmdData.Fastening, libData, context);

            // The gusset plate-editor data is added only for targets that build a gusset plate.
            // Lid data is added for every target, into the ShapeData list the record already
            // holds.
            if (cmdData.ConnectedTo == ConnectedToType.OtherPlates || cmdData.ConnectedTo == ConnectedToType.Beams)
            {
                PlateEditorData plateEditor = libData.ReadObject<PlateEditorData>((int)myID.GussetPlateData);
                cmdData.ShapeData.Add(plateEditor);
            }

            PlateEditorData lidPlateEditor = libData.ReadObject<PlateEditorData>((int)myID.LidPlateData);
            cmdData.ShapeData.Add(lidPlateEditor);
        }
        /// <summary>
        /// Adds the weld and thickness properties that belong to specific parts to the base map:
        /// gusset plate, cap or lid, and tongue.
        /// </summary>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            var properties = base.GetPropertyMap();
            properties.Add(new PropertyMapItem()
            {
                PropertyID = (int)myID.WeldDataPlate,
                PartType = SyneLin.Connections.Model.ConnectionPartType.GussetPlate,
                PropertyType = typeof(WeldDataCmdProp),
            });

            properties.Add(new PropertyMapItem()
            {
                PropertyID = (int)myID.WeldDataLid,
                PartType = SyneLin.Connections.Model.ConnectionPartType.Cap,
                PropertyType = typeof(WeldDataCmdProp),
            });

            properties.Add(new PropertyMapItem()
            {
                PropertyID = (int)myID.WeldDataTonguePlate,
                PartType = SyneLin.Connections.Model.ConnectionPartType.Tongue,
                PropertyType = typeof(WeldDataCmdProp),
            });

            // The tongue has two weld entries, WeldDataTonguePlate and id 105, which match the
            // tongue-to-cap and tongue-to-gusset sizes set in CleanUpDefaultValues.
            properties.Add(new PropertyMapItem()
            {
                PropertyID = tonguePlateWeldId,
                PartType = SyneLin.Connections.Model.ConnectionPartType.Tongue,
                PropertyType = typeof(WeldDataCmdProp),
            });

            // Thickness entries tie id 151 to the tongue, PlateThickness to the gusset plate and
            // ConnectionLidThickness to the lid, the same three fields that CleanUpDefaultValues
            // writes.
            properties.Add(new PropertyMapItem()
            {
                PropertyID = tonguePlateThicknessId,
                PartType = SyneLin.Connections.Model.ConnectionPartType.Tongue,
                PropertyType = typeof(PlateMprlData),
            });

            properties.Add(new PropertyMapItem()
            {
                PropertyID = (int)myID.PlateThickness,
                PartType = SyneLin.Connections.Model.ConnectionPartType.GussetPlate,
                PropertyType = typeof(PlateMprlData),
            });

            properties.Add(new PropertyMapItem()
            {
                PropertyID = (int)myID.ConnectionLidThickness,
                PartType = SyneLin.Connections.Model.ConnectionPartType.Lid,
                PropertyType = typeof(PlateMprlData),
            });

            return properties;
        }
    }
}
