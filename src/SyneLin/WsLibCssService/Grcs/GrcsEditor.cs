/*
 * Fills a GrcsDataContract from a reinforced section and turns correction requests into data
 * records for the editor. The two static builders each write one entry, under key 1, into the
 * contract's ReinfSections or CrossSections table. ReinfSections gets code-specific shear,
 * torsion, bottom-bar, inscribed-circle and concrete-strength data, and CrossSections gets width
 * and height. CorrectData parses the correction id and checks the requested action against a copy
 * of either the editor's own section or its template section. When that check gives no message, it
 * builds a new contract from the copy and passes it, with the current contract, to a CorrectData
 * overload. The returned records are adjusted for the removal actions in the input, and a snapshot
 * is saved only when records remain.
 */
using CI.BasicTypes;
using CI.CommonUI.WPF;
using CI.DataModel;
using CI.ReinforcedSection;
using GALVENO.Services;
using SyneLin.Common;
using SyneLin.WsBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.WsLibCssService.Grcs
{
    public partial class GrcsEditor : WsDataRecorderBase<TypeTable>, IGrcsEditor
    {
        #region CreateGrcsDataContractReinfSectionData
        /// <summary>
        /// Reads the section's ISO or SIA data attribute and stores a GrcsReinfSectionData built
        /// from it in contract.ReinfSections. When the attribute is missing, a default object is
        /// used instead. Shear and torsion values come from clones of the section's alternative
        /// data.
        /// </summary>
        private static void CreateGrcsDataContractReinfSectionData(GrcsDataContract contract, GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, GALVENO.StructModel.Sync.IMaterialContainerConversionTable convTable)
        {
            #region Sectional data
            GALVENO.Services.MemberData.Concrete.IReinfSectionData reinfSectionData = null;
            GALVENO.Services.MemberData.Concrete.IAlternativeShearCss alternativeShearCss = null;
            GALVENO.Services.MemberData.Concrete.IAlternativeTorsionCss alternativeTorsionCss = null;
            System.Collections.Generic.IList<GALVENO.Services.Concrete.ReinforcedSection.IReinfSectPointBase> bottomBars = null;

            switch (contract.MemberData.CodeType)
            {
                case CodeType.ISO:
                    // For ISO the Ec2 attribute is read, and a missing one is replaced by a new
                    // default Ec2 object that is used only locally and not attached to the
                    // section.
                    reinfSectionData = reinfSection.GetAttribute<GALVENO.Services.MemberData.Concrete.Ec2.IReinfSectionDataEc2>();
                    if (reinfSectionData == null)
                    {
                        reinfSectionData = new GALVENO.Services.MemberData.Concrete.Ec2.ReinfSectionDataEc2();
                    }
                    alternativeShearCss = (reinfSectionData as GALVENO.Services.MemberData.Concrete.Ec2.IReinfSectionDataEc2).GetAlternativeData().Clone() as GALVENO.Services.MemberData.Concrete.IAlternativeShearCss;
                    alternativeTorsionCss = (reinfSectionData as GALVENO.Services.MemberData.Concrete.Ec2.IReinfSectionDataEc2).GetAlternativeTorsionData().Clone() as GALVENO.Services.MemberData.Concrete.IAlternativeTorsionCss;
                    bottomBars = (reinfSectionData as GALVENO.Services.MemberData.Concrete.Ec2.ReinfSectionDataEc2).BottomBars;
                    break;
                case CodeType.SIA:
                    reinfSectionData = reinfSection.GetAttribute<GALVENO.Services.MemberData.Concrete.SIA.IReinfSectionDataSIA>();
                    if (reinfSectionData == null)
                    {
                        reinfSectionData = new GALVENO.Services.MemberData.Concrete.SIA.ReinfSectionDataSIA();
                        // The new SIA object is attached to the section, so a later GetAttribute
                        // call on the same section returns it.
                        reinfSection.AddAttribute(reinfSectionData); // new data
                    }
                    alternativeShearCss = (reinfSectionData as GALVENO.Services.MemberData.Concrete.SIA.IReinfSectionDataSIA).GetAlternativeData().Clone() as GALVENO.Services.MemberData.Concrete.IAlternativeShearCss;
                    alternativeTorsionCss = (reinfSectionData as GALVENO.Services.MemberData.Concrete.SIA.IReinfSectionDataSIA).GetAlternativeTorsionData().Clone() as GALVENO.Services.MemberData.Concrete.IAlternativeTorsionCss;
                    bottomBars = (reinfSectionData as GALVENO.Services.MemberData.Concrete.SIA.ReinfSectionDataSIA).BottomBars;
                    break;
            }

            // Both stay null for any CodeType other than ISO or SIA, and also when a Clone result
            // is not of the expected interface; ReinfSections is then left unchanged.
            if (alternativeShearCss == null || alternativeTorsionCss == null)
            {
                return;
            }

            var grcsReinfSectionData = new GrcsReinfSectionData();
            // The entry is stored under this same id at the end, so a second call replaces the
            // earlier section instead of adding another one.
            grcsReinfSectionData.LookupTableId = 1;
            // Converted through its integer value, so DefaultCssType has to keep the same
            // numbering as the source enum.
            grcsReinfSectionData.DefaultShearCssContract = (DefaultCssType)(int)reinfSectionData.DefaultShearCssCode;

            grcsReinfSectionData.AlternativeShearCss = new GrcsAlternativeShearCss()
            {
                LookupTableId = 1,
                CsAngleAdj = alternativeShearCss.CsAngleAdj,
                CsAngleAdjReqd = alternativeShearCss.CsAngleAdjReqd,
                DefCsDiameter = alternativeShearCss.DefCsDiameter,
                MinCsDiameter = alternativeShearCss.MinCsDiameter,
                CsDiameter = alternativeShearCss.CsDiameter,
                CsSpacingInLong = alternativeShearCss.CsSpacingInLong,
                CsSpacingInTrans = alternativeShearCss.CsSpacingInTrans
            };

            // Only the four default diameters, the minimum long-long diameter and the long-long
            // steel grade are carried over; the grade is mapped to the contract's material through
            // the conversion table.
            grcsReinfSectionData.AlternativeTorsionCss = new GrcsAlternativeTorsionCss()
            {
                DefTsLongLongDiameter = alternativeTorsionCss.DefTsLongLongDiameter,
                DefTsLongTransDiameter = alternativeTorsionCss.DefTsLongTransDiameter,
                DefTsTransLongDiameter = alternativeTorsionCss.DefTsTransLongDiameter,
                DefTsTransTransDiameter = alternativeTorsionCss.DefTsTransTransDiameter,
                MinTsLongLongDiameter = alternativeTorsionCss.MinTsLongLongDiameter,
                // Steel grade short cut
                TsLongLongSteelGrade = GrcsDataContractHelper.SearchConcreteSteelMapping(contract, convTable, alternativeTorsionCss.TsLongLongSteelGrade)
            };

            // Replaced by a new empty list before filling, so the groups stay empty when the
            // source has no bottom bars.
            grcsReinfSectionData.BottomBars.BarGroups = new List<GrcsBarGroup>();

            if (bottomBars != null)
            {
                foreach (var bottomBar in bottomBars)
                {
                    // Relies on ReinfSectPointBase being assignable to GrcsBarGroup, since the
                    // list holds GrcsBarGroup items.
                    grcsReinfSectionData.BottomBars.BarGroups.Add(bottomBar as GALVENO.Services.MemberData.Concrete.ReinfSectPointBase);
                }
            }

            // Inscribe-circle and concrete-strength values exist only for SIA data; other codes
            // get default-constructed objects in the else branch, so these properties are set in
            // every path.
            if (reinfSectionData is GALVENO.Services.MemberData.Concrete.SIA.ReinfSectionDataSIA)
            {
                GALVENO.Services.MemberData.Concrete.SIA.ReinfSectionDataSIA sia = reinfSectionData as GALVENO.Services.MemberData.Concrete.SIA.ReinfSectionDataSIA;

                // A null mapping becomes an empty list; otherwise a new list with the same values
                // is made, so the contract does not hold the SIA object's list.
                List<int> inscribeCircle = sia.AlternativeInscribeCircle.InscribeCircleMapping != null ? new List<int>(sia.AlternativeInscribeCircle.InscribeCircleMapping) : new List<int>();

                // A missing margin is stored as NaN, for example a null LeftMargin gives NaN
                // rather than 0.
                grcsReinfSectionData.AlternativeInscribeCircle = new GrcsAlternativeInscribeCircle()
                {
                    LookupTableId = 1,
                    LeftMargin = sia.AlternativeInscribeCircle.LeftMargin ?? double.NaN,
                    RightMargin = sia.AlternativeInscribeCircle.RightMargin ?? double.NaN,
                    TopMargin = sia.AlternativeInscribeCircle.TopMargin ?? double.NaN,
                    InscribeCircleMapping = inscribeCircle
                };

                // For a column FckL takes FckLongSteel and FckT takes FckTransverse; for any other
                // member type FckL takes FckLongitudinal and FckT is 0. NonStandardShapeFactor is
                // true for any nonzero edit value.
                grcsReinfSectionData.AlternativeConcreteStrength = new GrcsAlternativeConcreteStrength()
                {
                    LookupTableId = 1,
                    IsColumn = contract.MemberData.MemberType == GrcsMemberType.Column,
                    NonStandardShapeFactor = (uint)sia.AlternativeConcreteStrength.NonstandardShapeFactorEdit != 0,
                    FckL = contract.MemberData.MemberType == GrcsMemberType.Column ? sia.AlternativeConcreteStrength.FckLongSteel : sia.AlternativeConcreteStrength.FckLongitudinal,
                    FckT = contract.MemberData.MemberType == GrcsMemberType.Column ? sia.AlternativeConcreteStrength.FckTransverse : 0
                };
            }
            else
            {
                grcsReinfSectionData.AlternativeInscribeCircle = new GrcsAlternativeInscribeCircle();
                grcsReinfSectionData.AlternativeConcreteStrength = new GrcsAlternativeConcreteStrength();
            }

            contract.ReinfSections[grcsReinfSectionData.LookupTableId] = grcsReinfSectionData;
            #endregion
        }
        #endregion

        #region CreateGrcsDataContractCrossSection
        /// <summary>
        /// Stores the design section's width and height in contract.CrossSections under key 1;
        /// without a design section both stay 0.
        /// </summary>
        private static void CreateGrcsDataContractCrossSection(
            GrcsDataContract contract,
            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection)
        {
            double width = 0;
            double height = 0;
            if (reinfSection.CrossSectionToDesign != null)
            {
                var cssChar = reinfSection.CrossSectionToDesign.GetCssProperties();
                // Width is taken from ZWidth and height from YWidth.
                width = cssChar.ZWidth;
                height = cssChar.YWidth;

                // When either value is NaN, the section is switched to its rotated design
                // orientation and queried again. The flag stays set on the section afterwards, and
                // the second result is used even if it is still NaN.
                if (double.IsNaN(width) || double.IsNaN(height))
                {
                    reinfSection.CrossSectionToDesign.RotateDesignSection = true;
                    var cssChar2 = reinfSection.CrossSectionToDesign.GetCssProperties();
                    width = cssChar2.ZWidth;
                    height = cssChar2.YWidth;
                }
            }

            var crossSections = contract.CrossSections;

            int id = 1;
            var grcsCrossSectionData = new GrcsCrossSectionData();
            grcsCrossSectionData.LookupTableId = 1;
            grcsCrossSectionData.Width = width;
            grcsCrossSectionData.Height = height;

            crossSections[id] = grcsCrossSectionData;
        }
        #endregion

        /// <summary>
        /// Handles one correction request: idCorrect is parsed into a task ident and an action
        /// string, and data holds the records the user acts on. It returns a message result when a
        /// check fails, otherwise the records derived from the rebuilt contract.
        /// </summary>
        protected override WsDataRecorderCorrectResult CorrectData(string idCorrect, List<WsDataRecord> data)
        {
            GALVENO.Services.Setup.ICalculationSetup setup = (myDataManager as GrcsDataManagerSM).StructuralAnalysisSetup();
            // Default reference section: a copy of the editor's own section with design results;
            // template actions replace it with a copy of the template section.
            var templateReferenceReinfSec = myReinfSection.CopyWithDesignResults(setup, null);

            var correct = WsPageActionInfo.Parse(idCorrect);
            string message = null;
            switch (correct.Item1)
            {
                case TaskIdent.grcsCovers:
                case TaskIdent.grcsReinforcement:
                case TaskIdent.grcsMemberCovers:
                case TaskIdent.grcsMemberReinforcement:
                    // A template action uses the template section as reference and sets a message
                    // only when templateNonconformity is non-null; that message then ends the
                    // method at the check below, before any contract is built.
                    if (correct.Item2.StartsWith(CorrectActions.Template))
                    {
                        templateReferenceReinfSec = templateReinfSection.CopyWithDesignResults(setup, null);
                        if (templateNonconformity != null)
                        {
                            message = Resource.SectionIsUpdatedByTemplate(this, true);
                        }
                    }
                    else
                    {
                        message = Resource.ValidateDataByCorrect(this, templateReferenceReinfSec, correct.Item2, data);
                        // Stirrup checks run only when the general check returned no message, so
                        // the first failing check supplies the result.
                        message = message == null ? Resource.ValidateStirrupDataByCorrect(this, templateReferenceReinfSec, correct.Item2, data) : message;
                    }

                    break;
                case TaskIdent.grcsTendons:
                    if (correct.Item2.StartsWith(CorrectActions.Template))
                    {
                        templateReferenceReinfSec = templateReinfSection.CopyWithDesignResults(setup, null);
                        if (templateNonconformity != null)
                        {
                            message = Resource.SectionIsUpdatedByTemplate(this, true);
                        }
                    }
                    else
                    {
                        // Tendon tasks use their own check instead of the cover and stirrup
                        // checks.
                        message = Resource.ValidateTendonData(this, templateReferenceReinfSec, correct.Item2, data);
                    }
                    break;
                default:
                    // Any other task ident cannot be corrected here.
                    throw new NotSupportedException();
            }

            // A message from a check or from template handling is returned as the result, and no
            // records are produced.
            if (message != null) return _WsDataRecorderCorrectResult(message);

            // create real data
            GrcsDataContract real_contract = new GrcsDataContract();

            // Member data is copied from the current contract before CreateContract fills the new
            // contract from the reference section and the material table.
            GrcsDataContractHelper.DuplicateSteelSectionData(myDataContract.MemberData, real_contract.MemberData);

            GrcsDataContract.CreateContract(real_contract, templateReferenceReinfSec, myMaterialTable);

            // Passes the current and the rebuilt contract to the static overload; its records are
            // then adjusted against the user's removal records.
            var retData = CorrectData(this, myDataContract, real_contract);

            // sync only exist user data
            foreach (var d in data)
            {
                // origin data
                switch (d.Action)
                {
                    case WsDataRecordAction.RemoveByCorrect:
                        // A returned record that matches a RemoveByCorrect input has its action
                        // changed to RemoveGlobal, so the removal is kept in the result.
                        var remData = retData.FirstOrDefault(x => WsDataRecorder.DataRecordActionEqual(x, d, true));
                        if (remData != null)
                        {
                            remData.Action = WsDataRecordAction.RemoveGlobal;
                        }
                        break;
                    case WsDataRecordAction.RemoveBySubCorrect:
                        // find corresponding parent response: GrcsStirrupCrossSection parts
                        var remDataChild = retData.FirstOrDefault(x => WsDataRecorder.DataRecordActionEqual(x, d, true));
                        if (remDataChild != null)
                        {
                            // The matching record is dropped, and so is each
                            // grcsStirrupSectionArea record whose GrcsStirrupVertex data carries
                            // the same SnapshotId.
                            retData.Remove(remDataChild);
                            // select all
                            foreach (var newData in retData.ToList())
                            {
                                // The loop walks a ToList copy, so removing from retData inside it
                                // does not disturb the enumeration.
                                if (newData.TaskType == nameof(TaskIdent.grcsStirrupSectionArea))
                                {
                                    // compare orig source
                                    var origData = newData.Data as GrcsStirrupVertex;
                                    if (origData?.SnapshotId == remDataChild.SnapshotId)
                                    {
                                        retData.Remove(newData);
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // A snapshot is saved only when at least one record results.
            if (retData.Count > 0)
            {
                SaveSnapshot(this);
            }
            return _WsDataRecorderCorrectResult(retData);
        }
    }
}
