/*
 * Solid circular sections are always treated as class 1. Initialization ignores the forces,
 * section, fy and fireDesign. It sets the single part to class 1 and stores one record tagged with
 * a fixed part id. GetProfileClassification therefore returns 1 after Initialization.
 */
using CI.Analysis;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    /// <summary>
    /// Classification of solid circular profiles
    /// </summary>
    internal class ProfCircularClassEN1993 : ICssClassification
    {
        /// <summary>
        /// A single part for the whole solid section.
        /// </summary>
        private int[] PartsClass = { 1 };
        private IList<ClassificationCalcData> CalcData { get; set; }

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
            // A new list on every call, so repeated calls keep exactly one record.
            CalcData = new List<ClassificationCalcData>(1);
 
            for (int i = 0, j = PartsClass.GetLength(0); i < j; ++i)
            {
                PartsClass[i] = 1;
            }
         
            CalcData.Add(new ClassificationCalcData()); // add eps for calculation
            // The fixed id marks the stored record as belonging to this classification.
            CalcData[0].PartName = Guid.Parse("ebc75647-7c9c-4154-8643-4cdac1f74f60");

            this.RedSectPrepared = false;
        }

        private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {
        }

        private bool RedSectPrepared { get; set; }


    }
}
