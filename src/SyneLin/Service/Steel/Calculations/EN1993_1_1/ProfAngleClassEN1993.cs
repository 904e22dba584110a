/*
 * Classifies an angle section, or a PairCrossSection whose second component is checked as a plate,
 * for one set of internal forces. Initialization sets every part to Class1 when N, My and Mz are
 * all near zero; otherwise it runs CalcClassification. CalcClassification finds the extreme
 * stresses and picks the component with the lower minimum stress. It may then check the whole
 * angle against GetLimitOutstandFlange_AngleSection, and it classifies both legs as outstand parts
 * with GetLimitForOutstandPart. Part classes go to PartsClass, where GetProfileClassification
 * takes the highest, and each check adds a record to CalcData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Analysis;
using CI;
using CI.Common;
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
    class ProfAngleClassEN1993 : ICssClassification
    {
        #region Public

        /// <summary>
        /// CalcData is null until Initialization runs and is rebuilt on every call, so records
        /// never pile up across calls.
        /// </summary>
        private IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> CalcData { get; set; } = null;
        /// <summary>
        /// PartsClass[0] is the leg whose flat length uses Depth, [1] the leg using Width, and [2]
        /// the whole-angle check. The profile takes the highest entry, starting from 0.
        /// </summary>
        public int GetProfileClassification()
        {
            var profileClassification = 0;
            foreach (var partClass in PartsClass)
            {
                if (partClass > profileClassification)
                {
                    profileClassification = partClass;
                }
            }

            return profileClassification;
        }

        public IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> GetProfileClassificationCalculationData()
        {
            return CalcData;
        }

        public void GetReducedSection()
        {

        }

        public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
        {
            // create data containers
            CalcData = new List<SteelEN1993Check.EN1993_1_1.ClassificationCalcData>(2);
            // fireDesign is kept for the limit calls made inside CalcClassification.
            this.fireDesign = fireDesign;

            // zero force => section in tension
            if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
            {
                // With N, My and Mz all zero within 0.1, every part becomes Class1 and one empty
                // record is stored. CalcClassification is skipped on this path.
                for (int i = 0, max = PartsClass.Count(); i < max; i++)
                {
                    PartsClass[i] = CS.ClassOfCSS_Class1;
                }

                CalcData.Add(new ClassificationCalcData());
                return;
            }

            // calculation classification
            CalcClassification(forces, css, fy);
            // RedSectPrepared is reset only on the path that ran CalcClassification.
            RedSectPrepared = false;
        }

        private bool RedSectPrepared { get; set; }

        #endregion Public

        /// <summary>
        /// This is instance state, so its values persist between Initialization calls.
        /// CalcClassification can return before entries 0 and 1 are rewritten.
        /// </summary>
        private int[] PartsClass = { CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class3, CS.ClassOfCSS_Class1 };

        private bool fireDesign;

        #region Private

        /// <summary>
        ///  0 - width
        ///  1 - depth
        ///  2 - length
        /// </summary>
        /// <param name="css"></param>
        /// <param name="fy"></param>
        private void CalcClassification(IInternalForce forcesLCS, ICrossSection css, double fy)
        {
            //force in css LCS => must be convert to GCS
            IInternalForce forcesGCS = new InternalForce(forcesLCS as InternalForce);

            // System.Windows.Media.Matrix.Rotate takes degrees, so the section angle Alpha is
            // converted from radians and negated. The matrix is used only for the single-component
            // point transforms.
            Matrix rotation;
            rotation = new Matrix();
            rotation.Rotate(-css.CssCharact.Alpha / Math.PI * 180);

            bool twoParts = false;
            // For a PairCrossSection the copied forces are used unchanged. Otherwise they are
            // converted with CalcGCSForces.
            if (css is PairCrossSection)
            {
                twoParts = true;
            }
            else
            {
                forcesGCS = ClassificationHelper.CalcGCSForces(css, forcesLCS);
            }

            // The angle dimensions always come from component 0, even when the stress points below
            // are taken from component 1.
            CssSteelAngle csAngle = css.Components.Items[0].Geometry as CssSteelAngle;

            var csCharacteristic = css.CssCharact;
            // This index selects the component whose outline supplies the stress points: 0 for the
            // angle, or 1 when the second component has the lower minimum stress.
            int partWithMaxCompression = 0;

            double maxSigma = 0;
            double minSigma = 0;

            // The extreme stresses start from component 0's outline. The pair case uses
            // GetMaxAndMinSigma, and the other case uses the GCS variant.
            IPolyLine2D section = css.Components.Items[0].Geometry.Outline;
            if (twoParts)
                ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, section,
                csCharacteristic, forcesGCS);
            else
                ClassificationHelper.GetMaxAndMinSigmaGCS(ref maxSigma, ref minSigma, section,
                csCharacteristic, forcesGCS);


            double maxSigmaAngle = maxSigma;
            double minSigmaAngle = minSigma;

            double maxSigmaPlate = maxSigma;
            double minSigmaPlate = minSigma;

            // The second component is examined only for a pair with Mz outside a tolerance of 1.
            // Its extremes then widen the overall max and min used later.
            if (twoParts && !forcesGCS.Mz.IsZero(1))
            {
                maxSigmaPlate = 0;
                minSigmaPlate = 0;
                section = css.Components.Items[1].Geometry.Outline;

                ClassificationHelper.GetMaxAndMinSigma(ref maxSigmaPlate, ref minSigmaPlate, section,
                    csCharacteristic, forcesGCS);

                if (minSigma > minSigmaPlate)
                {
                    partWithMaxCompression = 1;
                }

                maxSigma = Math.Max(maxSigma, maxSigmaPlate);
                minSigma = Math.Min(minSigma, minSigmaPlate);
            }

            double limit1 = -1;
            double limit2 = -1;

            // Reset before the angle check, so a passed or skipped check leaves Class1.
            PartsClass[2] = CS.ClassOfCSS_Class1;
            var outstandAngleFlangeClass = false;
            // The angle check runs only when both extreme stresses of the selected component are
            // negative. Otherwise limit1 and limit2 stay −1 and no angle record is added.
            if (partWithMaxCompression == 1)
            {
                if ((maxSigmaPlate < 0) && (minSigmaPlate < 0))
                {
                    LimitsForClassificationEN1993.GetLimitOutstandFlange_AngleSection(fy, this.fireDesign, ref limit1, ref limit2);
                    outstandAngleFlangeClass = true;
                }
            }
            else
            {
                if ((maxSigmaAngle < 0) && (minSigmaAngle < 0))
                {
                    LimitsForClassificationEN1993.GetLimitOutstandFlange_AngleSection(fy, this.fireDesign, ref limit1, ref limit2);
                    outstandAngleFlangeClass = true;
                }
            }

            if (outstandAngleFlangeClass)
            {
                // Example: Width 80, Depth 100 and Thickness 8 give ratio 1 = 180/16 = 11.25 and
                // ratio 2 = 100/8 = 12.5. With fy = 355e6, limit1 ≈ 9.36, so the first test below
                // fails.
                var ratioSlendernessCurveArg1 = (csAngle.Width + csAngle.Depth) / (2 * csAngle.Thickness);
                var ratioSlendernessCurveArg2 = Math.Max(csAngle.Width, csAngle.Depth) / csAngle.Thickness;

                ClassificationCalcData classificationCalcData = new ClassificationCalcData();
                // The first exceeded limit sets PartsClass[2] to Class4, stores that record and
                // returns. PartsClass[0] and [1] keep their earlier values, and no leg records are
                // added.
                if (limit1 < ratioSlendernessCurveArg1)
                {
                    classificationCalcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e15");
                    classificationCalcData.Ratio = ratioSlendernessCurveArg1;
                    classificationCalcData.Class3Limit = limit1;
                    PartsClass[2] = CS.ClassOfCSS_Class4;
                    CalcData.Add(classificationCalcData);
                    return;
                }
                if (limit2 < ratioSlendernessCurveArg2)
                {
                    classificationCalcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e16");
                    classificationCalcData.Ratio = ratioSlendernessCurveArg2;
                    classificationCalcData.Class3Limit = limit2;
                    PartsClass[2] = CS.ClassOfCSS_Class4;
                    CalcData.Add(classificationCalcData);
                    return;
                }

                // Both checks passed here. The record kept is the one with the larger
                // limit-to-ratio quotient, and the second check wins near-ties within 0.001. For
                // example, limits 11.5 and 15 with ratios 10 and 12 give 1.15 and 1.25, so the
                // second check is stored.
                var maxRatio = Math.Max(limit2 / ratioSlendernessCurveArg2, limit1 / ratioSlendernessCurveArg1);
                if ((limit2 / ratioSlendernessCurveArg2).IsEqual(maxRatio, 0.001))
                {
                    classificationCalcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e16");
                    classificationCalcData.Ratio = ratioSlendernessCurveArg2;
                    classificationCalcData.Class3Limit = limit2;
                }
                else
                {
                    classificationCalcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e15");
                    classificationCalcData.Ratio = ratioSlendernessCurveArg1;
                    classificationCalcData.Class3Limit = limit1;
                }
                PartsClass[2] = CS.ClassOfCSS_Class1;
                CalcData.Add(classificationCalcData);
            }



            // The points come from fixed outline positions: the start point and the end points of
            // segments 0, 7, 3 and 4. The code therefore needs at least eight segments in that
            // fixed order.
            var p1 = css.Components.Items[partWithMaxCompression].Geometry.Outline.StartPoint;
            var p2 = css.Components.Items[partWithMaxCompression].Geometry.Outline.Segments[0].EndPoint;
            var p3 = css.Components.Items[partWithMaxCompression].Geometry.Outline.Segments[7].EndPoint;
            var p4 = css.Components.Items[partWithMaxCompression].Geometry.Outline.Segments[3].EndPoint;
            var p5 = css.Components.Items[partWithMaxCompression].Geometry.Outline.Segments[4].EndPoint;

            // This is the largest stress magnitude over both components, passed with fy to
            // AplySigmaFactor for every point stress below.
            var maxSigmaToCalc = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));

            // The flat length c excludes the thickness and root radius. Depth 100, Thickness 8 and
            // Rw 10 give c = 82 and c/t = 10.25.
            var c_heigh = csAngle.Depth - csAngle.Thickness - csAngle.Rw;
            var t_depth = csAngle.Thickness;
            // x-part
            var c_to_t = c_heigh / t_depth;

            ClassificationCalcData armClassCalcDataX = new ClassificationCalcData();
            armClassCalcDataX.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e13");
            armClassCalcDataX.Ratio = c_to_t;
            armClassCalcDataX.InternalPart = false;

            //   max(-N/A +My/Wy - Mz/Wz, -N/A -My/Wy + Mz/Wz)
            //   it is faster to composit force then Sigma and than apply One Sigma
            //   because this operation is linear
            var sigma_xp5 = -forcesGCS.Mz * (p1.X - csCharacteristic.Cgx) / csCharacteristic.Iy - forcesGCS.My * (p5.Y - csCharacteristic.Cgy) / csCharacteristic.Ix;
            var sigma_xp3 = -forcesGCS.Mz * (p3.X - csCharacteristic.Cgx) / csCharacteristic.Iy - forcesGCS.My * (p3.Y - csCharacteristic.Cgy) / csCharacteristic.Ix;
            // For a pair, the bending stresses computed at (p1.X, p5.Y) and p3 are kept; they pair
            // Mz with Iy and My with Ix. Otherwise both are replaced by CalcSigmaGCS at the
            // rotated points, summing its two ref outputs.
            if (!twoParts)
            {
                double minCompStress = 0;
                double maxTensionStress = 0;

                ClassificationHelper.CalcSigmaGCS(ref minCompStress, ref maxTensionStress,
                                      rotation.Transform((System.Windows.Point)new IdaComPoint2D(p1.X, p5.Y)),
                                      csCharacteristic, forcesGCS);

                sigma_xp5 = minCompStress + maxTensionStress;

                minCompStress = 0;
                maxTensionStress = 0;

                ClassificationHelper.CalcSigmaGCS(ref minCompStress, ref maxTensionStress,
                                      rotation.Transform((System.Windows.Point)new IdaComPoint2D(p3.X, p3.Y)),
                                      csCharacteristic, forcesGCS);

                sigma_xp3 = minCompStress + maxTensionStress;
            }

            // Both ends get the same N/A before AplySigmaFactor.
            var stressX_1 = ClassificationHelper.AplySigmaFactor(sigma_xp5 + forcesGCS.N / csCharacteristic.A, maxSigmaToCalc, fy);
            var stressX_2 = ClassificationHelper.AplySigmaFactor(sigma_xp3 + forcesGCS.N / csCharacteristic.A, maxSigmaToCalc, fy);
            var psi_1 = stressX_1;
            var psi_2 = stressX_2;

            // A tension-only leg is Class1 with no limits recorded.
            if (ClassificationHelper.IsTension(stressX_1, stressX_2))
            {
                PartsClass[0] = CS.ClassOfCSS_Class1;
                armClassCalcDataX.TensionOnly = true;
            }
            else
            {
                double wpl;
                // The value returned by CalculateWpl for the two leg rectangles is used below as a
                // length along the leg and compared with c_heigh.
                SectionModulusCalculator.CalculateWpl(new List<Rectangle2D>() {
                        new Rectangle2D(csAngle.Thickness, csAngle.Depth - csAngle.Thickness, true),
                        new Rectangle2D(csAngle.Width, csAngle.Thickness, true) },
                        out wpl);
                // vypocte z komponent
                var zpl = wpl;

                // pokud je yy < 0
                if (forcesLCS.My < 0)
                {
                    // With LCS My negative, the length is measured from the other edge: wpl =
                    // Depth − wpl, and zpl is one thickness shorter.
                    wpl = csAngle.Depth - wpl;
                    zpl = wpl - csAngle.Thickness;
                }


                // The shift for the axial force is half of N/(t·fy). For example, N = −1e5, t =
                // 0.008 and fy = 3.55e8 give na ≈ 0.0176, which is halved again for a pair.
                var na = -1 * forcesGCS.N / (t_depth * fy) / 2.0;
                if (twoParts) na *= 0.5; // because influnce of normal forces at too plates from two angles
                zpl = zpl + na;

                var alpha = 0.0;

                // alpha is zpl/c capped at 1; zpl = 41 with c = 82 gives 0.5. It is forced to 1
                // for a pair with Mz beyond 1, or when LCS Mz is negative. A negative zpl gives
                // alpha ≤ 0, which GetLimitForOutstandPart treats as tension-only.
                if (twoParts && !forcesGCS.Mz.IsZero(1))
                {
                    alpha = 1;
                }
                else
                {
                    if (zpl < c_heigh)
                    {
                        alpha = zpl / c_heigh;
                    }
                    else
                    {
                        alpha = 1.0;
                    }

                    if (forcesLCS.Mz < 0)
                    {
                        alpha = 1.0;
                    }
                }

                // When both end stresses are near zero the leg is Class1, and Psi, Alpha and the
                // limits are not filled in.
                if ((Math.Abs(stressX_1) < Extension.EPS) && (Math.Abs(stressX_2) < 0.0001))
                {
                    PartsClass[0] = CS.ClassOfCSS_Class1;
                }
                else
                {
                    // Bending stresses below 1 in magnitude on both ends force alpha = 1, whatever
                    // zpl gave.
                    if (Math.Max(Math.Abs(sigma_xp5), Math.Abs(sigma_xp3)) < 1)
                    {
                        alpha = 1;
                    }

                    // The stresses are negated before GetLimitForOutstandPart and CalcPsi, so
                    // their sign branches see the opposite sign of stressX_1 and stressX_2.
                    LimitsForClassificationEN1993.ClassLimit classLimit
                        = LimitsForClassificationEN1993.GetLimitForOutstandPart(-stressX_1, -stressX_2, alpha, fy, fireDesign);

                    PartsClass[0] = ClassificationHelper.GetClassification(classLimit, c_to_t);

                    armClassCalcDataX.Psi = LimitsForClassificationEN1993.CalcPsi(-stressX_1, -stressX_2);
                    armClassCalcDataX.Alpha = alpha;
                    armClassCalcDataX.Class1Limit = classLimit.Class1Limit;
                    armClassCalcDataX.Class2Limit = classLimit.Class2Limit;
                    armClassCalcDataX.Class3Limit = classLimit.Class3Limit;
                }
            }

            // F1, F2 and Classification are set on every path, including tension-only.
            armClassCalcDataX.F1 = stressX_1;
            armClassCalcDataX.F2 = stressX_2;
            armClassCalcDataX.Classification = PartsClass[0];
            //--------------
            c_heigh = csAngle.Width - csAngle.Thickness - csAngle.Rw;
            // The second leg repeats the first leg's steps using Width. Width 80, Thickness 8 and
            // Rw 10 give c = 62 and c/t = 7.75.
            t_depth = csAngle.Thickness;

            // y -part
            c_to_t = c_heigh / t_depth;

            ClassificationCalcData armClassCalcDataY = new ClassificationCalcData();

            armClassCalcDataY.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e03");
            armClassCalcDataY.Ratio = c_to_t;
            armClassCalcDataY.InternalPart = false;

            sigma_xp5 = -forcesGCS.Mz * (p4.X - csCharacteristic.Cgx) / csCharacteristic.Iy - forcesGCS.My * (p1.Y - csCharacteristic.Cgy) / csCharacteristic.Ix;
            sigma_xp3 = -forcesGCS.Mz * (p2.X - csCharacteristic.Cgx) / csCharacteristic.Iy - forcesGCS.My * (p2.Y - csCharacteristic.Cgy) / csCharacteristic.Ix;
            // The stress points for this leg are (p4.X, p1.Y) and p2, and they are handled as for
            // the first leg.
            if (!twoParts)
            {
                double minCompStress = 0;
                double maxTensionStress = 0;

                ClassificationHelper.CalcSigmaGCS(ref minCompStress, ref maxTensionStress,
                                      rotation.Transform((System.Windows.Point)new IdaComPoint2D(p4.X, p1.Y)),
                                      csCharacteristic, forcesGCS);

                sigma_xp5 = minCompStress + maxTensionStress;

                minCompStress = 0;
                maxTensionStress = 0;

                ClassificationHelper.CalcSigmaGCS(ref minCompStress, ref maxTensionStress,
                                      rotation.Transform((System.Windows.Point)new IdaComPoint2D(p2.X, p2.Y)),
                                      csCharacteristic, forcesGCS);

                sigma_xp3 = minCompStress + maxTensionStress;
            }

            var stressY_1 = ClassificationHelper.AplySigmaFactor(sigma_xp5 + forcesGCS.N / csCharacteristic.A, maxSigmaToCalc, fy);
            var stressY_2 = ClassificationHelper.AplySigmaFactor(sigma_xp3 + forcesGCS.N / csCharacteristic.A, maxSigmaToCalc, fy);
            psi_1 = stressY_1;
            psi_2 = stressY_2;

            if (ClassificationHelper.IsTension(stressY_1, stressY_2))
            {
                PartsClass[1] = CS.ClassOfCSS_Class1;
                armClassCalcDataY.TensionOnly = true;
            }
            else
            {
                // The rectangles are swapped relative to the first leg. Unlike the first leg, the
                // sign tests below read the GCS forces, with a threshold of −1 for My.
                double wpl;
                // vypocte z komponent
                SectionModulusCalculator.CalculateWpl(new List<Rectangle2D>() {
                        new Rectangle2D(csAngle.Depth, csAngle.Thickness, true),
                        new Rectangle2D(csAngle.Thickness, csAngle.Width - csAngle.Thickness, true) },
                        out wpl);

                // pokud je yy < 0
                if (forcesGCS.My < -1) // pokud je zaporne je tlak na hrane flange, coz je u uhelniku nejvetsi tlak
                {
                    // GCS My below −1 replaces the length with c_heigh, so zpl becomes c − t.
                    wpl = c_heigh;
                }

                var zpl = wpl - csAngle.Thickness;

                // pokud je zz < 0
                if (forcesGCS.Mz < 0)
                {
                    // A negative GCS Mz mirrors the length as Width − wpl and uses it directly as
                    // zpl, overriding the value just computed.
                    wpl = csAngle.Width - wpl;
                    zpl = wpl;
                }

                // normalova elipsa
                var na = -1 * forcesGCS.N / (t_depth * fy) / 2;
                if (twoParts) na *= 0.5; // because influnce of normal forces at too plates from two angles
                zpl = zpl + na;

                var alpha = 0.0;
                // The alpha rules are the same as for the first leg, except that GCS My below −1,
                // not LCS Mz, forces alpha to 1.
                if (twoParts && !forcesGCS.Mz.IsZero(1))
                {
                    alpha = 1;
                }
                else
                {
                    if (zpl < c_heigh)
                    {
                        alpha = zpl / c_heigh;
                    }
                    else
                    {
                        alpha = 1;
                    }

                    // pokud je moment zaporny, tak se nerozpada
                    if (forcesGCS.My < -1)
                    {
                        alpha = 1;
                    }
                }

                if ((Math.Abs(stressY_1) < Extension.EPS) && (Math.Abs(stressY_2) < 0.0001))
                {
                    PartsClass[1] = CS.ClassOfCSS_Class1;
                }
                else
                {
                    if (Math.Max(Math.Abs(sigma_xp5), Math.Abs(sigma_xp3)) < 1)
                    {
                        alpha = 1;
                    }

                    LimitsForClassificationEN1993.ClassLimit classLimit
                        = LimitsForClassificationEN1993.GetLimitForOutstandPart(-stressY_1, -stressY_2, alpha, fy, fireDesign);

                    PartsClass[1] = ClassificationHelper.GetClassification(classLimit, c_to_t);

                    armClassCalcDataY.Psi = LimitsForClassificationEN1993.CalcPsi(-stressY_1, -stressY_2);
                    armClassCalcDataY.Alpha = alpha;
                    armClassCalcDataY.Class1Limit = classLimit.Class1Limit;
                    armClassCalcDataY.Class2Limit = classLimit.Class2Limit;
                    armClassCalcDataY.Class3Limit = classLimit.Class3Limit;
                }
            }

            armClassCalcDataY.F1 = stressY_1;
            armClassCalcDataY.F2 = stressY_2;
            armClassCalcDataY.Classification = PartsClass[1];

            // The leg records are appended after any angle record, with the Depth leg first.
            CalcData.Add(armClassCalcDataX);
            CalcData.Add(armClassCalcDataY);
        }
        #endregion Private
    }
}
