/*
 * Classifies a steel section for EN 1993-1-1 by checking two plate legs of the steel angle that
 * forms its first component, under given forces N, My, Mz and yield strength fy. Initialization
 * must run before either getter. It takes one of two paths: it marks every part class 1 when all
 * three forces are near zero, or it runs CalcClassification. CalcClassification fills PartsClass
 * and appends one ClassificationCalcData per leg: first the Depth leg, then the Width leg.
 * GetProfileClassification then returns the highest part class, and
 * GetProfileClassificationCalculationData returns the list built by the latest Initialization.
 */
using System;
using CI;
using CI.Analysis;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    internal class ProfBox2LClassEN1993 : ICssClassification
    {
        /// <summary>
        /// Class per leg: index 0 is the Depth leg and index 1 is the Width leg. The starting value
        /// 3 is what a query made before Initialization reports, and every Initialization path
        /// overwrites both entries.
        /// </summary>
        readonly int[] PartsClass = new int[] { 3, 3 };
        bool fireDesign;

        private IList<ClassificationCalcData> CalcData { get; set; }

        /// <summary>
        /// Returns the highest class over all parts; for example, PartsClass {1, 3} gives 3.
        /// </summary>
        public int GetProfileClassification()
        {
            int maxClass = 0;
            foreach (int partClass in PartsClass)
            {
                if (partClass > maxClass)
                    maxClass = partClass;
            }
            return maxClass;
        }

        public IList<ClassificationCalcData> GetProfileClassificationCalculationData()
        {
            return CalcData;
        }

        public void GetReducedSection() { } 

        private bool RedSectPrepared { get; set; }


        public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
        {
            // A fresh list on each call keeps results from an earlier force set from piling up;
            // the capacity 2 matches the two legs.
            CalcData = new List<ClassificationCalcData>(2);
            this.fireDesign = fireDesign;
            // When N, My and Mz all pass IsZero(0.1), there is no stress to classify against. Both
            // legs become class 1, and the list gets a single default entry instead of one entry
            // per leg.
            if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
            {
                for (int i = 0, n = PartsClass.GetLength(0); i < n; i++)
                {
                    PartsClass[i] = 1;
                }
                CalcData.Add(new ClassificationCalcData());
                return;
            }

            CalcClassification(forces, css, fy);
            RedSectPrepared = false;
        }

        void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {

            // Leg dimensions come only from this first component, and the geometry must be a
            // CssSteelAngle for the property reads below to work.
            CssSteelAngle singleAngle = css.Components.Items[0].Geometry as CssSteelAngle;
            ICssCharacteristics charact = css.CssCharact;
            double maxSigmaAbs = 0;
            {
                ClassificationCalcData calcData = new ClassificationCalcData();
                // Clear leg length leaves out Rw; for example, Depth 100, Rw 10 and Thickness 10
                // give length 90 and ratio 9.
                double length = singleAngle.Depth - singleAngle.Rw;
                double thickness = singleAngle.Thickness;
                double ratio = length / thickness;
                double maxSigma = 0;
                double minSigma = 0;
                IPolyLine2D contour = null;

                // Accumulates the extreme stresses of every component outline into maxSigma and
                // minSigma. After the loop, contour holds the last component's outline, which the
                // edge coordinates below read.
                for (int i = 0, n = css.Components.Items.Count; i < n; i++)
                {
                    contour = css.Components.Items[i].Geometry.Outline;
                    ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, contour, charact, forces);
                }

                // The largest absolute stress anywhere in the section; both legs scale their edge
                // stresses against it.
                maxSigmaAbs = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));


                // Distances of two points of the last outline from the centroid height Cgy; they
                // are used as the lever arms of My for the leg ends.
                double zd = contour.Segments[7].EndPoint.Y - charact.Cgy;
                double zg = contour.StartPoint.Y - charact.Cgy;
                double halfB = singleAngle.Width / 2;

                // Each edge stress sums three terms: My over Ix, Mz over Iy and N over A. The Mz
                // term uses |Mz| at half the width, so it always lowers the stress. Positive means
                // tension, which is how IsTension reads it.
                double stress_d = -forces.My * zd / charact.Ix - Math.Abs(forces.Mz) * halfB / charact.Iy + forces.N / charact.A;
                double stress_g = -forces.My * zg / charact.Ix - Math.Abs(forces.Mz) * halfB / charact.Iy + forces.N / charact.A;

                // Both edge stresses are rescaled by AplySigmaFactor against the section's peak
                // stress and fy before they are used for Psi and the limits.
                double sigmaOneY = ClassificationHelper.AplySigmaFactor(stress_d, maxSigmaAbs, fy);
                double sigmaSecondY = ClassificationHelper.AplySigmaFactor(stress_g, maxSigmaAbs, fy);

                #region Calculate alpha

                // Starting distance along the leg; for example, Depth 100 and Thickness 10 give 55
                // - 10 = 45.
                double yPartDistance = (singleAngle.Depth + singleAngle.Thickness) / 2 - singleAngle.Thickness;

                // With negative My, the distance is measured from the other end of the leg: with
                // length 90, a distance of 40 would become 50.
                if (forces.My < 0)
                {
                    yPartDistance = length - yPartDistance;
                }

                /// Normal force must be decreased by bending force caused by eccentrically placed normal force
                /// the bending force is mutiplied by 0.5 to suppose the normal force is placed in the half pipe wall distance, that is conservative
                double Mz = -0.5 * forces.N / (thickness * fy) / 2;

                // The shift equals -N/(4·thickness·fy). For example, N 40000, thickness 10 and fy
                // 250 give -4, so 45 becomes 41 and alpha = 41/90 ≈ 0.46.
                yPartDistance += Mz;

                double alpha = 0;
                // Alpha is the shifted distance as a share of the length, capped at 1 once the
                // distance reaches the full length.
                if (yPartDistance < length)
                {
                    alpha = yPartDistance / length;
                }
                else
                {
                    alpha = 1;
                }

                #endregion

                // The stresses are negated here and in the limit lookup, so compression, negative
                // in this code, enters these routines as a positive value.
                calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaOneY, -sigmaSecondY);
                // With a non-negligible Mz and Psi above -0.5, the leg is treated as fully
                // compressed (alpha = 1) instead of using the distance-based value.
                if (!forces.Mz.IsZero(0.1) && calcData.Psi > -0.5)
                {
                    alpha = 1;
                }

                // If neither raw edge stress reaches 0.001, the leg has no meaningful tension, so
                // alpha is forced to 1.
                if (Math.Max(stress_d, stress_g) < 0.001)
                {
                    alpha = 1;
                }

                calcData.InternalPart = true;
                calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
                calcData.Ratio = ratio;

                // When both edges are in tension, the leg gets class 1 without any limits.
                // Otherwise, the limits for an internal part are looked up, stored, and compared
                // with the width-to-thickness ratio.
                if (IsTension(sigmaOneY, sigmaSecondY))
                {
                    calcData.TensionOnly = true;
                    PartsClass[0] = 1;
                }
                else
                {
                    LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForInternalPart(-sigmaOneY, -sigmaSecondY, alpha, fy, fireDesign);

                    calcData.Class1Limit = classLimit.Class1Limit;
                    calcData.Class2Limit = classLimit.Class2Limit;
                    calcData.Class3Limit = classLimit.Class3Limit;


                    PartsClass[0] = ClassificationHelper.GetClassification(classLimit, ratio);
                }

                calcData.Alpha = alpha;
                calcData.F1 = sigmaOneY;
                calcData.F2 = sigmaSecondY;
                calcData.Classification = PartsClass[0];

                CalcData.Add(calcData);
            }

            #region leg b

            {
                ClassificationCalcData calcData = new ClassificationCalcData();
                // The second leg repeats the procedure, using Width minus Rw as its length.
                double length = singleAngle.Width - singleAngle.Rw;
                double thickness = singleAngle.Thickness;
                double ratio = length / thickness;

                // Edge stresses are taken at x = ±Width/2 and y = (Depth + Thickness)/2. |My|
                // always lowers both ends, while the signed Mz raises one end and lowers the
                // other.
                double xd = singleAngle.Width / 2;
                double xg = -1 * singleAngle.Width / 2;
                double y = (singleAngle.Depth + singleAngle.Thickness) / 2;
                double stress_d = -1 * Math.Abs(forces.My) * y / charact.Ix + forces.Mz * xd / charact.Iy + forces.N / charact.A;
                double stress_g = -1 * Math.Abs(forces.My) * y / charact.Ix + forces.Mz * xg / charact.Iy + forces.N / charact.A;

                double sigmaOneY = ClassificationHelper.AplySigmaFactor(stress_d, maxSigmaAbs, fy);
                double sigmaSecondY = ClassificationHelper.AplySigmaFactor(stress_g, maxSigmaAbs, fy);

                #region Calculate alpha

                // Alpha starts from half the width. For example, Width 100, Rw 10 and the same -4
                // shift give 46/90 ≈ 0.51.
                double yPartDistance = singleAngle.Width / 2;


                /// Normal force must be decreased by bending force caused by eccentrically placed normal force
                /// the bending force is mutiplied by 0.5 to suppose the normal force is placed in the half pipe wall distance, that is conservative
                double Mz = -0.5 * forces.N / (thickness * fy) / 2;

                yPartDistance += Mz;

                double alpha = 0;
                if (yPartDistance < length)
                {
                    alpha = yPartDistance / length;
                }
                else
                {
                    alpha = 1;
                }

                #endregion

                calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-sigmaOneY, -sigmaSecondY);
                // For this leg, the override to alpha = 1 depends on My rather than Mz.
                if (!forces.My.IsZero(0.1) && calcData.Psi > -0.5)
                {
                    alpha = 1;
                }

                // Unlike the Depth leg, this check uses the scaled sigmas rather than the raw
                // stresses.
                if (Math.Max(sigmaOneY, sigmaSecondY) < 0.001)
                {
                    alpha = 1;
                }

                calcData.InternalPart = true;
                calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e02");
                calcData.Ratio = ratio;

                if (IsTension(sigmaOneY, sigmaSecondY))
                {
                    calcData.TensionOnly = true;
                    PartsClass[1] = 1;
                }
                else
                {
                    LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForInternalPart(-sigmaOneY, -sigmaSecondY, alpha, fy, fireDesign);

                    calcData.Class1Limit = classLimit.Class1Limit;
                    calcData.Class2Limit = classLimit.Class2Limit;
                    calcData.Class3Limit = classLimit.Class3Limit;

                    PartsClass[1] = ClassificationHelper.GetClassification(classLimit, ratio);
                }

                calcData.Alpha = alpha;
                calcData.F1 = sigmaOneY;
                calcData.F2 = sigmaSecondY;
                calcData.Classification = PartsClass[1];

                CalcData.Add(calcData);
            }

            #endregion
        }

        /// <summary>
        /// True only when both values are at least 1e-6; for example, (5, 0) returns false, so an
        /// edge at zero stress counts as not in tension.
        /// </summary>
        static bool IsTension(double sigma1, double sigma2)
        {
            if (sigma1 >= 1e-06 && sigma2 >= 1e-06)
            {
                return true;
            }
            else
            {
                return false;
            }

        }


    }
}
