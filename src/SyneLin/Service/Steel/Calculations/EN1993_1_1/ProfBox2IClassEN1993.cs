/*
 * Classifies each plate of a box built from I-shapes and reports the worst result. Initialization
 * decides between a near-zero-force shortcut and CalcClassification. CalcClassification first
 * scans every component outline for stress extremes, then classifies each plate through
 * ClassificationHelper from its c/t ratio, end points and a lever arm. Each result goes into one
 * slot of PartsClass and one record of CalcData. GetProfileClassification reduces PartsClass to
 * its maximum, and GetProfileClassificationCalculationData hands out the record list, which stays
 * null until Initialization has run once.
 */
using System;
using System.Collections.Generic;
using CI.Analysis;
using CI;
using CI.Geometry2D;
using CI.Geometry2D.Shapes;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using CS = SteelEN1993Check.EN1993_1_1.ClassificationSolver;
using SP = SteelEN1993Check.EN1993_1_1.SectionProperties;
using CLM = SteelEN1993Check.EN1993_1_1.Classification.ClassificationLookUpMethods;
using CSH = SteelEN1993Check.EN1993_1_1.Classification.ClassificationSolverHelper;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    /// <summary>
    /// Classifies a box built from two I-shapes. Parts 0–1 are the webs, 2–3 the internal flange
    /// spans between webs, and 4–7 the outstanding flange tips. The profile class is the worst of
    /// the eight.
    /// </summary>
    class ProfBox2IClassEN1993 : ICssClassification
    {
        #region Public

        private IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> CalcData { get; set; } = null;
        /// <summary>
        /// Scans all eight slots starting from 0 and keeps the largest. For example, slots
        /// {1,1,2,1,3,1,1,1} give 3. After a near-zero-force call every slot is 1, so the result is
        /// 1. Before any Initialization the slots still hold their class 3 defaults.
        /// </summary>
        public int GetProfileClassification()
        {
            var profileClassification = 0;
            foreach (var isection in PartsClass)
            {
                if (isection > profileClassification)
                {
                    profileClassification = isection;
                }
            }

            return profileClassification;
        }

        /// <summary>
        /// Returns the list built by the latest Initialization call, or null if it has never run.
        /// </summary>
        public IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> GetProfileClassificationCalculationData()
        {
            return CalcData;
        }

        public void GetReducedSection()
        {

        }

        /// <summary>
        /// Eight records are added in the fixed order of PartsClass. A zero-force case adds one
        /// empty record instead and sets all parts to class 1.
        /// </summary>
        public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
        {
            // create data containers
            CalcData = new List<SteelEN1993Check.EN1993_1_1.ClassificationCalcData>(8);
            // Kept in a field because CalcClassification reads it when it calls the helpers,
            // rather than taking it as a parameter.
            this.fireDesign = fireDesign;

            // zero force => section in tension
            if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
            {
                // This branch runs when N, My and Mz all pass IsZero with tolerance 0.1. Every
                // slot becomes class 1, so the profile result is 1.
                for (int i = 0, max = PartsClass.GetLength(0); i < max; i++)
                {
                    PartsClass[i] = CS.ClassOfCSS_Class1;
                }

                // Only one empty record is stored here, not eight. Code that reads records by part
                // index must cope with a list of length one.
                CalcData.Add(new ClassificationCalcData());
                return;
            }

            // calculation classification
            CalcClassification(forces, css, fy);
            RedSectPrepared = false;
        }

        private bool RedSectPrepared { get; set; }

        #endregion Public

        /// <summary>
        /// Holds one class per part at the indices given in the class summary. A full
        /// CalcClassification run overwrites all eight slots, so these defaults only show through
        /// if the class is read before Initialization.
        /// </summary>
        private int[] PartsClass = { CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, };

        private bool fireDesign;

        #region Private

        /// <summary>
        ///  0 - width
        ///  1 - depth
        ///  2 - length
        /// </summary>
        /// <param name="css"></param>
        /// <param name="fy"></param>
        private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {
            // get a shape geometry
            CssSteelShapeIrec csShape = css.Components.Items[0].Geometry as CssSteelShapeIrec;

            // get cross-section characteristics
            var csCharacteristic = css.CssCharact;

            // get maximal and minal normal stresses in part
            double maxSigma = 0;
            double minSigma = 0;

            // The extremes accumulate over every component through the ref arguments, which start
            // at 0. A section that is fully tensile or fully compressed still keeps 0 as one
            // bound.
            foreach (var csPart in css.Components.Items)
            {
                // The outlines are evaluated with the forces exactly as passed in, with no axis
                // conversion before the stress scan.
                IPolyLine2D section = csPart.Geometry.Outline;
                ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, section,
                csCharacteristic, forces);
            }

            // Sigma_E is the governing absolute stress used to scale every part's stresses.
            var sigma_E = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));

            //=================================
            // Internal parts
            var classificationCalcDataInternalParts = new ClassificationCalcData();


            //------------------
            // R-web left
            var heigh = csShape.Height - 2 * csShape.FlangeThickness - 2 * csShape.Arc;
            // Web clear height is the full height less both flange thicknesses and both root arcs.
            // For Height 300, FlangeThickness 15 and Arc 10 this is 300 - 30 - 20 = 250. With
            // WebThickness 10, the ratio is 25.
            var thickness = csShape.WebThickness;

            var ratioOfSlender = heigh / thickness;

            classificationCalcDataInternalParts.InternalPart = true;
            classificationCalcDataInternalParts.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            classificationCalcDataInternalParts.Ratio = ratioOfSlender;

            // The lever is the distance from mid-height to the inner face of a flange, 150 - 15 =
            // 135 in the example above. The end points at x = -Width/2 place this web on the
            // negative side, and 'y' marks a vertical part.
            var moment_max_webintern_z = csShape.Height / 2 - csShape.FlangeThickness;
            // Each web is given half the axial force, since the box has two webs sharing N.
            PartsClass[0] = ClassificationHelper.ClasifyInternalPart(classificationCalcDataInternalParts, forces, fy, css.CssCharact, heigh, thickness,
                                        moment_max_webintern_z,
                                        new IdaComPoint2D(-csShape.Width / 2, csShape.Height / 2),
                                        new IdaComPoint2D(-csShape.Width / 2, -csShape.Height / 2),
                                        'y', sigma_E, forces.N / 2, fireDesign);



            // This record belongs to the web at x = +Width/2, slot 1. Its c/t ratio equals slot 0
            // because the geometry is the same. Only the stresses at its own end points can give
            // it a different class.
            var classificationCalcDataLeftWeb = new ClassificationCalcData();
            //------------------
            // L-web right
            heigh = csShape.Height - 2 * csShape.FlangeThickness - 2 * csShape.Arc;
            thickness = csShape.WebThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataLeftWeb.InternalPart = true;
            classificationCalcDataLeftWeb.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            classificationCalcDataLeftWeb.Ratio = ratioOfSlender;


            moment_max_webintern_z = csShape.Height / 2 - csShape.FlangeThickness;
            PartsClass[1] = ClassificationHelper.ClasifyInternalPart(classificationCalcDataLeftWeb, forces, fy, css.CssCharact, heigh, thickness,
                                        moment_max_webintern_z,
                                        new IdaComPoint2D(csShape.Width / 2, csShape.Height / 2),
                                        new IdaComPoint2D(csShape.Width / 2, -csShape.Height / 2),
                                        'y', sigma_E, forces.N / 2, fireDesign);

            // The internal flange span runs between the webs: Width less one web thickness and two
            // arcs. For Width 200, WebThickness 10, Arc 10 and FlangeThickness 15 this gives 170
            // and a ratio of about 11.3.
            var classificationCalcDataTopFlange = new ClassificationCalcData();
            //------------------
            // left flange
            heigh = csShape.Width - csShape.WebThickness - 2 * csShape.Arc;
            thickness = csShape.FlangeThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataTopFlange.InternalPart = true;
            classificationCalcDataTopFlange.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e05");
            classificationCalcDataTopFlange.Ratio = ratioOfSlender;

            // Half the span is used as the lever, 85 in the example.
            var inner_moment_max_webintern_z = heigh / 2;

            // The end points at ±Width/2 lie at the web positions. The 'x' axis tag says the
            // part lies horizontally.
            PartsClass[2] = ClassificationHelper.ClasifyInternalPart(classificationCalcDataTopFlange, forces, fy, css.CssCharact, heigh, thickness,
                                        inner_moment_max_webintern_z,
                                        new IdaComPoint2D(-csShape.Width / 2, csShape.Height / 2),
                                        new IdaComPoint2D(csShape.Width / 2, csShape.Height / 2),
                                        'x', sigma_E, forces.N / 2, fireDesign);

            // Same span and ratio as slot 2. Only the end points move to y = -Height/2, so slot 3
            // differs from slot 2 only through bending that changes sign over the height.
            var classificationCalcDataBottomFlange = new ClassificationCalcData();
            //------------------
            // right flange
            heigh = csShape.Width - csShape.WebThickness - 2 * csShape.Arc;
            thickness = csShape.FlangeThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataBottomFlange.InternalPart = true;
            classificationCalcDataBottomFlange.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e04");
            classificationCalcDataBottomFlange.Ratio = ratioOfSlender;

            inner_moment_max_webintern_z = heigh / 2;


            // Internal flange spans receive half the axial force, the same share the webs receive.
            PartsClass[3] = ClassificationHelper.ClasifyInternalPart(classificationCalcDataBottomFlange, forces, fy, css.CssCharact, heigh, thickness,
                                        inner_moment_max_webintern_z,
                                        new IdaComPoint2D(-csShape.Width / 2, -csShape.Height / 2),
                                        new IdaComPoint2D(csShape.Width / 2, -csShape.Height / 2),
                                        'x', sigma_E, forces.N / 2, fireDesign);

            //=================================
            // Outstand parts
            var classificationCalcDataTopRightFlange = new ClassificationCalcData();
            //------------------
            // usek 
            heigh = csShape.Width / 2 - 0.5 * csShape.WebThickness - csShape.Arc;
            // Outstand length is half the width less half a web and one arc. In the example this
            // is 100 - 5 - 10 = 85, so c/t ≈ 5.67.
            thickness = csShape.FlangeThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataTopRightFlange.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e08");
            classificationCalcDataTopRightFlange.Ratio = ratioOfSlender;
            classificationCalcDataTopRightFlange.InternalPart = false;

            // Lever 0 for this tip and lever = heigh for the opposite tip. The levers mirror the
            // two sides in each flange.
            moment_max_webintern_z = 0;
            // Outstanding parts receive 0.0 as their axial force, while internal parts receive
            // N/2. The part runs from the root at x = -Width/2 - WebThickness/2 - Arc to the tip
            // at x = -Width on the top edge.
            PartsClass[4] = ClassificationHelper.ClasifyOutstandingPart(classificationCalcDataTopRightFlange, forces, fy, css.CssCharact, heigh, thickness,
                                        moment_max_webintern_z,
                                        new IdaComPoint2D(-csShape.Width / 2 - csShape.WebThickness / 2 - csShape.Arc, csShape.Height / 2),
                                        new IdaComPoint2D(-csShape.Width, csShape.Height / 2),
                                        'x', sigma_E, 0.0, fireDesign);

            var classificationCalcDataTopLeftFlange = new ClassificationCalcData();
            //------------------
            // usek 5
            heigh = csShape.Width / 2 - 0.5 * csShape.WebThickness - csShape.Arc;
            thickness = csShape.FlangeThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataTopLeftFlange.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e11");
            classificationCalcDataTopLeftFlange.Ratio = ratioOfSlender;
            classificationCalcDataTopLeftFlange.InternalPart = false;

            moment_max_webintern_z = heigh;
            // This mirror outstand runs from x = Width/2 + WebThickness/2 + Arc to x = Width on
            // the top edge, with the lever set to the full outstand length.
            PartsClass[5] = ClassificationHelper.ClasifyOutstandingPart(classificationCalcDataTopLeftFlange, forces, fy, css.CssCharact, heigh, thickness,
                                        moment_max_webintern_z,
                                        new IdaComPoint2D(csShape.Width / 2 + csShape.WebThickness / 2 + csShape.Arc, csShape.Height / 2),
                                        new IdaComPoint2D(csShape.Width, csShape.Height / 2),
                                        'x', sigma_E, 0.0, fireDesign);

            var classificationCalcDataBottomRightFlange = new ClassificationCalcData();
            //------------------
            // usek 
            heigh = csShape.Width / 2 - 0.5 * csShape.WebThickness - csShape.Arc;
            thickness = csShape.FlangeThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataBottomRightFlange.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e06");
            classificationCalcDataBottomRightFlange.Ratio = ratioOfSlender;
            classificationCalcDataBottomRightFlange.InternalPart = false;

            moment_max_webintern_z = 0;
            // The two bottom outstands repeat the top pair at y = -Height/2 with the same levers,
            // 0 and then heigh. Top and bottom results therefore differ only through the sign of
            // bending over the height.
            PartsClass[6] = ClassificationHelper.ClasifyOutstandingPart(classificationCalcDataBottomRightFlange, forces, fy, css.CssCharact, heigh, thickness,
                                        moment_max_webintern_z,
                                        new IdaComPoint2D(-csShape.Width / 2 - csShape.WebThickness / 2 - csShape.Arc, -csShape.Height / 2),
                                        new IdaComPoint2D(-csShape.Width, -csShape.Height / 2),
                                        'x', sigma_E, 0.0, fireDesign);

            var classificationCalcDataBottomLeftFlange = new ClassificationCalcData();
            //------------------
            // usek 5
            heigh = csShape.Width / 2 - 0.5 * csShape.WebThickness - csShape.Arc;
            thickness = csShape.FlangeThickness;

            ratioOfSlender = heigh / thickness;

            classificationCalcDataBottomLeftFlange.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e09");
            classificationCalcDataBottomLeftFlange.Ratio = ratioOfSlender;
            classificationCalcDataBottomLeftFlange.InternalPart = false;

            moment_max_webintern_z = heigh;
            PartsClass[7] = ClassificationHelper.ClasifyOutstandingPart(classificationCalcDataBottomLeftFlange, forces, fy, css.CssCharact, heigh, thickness,
                                        moment_max_webintern_z,
                                        new IdaComPoint2D(csShape.Width / 2 + csShape.WebThickness / 2 + csShape.Arc, -csShape.Height / 2),
                                        new IdaComPoint2D(csShape.Width, -csShape.Height / 2),
                                        'x', sigma_E, 0.0, fireDesign);

            // Record order matches PartsClass indices 0 to 7.
            CalcData.Add(classificationCalcDataInternalParts);
            CalcData.Add(classificationCalcDataLeftWeb);
            CalcData.Add(classificationCalcDataTopFlange);
            CalcData.Add(classificationCalcDataBottomFlange);
            CalcData.Add(classificationCalcDataTopRightFlange);
            CalcData.Add(classificationCalcDataTopLeftFlange);
            CalcData.Add(classificationCalcDataBottomRightFlange);
            CalcData.Add(classificationCalcDataBottomLeftFlange);
        }

        #endregion Private
    }
}
