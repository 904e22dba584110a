/*
 * Classifies a section for EN 1993-1-1 as four internal plate parts, with dimensions taken from
 * the steel angle that forms the first component. Two vertical parts span twice the angle Depth,
 * and two horizontal parts span twice its Width. Initialization must run first. It either marks
 * all parts class 1 when N, My and Mz are near zero, or runs CalcClassification.
 * CalcClassification finds the peak stress across all outlines, then classifies each part with
 * ClassificationHelper.ClasifyInternalPart and appends the four records in part order.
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
    internal class ProfBox4LClassEN1993 : ICssClassification
    {
        /// <summary>
        /// Class per part: left vertical, right vertical, top, bottom. Each Initialization
        /// overwrites every entry.
        /// </summary>
        readonly int[] PartsClass = new int[] { 3, 3, 3, 3 };
        private bool fireDesign;

        private IList<ClassificationCalcData> CalcData { get; set; }

        /// <summary>
        /// Returns the highest class among the parts; for example, {2, 2, 1, 3} gives 3.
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

            // A fresh list on every call, sized for the four parts.
            CalcData = new List<ClassificationCalcData>(4);
            this.fireDesign = fireDesign;
            // With N, My and Mz all passing IsZero(0.1), every part becomes class 1, and a single
            // default entry stands in for the four part records.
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

            // All part sizes come from this first component's angle geometry.
            CssSteelAngle singleAngle = css.Components.Items[0].Geometry as CssSteelAngle;

            ICssCharacteristics charact = css.CssCharact;
            #region calculation of maximum signma
            // The largest absolute stress over every component outline is shared by all four part
            // checks.
            double maxSigma = 0;
            double minSigma = 0;
            foreach (var component in css.Components.Items)
            {
                IPolyLine2D contour = component.Geometry.Outline;
                ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, contour, charact, forces);
            }
            double maxSigmaAbs = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));
            #endregion

            #region calculation of class component 1
            ClassificationCalcData calcData = new ClassificationCalcData();
            // The vertical part spans two angle depths minus both thicknesses and radii; for
            // example, Depth 100, Thickness 10 and Rw 10 give 200 - 20 - 20 = 160 and ratio 16.
            double length = singleAngle.Depth * 2 - 2 * singleAngle.Thickness - 2 * singleAngle.Rw;
            double thickness = singleAngle.Thickness;
            double ratio = length / thickness;
            calcData.InternalPart = true;
            calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            calcData.Ratio = ratio;
            double partDistance = length / 2;
            // The left vertical part runs at x = -Width from y = +Depth to -Depth, with mid-length
            // as the part distance. It is checked about 'y' with half of N.
            PartsClass[0] = ClassificationHelper.ClasifyInternalPart(calcData, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-singleAngle.Width, singleAngle.Depth), new IdaComPoint2D(-singleAngle.Width, -singleAngle.Depth), 'y', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 2
            ClassificationCalcData calcData2 = new ClassificationCalcData();
            length = singleAngle.Depth * 2 - 2 * singleAngle.Thickness - 2 * singleAngle.Rw;
            thickness = singleAngle.Thickness;
            ratio = length / thickness;
            calcData2.InternalPart = true;
            calcData2.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            calcData2.Ratio = ratio;
            partDistance = length / 2;
            // The right vertical part mirrors the left at x = +Width.
            PartsClass[1] = ClassificationHelper.ClasifyInternalPart(calcData2, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(singleAngle.Width, singleAngle.Depth), new IdaComPoint2D(singleAngle.Width, -singleAngle.Depth), 'y', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 3
            ClassificationCalcData calcData3 = new ClassificationCalcData();
            // The horizontal part spans two angle widths minus both thicknesses and radii; for
            // example, Width 100 gives 2·(100 - 10 - 10) = 160.
            length = 2 * (singleAngle.Width - singleAngle.Thickness - singleAngle.Rw);
            thickness = singleAngle.Thickness;
            ratio = length / thickness;
            calcData3.InternalPart = true;
            calcData3.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e05");
            calcData3.Ratio = ratio;
            partDistance = length / 2;
            // The top part runs from -Width to +Width at y = +Depth and is checked about 'x'.
            PartsClass[2] = ClassificationHelper.ClasifyInternalPart(calcData3, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-singleAngle.Width, singleAngle.Depth), new IdaComPoint2D(singleAngle.Width, singleAngle.Depth), 'x', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 4
            ClassificationCalcData calcData4 = new ClassificationCalcData();
            length = 2 * (singleAngle.Width - singleAngle.Thickness - singleAngle.Rw);
            thickness = singleAngle.Thickness;
            ratio = length / thickness;
            calcData4.InternalPart = true;
            calcData4.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e04");
            calcData4.Ratio = ratio;
            partDistance = length / 2;
            // The bottom part uses the same span at y = -Depth.
            PartsClass[3] = ClassificationHelper.ClasifyInternalPart(calcData4, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-singleAngle.Width, -singleAngle.Depth), new IdaComPoint2D(singleAngle.Width, -singleAngle.Depth), 'x', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            // Records are appended after all classifications, in the same order as PartsClass.
            CalcData.Add(calcData);
            CalcData.Add(calcData2);
            CalcData.Add(calcData3);
            CalcData.Add(calcData4);
        }

    }
}
