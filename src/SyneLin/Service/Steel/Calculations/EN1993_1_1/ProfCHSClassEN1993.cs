/*
 * Classifies a circular hollow section as a single part under EN 1993-1-1. Initialization either
 * sets class 1 when N, My and Mz are all near zero, or runs CalcClassification. CalcClassification
 * works out d/t and the stresses at the four extreme fibres at ±radius about both axes. If all
 * four fibres are in tension the tube is class 1. Otherwise d/t is compared with tube limits from
 * LimitsForClassificationEN1993. One record is stored, and GetProfileClassification returns the
 * class.
 */
using CI;
using CI.Analysis;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    internal class ProfCHSClassEN1993 : ICssClassification
    {
        /// <summary>
        /// A single entry for the whole tube; both Initialization paths overwrite it.
        /// </summary>
        private int[] PartsClass = { 3 };
        private IList<ClassificationCalcData> CalcData { get; set; }

        private bool fireDesign;

        public int GetProfileClassification()
        {
            int profClass = 0;
            foreach (int item in PartsClass)
            {
                if (item > profClass)
                    profClass = item;
            }

            return profClass;
        }

        public IList<ClassificationCalcData> GetProfileClassificationCalculationData()
        {
            return CalcData;
        }

        public void GetReducedSection()
        { }

        public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
        {
            // A new list on every call holds at most one record.
            CalcData = new List<ClassificationCalcData>(1);
            this.fireDesign = fireDesign;
            // if all forces are zero, no reduction has to be calculated
            if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
            {
                for (int i = 0, j = PartsClass.GetLength(0); i < j; ++i)
                {
                    PartsClass[i] = 1;
                }

                CalcData.Add(new ClassificationCalcData()); // add eps for calculation
                return;
            }

            this.CalcClassification(forces, css, fy);

            this.RedSectPrepared = false;
        }

        /// <summary>
        /// Calculates class of crosssection.
        /// </summary>
        /// <param name="forces"></param>
        /// <param name="css"></param>
        /// <param name="fy"></param>
        private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {
            // The first component must be a CssSteelCircularHollow; otherwise the cast gives null
            // and the Radius read throws.
            CssSteelCircularHollow longItem = css.Components.Items[0].Geometry as CssSteelCircularHollow;        // [0] longitudinal

            ICssCharacteristics cssCharact = css.CssCharact;

            // classfication of outstanding part of flange
            ClassificationCalcData firstPlateClassCalcData = new ClassificationCalcData();

            // classification
            // 1st
            double dValue;
            double cThickness;
            double sRatio;

            dValue = longItem.Radius * 2;                 // width of outstanding part of flange
            cThickness = longItem.Thickness;                  // thickness
            // Example: radius 50 and thickness 4 give d/t = 100/4 = 25.
            sRatio = dValue / cThickness;       // ratio  of width to thickness

            firstPlateClassCalcData.InternalPart = false;
            firstPlateClassCalcData.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e17");
            firstPlateClassCalcData.Ratio = sRatio;

            firstPlateClassCalcData.F1 = fy;
            firstPlateClassCalcData.F2 = fy;

            double x = longItem.Radius;

            // stress in both corners
            double sigmaTop = -1 * forces.My * x / cssCharact.Ix + forces.N / cssCharact.A;
            // The stress is -M·r/I + N/A at ±radius. Example: My 10, r 0.05, Ix 1e-5, N 100, A
            // 0.01 give top -50000 + 10000 = -40000 and bottom 60000.
            double sigmaBottom = -1 * forces.My * (-1 * longItem.Radius) / cssCharact.Ix + forces.N / cssCharact.A;

            // the same in the second axis
            x = longItem.Radius;
            double sigmaRight = -1 * forces.Mz * x / cssCharact.Iy + forces.N / cssCharact.A;
            double sigmaLeft = -1 * forces.Mz * (-1 * longItem.Radius) / cssCharact.Iy + forces.N / cssCharact.A;

            // whole part is in tension
            if (sigmaTop >= 1e-6 && sigmaBottom >= 1e-6 && sigmaLeft >= 1e-6 && sigmaRight >= 1e-6)
            {
                // All four fibres must be at or above 1e-6; any one compressed fibre sends the
                // tube to the limit comparison.
                firstPlateClassCalcData.TensionOnly = true;     // for all parts
                PartsClass[0] = 1;      // for pipe
            }
            // part is in compression ---> evaluate his class
            else
            {
                // get limits for crosssection classes
                LimitsForClassificationEN1993.ClassLimit limit = LimitsForClassificationEN1993.GetLimitForTube(fy, fireDesign);

                // The limits are kept on the record so the result can be checked against them.
                firstPlateClassCalcData.Class1Limit = limit.Class1Limit;
                firstPlateClassCalcData.Class2Limit = limit.Class2Limit;
                firstPlateClassCalcData.Class3Limit = limit.Class3Limit;

                // Each band includes its upper limit, so a ratio exactly equal to Class1Limit
                // gives class 1. This relies on the limits rising from class 1 to class 3.
                if (sRatio <= limit.Class1Limit)
                    PartsClass[0] = 1;

                if (sRatio <= limit.Class2Limit && sRatio > limit.Class1Limit)
                    PartsClass[0] = 2;

                if (sRatio <= limit.Class3Limit && sRatio > limit.Class2Limit)
                    PartsClass[0] = 3;

                if (sRatio > limit.Class3Limit)
                    PartsClass[0] = 4;
            }

            // Copies the final class, from either branch, onto the stored record.
            firstPlateClassCalcData.Classification = PartsClass[0];
            // result
            CalcData.Add(firstPlateClassCalcData);
        }

        private bool RedSectPrepared { get; set; }


    }
}
