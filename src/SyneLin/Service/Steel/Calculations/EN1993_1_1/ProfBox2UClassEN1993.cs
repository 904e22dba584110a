/*
 * Classifies a section for EN 1993-1-1 as four internal plate parts: two webs and two flanges,
 * sized from the steel channel that forms the first component. Initialization must run first. It
 * either marks all four parts class 1 when the forces are near zero, or runs CalcClassification.
 * CalcClassification finds the peak stress over all outlines, then has
 * ClassificationHelper.ClasifyInternalPart classify each part from its length, thickness, end
 * points and bending axis. The four result records are appended afterwards in order: web, web, top
 * flange, bottom flange.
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
    internal class ProfBox2UClassEN1993 : ICssClassification
    {
        /// <summary>
        /// Class per part, in the order web at -Width, web at +Width, top flange, bottom flange.
        /// Every Initialization overwrites all four entries.
        /// </summary>
        readonly int[] PartsClass = new int[] { 3, 3, 3, 3 };
        private bool fireDesign;

        private IList<ClassificationCalcData> CalcData { get; set; }

        /// <summary>
        /// Returns the highest class among the four parts; for example, {1, 2, 3, 1} gives 3.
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
            // A fresh list on every call; the capacity of four matches the four parts.
            CalcData = new List<ClassificationCalcData>(4);
            this.fireDesign = fireDesign;
            // With N, My and Mz all passing IsZero(0.1), the section is class 1 throughout, and
            // the list holds one default entry instead of four.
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
            // All part dimensions come from this first component's channel geometry.
            CssSteelChannel singleAngle = css.Components.Items[0].Geometry as CssSteelChannel;
            ICssCharacteristics charact = css.CssCharact;
            #region calculation of maximum signma
            // The peak absolute stress over every component outline is shared by all four part
            // checks as the scaling reference.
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
            // Web clear height removes both flanges and both radii; for example, Depth 200, Tf 10,
            // Rw 10 and Tw 8 give 160 and ratio 20.
            double length = singleAngle.Depth - 2 * singleAngle.Tf - 2 * singleAngle.Rw;
            double thickness = singleAngle.Tw;
            double ratio = length / thickness;
            calcData.InternalPart = true;
            calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            calcData.Ratio = ratio;
            double partDistance = length / 2;
            // The web runs vertically at x = -Width from +Depth/2 to -Depth/2 and is checked about
            // the 'y' axis. Half of N is passed, presumably the share carried by each of the two
            // webs.
            PartsClass[0] = ClassificationHelper.ClasifyInternalPart(calcData, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-singleAngle.Width, singleAngle.Depth / 2), new IdaComPoint2D(-singleAngle.Width, -singleAngle.Depth / 2), 'y', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 2
            ClassificationCalcData calcData2 = new ClassificationCalcData();
            length = singleAngle.Depth - 2 * singleAngle.Tf - 2 * singleAngle.Rw;
            thickness = singleAngle.Tw;
            ratio = length / thickness;
            calcData2.InternalPart = true;
            calcData2.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            calcData2.Ratio = ratio;
            partDistance = length / 2;
            // The second web mirrors the first at x = +Width.
            PartsClass[1] = ClassificationHelper.ClasifyInternalPart(calcData2, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(singleAngle.Width, singleAngle.Depth / 2), new IdaComPoint2D(singleAngle.Width, -singleAngle.Depth / 2), 'y', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 3
            ClassificationCalcData calcData3 = new ClassificationCalcData();
            // The flange spans both channels, so its length doubles one flange's clear width; for
            // example, Width 75, Tw 8 and Rw 10 give 2·57 = 114 and ratio 11.4.
            length = 2 * (singleAngle.Width - singleAngle.Tw - singleAngle.Rw);
            thickness = singleAngle.Tf;
            ratio = length / thickness;
            calcData3.InternalPart = true;
            calcData3.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e05");
            calcData3.Ratio = ratio;
            partDistance = length / 2;
            // The top flange runs horizontally from -Width to +Width at y = +Depth/2 and is
            // checked about the 'x' axis.
            PartsClass[2] = ClassificationHelper.ClasifyInternalPart(calcData3, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-singleAngle.Width, singleAngle.Depth / 2), new IdaComPoint2D(singleAngle.Width, singleAngle.Depth / 2), 'x', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 4
            ClassificationCalcData calcData4 = new ClassificationCalcData();
            length = 2 * (singleAngle.Width - singleAngle.Tw - singleAngle.Rw);
            thickness = singleAngle.Tf;
            ratio = length / thickness;
            calcData4.InternalPart = true;
            calcData4.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e04");
            calcData4.Ratio = ratio;
            partDistance = length / 2;
            // The bottom flange uses the same span at y = -Depth/2.
            PartsClass[3] = ClassificationHelper.ClasifyInternalPart(calcData4, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-singleAngle.Width, -singleAngle.Depth / 2), new IdaComPoint2D(singleAngle.Width, -singleAngle.Depth / 2), 'x', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            // Records are added only after all four classifications finish, in the same order as
            // PartsClass.
            CalcData.Add(calcData);
            CalcData.Add(calcData2);
            CalcData.Add(calcData3);
            CalcData.Add(calcData4);
        }

    }
}
