/*
 * Returns a fixed classification for a cross-section. Initialization ignores the forces, the
 * section, fy and the fire flag. It stores one calculation record marked Class3 under a fixed part
 * id. GetProfileClassification reports the highest value in partsClass, and that array holds only
 * Class3. The record list is null until Initialization runs.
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
    class GeneralCssClasificationEN1993 : ICssClassification
    {
        #region Public

        private IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> CalcData { get; set; } = null;
        /// <summary>
        /// Starts from 0 and keeps the largest part class. With the single Class3 entry it returns
        /// Class3, or 0 if that constant is not positive.
        /// </summary>
        public int GetProfileClassification()
        {
            var profileClassification = 0;
            foreach (var partClass in partsClass)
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
            // create default record
            CalcData = new List<SteelEN1993Check.EN1993_1_1.ClassificationCalcData>(1);
            // The record carries only the class and a part id. No ratio, stress or limit is filled
            // in, because nothing is computed here.
            var classificationCalcData = new SteelEN1993Check.EN1993_1_1.ClassificationCalcData
            {
                Classification = CS.ClassOfCSS_Class3,
                PartName = new Guid("167e3072-cba6-4dae-bf56-01fda14fe1f7")
            };

            CalcData.Add(classificationCalcData);
        }

        #endregion Public

        /// <summary>
        /// Initialization never changes this array, so the profile class does not depend on the
        /// forces passed in.
        /// </summary>
        int[] partsClass = { CS.ClassOfCSS_Class3 };
    }
}
