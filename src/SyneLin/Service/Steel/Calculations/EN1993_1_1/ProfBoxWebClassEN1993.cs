/*
 * Sorts a welded box-like section into EN 1993-1-1 cross-section classes one plate at a time: two
 * webs, two internal plates between them and two outstanding flange parts. Initialization clears
 * the results and then takes one of two paths. If N, My and Mz are all near zero, every part
 * becomes class 1. Otherwise CalcClassification computes each part's width-to-thickness ratio, end
 * points and extreme stress, and passes them to ClassificationHelper. That fills PartsClass and
 * CalcData with one class and one record per part. GetProfileClassification returns the governing
 * class, so Initialization must run before either getter.
 */
using CI;
using CI.Analysis;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    internal class ProfBoxWebClassEN1993 : ICssClassification
    {
        /// <summary>
        /// One class per part, by index: [0] and [1] webs, [2] and [3] internal plates, [4] and [5]
        /// outstanding parts. Both Initialization paths overwrite all six entries, so the initial
        /// 3s are never returned after Initialization.
        /// </summary>
        private int[] PartsClass = { 3, 3, 3, 3, 3, 3 };
        /// <summary>
        /// Null until the first Initialization, which replaces it with a new list each time.
        /// </summary>
        private IList<ClassificationCalcData> CalcData { get; set; }

        private bool fireDesign;

        public int GetProfileClassification()
        {
            // Starting at 0 makes the result the largest part class, for example {1, 2, 1, 3, 1,
            // 1} gives 3, because the worst part governs the section.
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
            // A new list on every call keeps records from an earlier force state from piling up.
            CalcData = new List<ClassificationCalcData>(6);
            this.fireDesign = fireDesign;
            // if all forces are zero, no reduction has to be calculated
            if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
            {
                // The tolerance is 0.1 on each of N, My and Mz. In this case all parts are set to
                // class 1 and a single empty record is stored instead of six.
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

        private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {
            // The code expects at least four components, and it takes part end coordinates from
            // their outline segments and start points.
            IPolyLine2D longOut = css.Components.Items[0].Geometry.Outline;        // [0] longitudinal
            IPolyLine2D longUpper = css.Components.Items[1].Geometry.Outline;      // [1] longitudinal
            IPolyLine2D longLower = css.Components.Items[2].Geometry.Outline;      // [2] longitudinal
            IPolyLine2D longIn = css.Components.Items[3].Geometry.Outline;      // [3] longitudinal

            // The box dimensions come from this cast; a section of any other type gives null here,
            // and the first dimension read throws.
            CrossSectionBoxWeb box = css as CrossSectionBoxWeb;

            ICssCharacteristics cssCharact = css.CssCharact;


            // calculates the stress in the section
            double sigma_max = 0, sigma_min = 0;
            foreach (ICssComponent component in css.Components.Items)
            {
                IPolyLine2D geo = component.Geometry.Outline;
                // The extreme stresses are gathered across every component through the shared ref
                // variables, so they describe the whole section.
                ClassificationHelper.GetMaxAndMinSigma(ref sigma_max, ref sigma_min, geo, cssCharact, forces);
            }


            // This is a magnitude only, for example sigma_max 120 and sigma_min -180 give 180.
            double maxSigma = Math.Max(Math.Abs(sigma_max), Math.Abs(sigma_min));

            // classification of web
            ClassificationCalcData webClassCalcData = new ClassificationCalcData();

            double dValue, cThickness, sRatio;
            dValue = box.FlangeDistance;  // height of web
            cThickness = box.WebThickness; // web thickness in [mm]
            // Example: FlangeDistance 300 and WebThickness 10 give c/t = 30.
            sRatio = dValue / cThickness;

            webClassCalcData.InternalPart = true;
            webClassCalcData.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            webClassCalcData.Ratio = sRatio;


            // Csys = 0
            double alphaCsys0 = 0;

            // The section is modelled as four rectangles: the first component's rectangle, both
            // webs merged into one of double thickness over the flange distance, the bottom flange
            // spanning the webs, and the web remaining below it. CalculateWpl returns alphaCsys0
            // through its out parameter.
            SectionModulusCalculator.CalculateWpl(new Rectangle2D[] {
                css.Components.Items[0].Geometry as Rectangle2D,
                new Rectangle2D( box.WebThickness*2, box.FlangeDistance, true),
                new Rectangle2D( box.WebThickness*2+box.BottomFlangeWidth, box.BottomFlangeThickness, true),
                new Rectangle2D( box.WebThickness*2, box.WebHeight-box.BottomFlangeThickness-box.FlangeDistance, true)
            }, out alphaCsys0);

            // This moves the value down by the upper flange thickness, for example 150 becomes 138
            // for a 12 mm flange, before it is passed as the position for both webs.
            alphaCsys0 -= box.UpperFlangeThickness;

            // The left web lies at x = -(BottomFlangeWidth/2 + WebThickness). Its y ends are
            // outline coordinates shifted by Cgy, the bending axis is 'y', and half of N is
            // passed.
            PartsClass[0] = ClassificationHelper.ClasifyInternalPart(webClassCalcData, forces, fy, cssCharact, dValue, cThickness,
                alphaCsys0, new IdaComPoint2D(-box.BottomFlangeWidth / 2 - box.WebThickness, longOut.Segments[2].EndPoint.Y - cssCharact.Cgy),
                new IdaComPoint2D(-box.BottomFlangeWidth / 2 - box.WebThickness, longLower.Segments[2].EndPoint.Y - cssCharact.Cgy),
                'y', maxSigma, forces.N / 2, fireDesign);


            // 1st
            ClassificationCalcData webClassCalcData1 = new ClassificationCalcData();
            dValue = box.FlangeDistance;  // height of web
            cThickness = box.WebThickness; // web thickness in [mm]
            sRatio = dValue / cThickness;

            webClassCalcData1.InternalPart = true;
            webClassCalcData1.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            webClassCalcData1.Ratio = sRatio;


            // The mirrored web at +x has the same dimensions, so its ratio and alphaCsys0 equal
            // those of the first web.
            PartsClass[1] = ClassificationHelper.ClasifyInternalPart(webClassCalcData1, forces, fy, cssCharact, dValue, cThickness,
                alphaCsys0, new IdaComPoint2D(box.BottomFlangeWidth / 2 + box.WebThickness, longOut.Segments[2].EndPoint.Y - cssCharact.Cgy),
                new IdaComPoint2D(box.BottomFlangeWidth / 2 + box.WebThickness, longIn.StartPoint.Y - cssCharact.Cgy),
                'y', maxSigma, forces.N / 2, fireDesign);


            // second plate
            ClassificationCalcData firstPlateClassCalcData = new ClassificationCalcData();

            // Both internal plates take BottomFlangeWidth as their width and differ only in
            // thickness.
            dValue = box.BottomFlangeWidth;  // width of plate
            cThickness = box.UpperFlangeThickness; // plate in [mm]
            sRatio = dValue / cThickness;   // klasifikace

            firstPlateClassCalcData.InternalPart = true;
            firstPlateClassCalcData.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e05");
            firstPlateClassCalcData.Ratio = sRatio;
            // The midpoint of the plate is passed as the position, for example 200 wide gives 100.
            double x = dValue / 2.0;
            // The ends are at ±UpperFlangeWidth/2 on the outer outline level, shifted by Cgy, with
            // bending axis 'x'.
            PartsClass[2] = ClassificationHelper.ClasifyInternalPart(firstPlateClassCalcData, forces, fy, cssCharact, dValue, cThickness,
                x, new IdaComPoint2D(-box.UpperFlangeWidth / 2, longOut.Segments[2].EndPoint.Y - cssCharact.Cgy), new IdaComPoint2D(box.UpperFlangeWidth / 2, longOut.Segments[2].EndPoint.Y - cssCharact.Cgy), 'x',
                maxSigma, forces.N / 2, fireDesign);


            // 3. plate
            ClassificationCalcData secondPlateClassCalcData = new ClassificationCalcData();

            dValue = box.BottomFlangeWidth;  // width of plate
            cThickness = box.BottomFlangeThickness; // plate in [mm]
            sRatio = dValue / cThickness;   // klasifikace

            secondPlateClassCalcData.InternalPart = true;
            secondPlateClassCalcData.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e04");
            secondPlateClassCalcData.Ratio = sRatio;

            x = dValue / 2.0;

            // The y of both ends is longUpper's start point and the x values come from the
            // outlines; all are shifted by the centroid Cgx/Cgy.
            PartsClass[3] = ClassificationHelper.ClasifyInternalPart(secondPlateClassCalcData, forces, fy, cssCharact, dValue, cThickness, x,
                new IdaComPoint2D(longLower.Segments[2].EndPoint.X - cssCharact.Cgx, longUpper.StartPoint.Y - cssCharact.Cgy),
                new IdaComPoint2D(longIn.StartPoint.X - cssCharact.Cgx, longUpper.StartPoint.Y - cssCharact.Cgy),
                'x', maxSigma, forces.N / 2, fireDesign);
                

            // toppr
            dValue = (box.UpperFlangeWidth - box.BottomFlangeWidth) / 2 - box.WebThickness;  // width of outstanding part
            cThickness = box.UpperFlangeThickness; // flange thickness in [mm]
            sRatio = dValue / cThickness;   // klasifikace

            // Outstanding width example: upper 300, bottom 200 and web 10 give (300-200)/2 - 10 =
            // 40, so 40/12 ≈ 3.3 for a 12 mm flange.
            ClassificationCalcData thirdPlateClassCalcData = new ClassificationCalcData();
            thirdPlateClassCalcData.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e08");
            thirdPlateClassCalcData.Ratio = sRatio;
            thirdPlateClassCalcData.InternalPart = false;

            // For this part the position is 0 and the axial force passed is 0; the other
            // outstanding part uses dValue instead.
            x = 0;

            PartsClass[4] = ClassificationHelper.ClasifyOutstandingPart(thirdPlateClassCalcData, forces, fy, cssCharact, dValue, cThickness, x,
                new IdaComPoint2D(longLower.Segments[2].EndPoint.X - cssCharact.Cgx, longOut.Segments[2].EndPoint.Y - cssCharact.Cgy),
                new IdaComPoint2D(longOut.Segments[2].EndPoint.X - cssCharact.Cgx, longOut.Segments[2].EndPoint.Y - cssCharact.Cgy),
                'x', maxSigma, 0, fireDesign);
                 

            // dolni
            dValue = (box.UpperFlangeWidth - box.BottomFlangeWidth) / 2 - box.WebThickness;  // width of outstanding part
            cThickness = box.UpperFlangeThickness; // flange thickness in [mm]
            sRatio = dValue / cThickness;   // klasifikace

            ClassificationCalcData fourthPlateClassCalcData = new ClassificationCalcData();
            fourthPlateClassCalcData.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e11");
            fourthPlateClassCalcData.Ratio = sRatio;
            fourthPlateClassCalcData.InternalPart = false;

            // The position is the full outstanding width, the opposite end from the 0 used for
            // PartsClass[4].
            x = dValue;

            PartsClass[5] = ClassificationHelper.ClasifyOutstandingPart(fourthPlateClassCalcData, forces, fy, cssCharact, dValue, cThickness, x,
                new IdaComPoint2D(longIn.Segments[0].EndPoint.X - cssCharact.Cgx, longOut.Segments[1].EndPoint.Y - cssCharact.Cgy),
                new IdaComPoint2D(longOut.Segments[1].EndPoint.X - cssCharact.Cgx, longOut.Segments[1].EndPoint.Y - cssCharact.Cgy),
                'x', maxSigma, 0, fireDesign);
                     

            // save result
            CalcData.Add(webClassCalcData);
            // The records are added in PartsClass index order, so CalcData[i] describes the part
            // whose class is PartsClass[i].
            CalcData.Add(webClassCalcData1);
            CalcData.Add(firstPlateClassCalcData);
            CalcData.Add(secondPlateClassCalcData);
            CalcData.Add(thirdPlateClassCalcData);
            CalcData.Add(fourthPlateClassCalcData);
        }
        private bool RedSectPrepared { get; set; }
    }
}
