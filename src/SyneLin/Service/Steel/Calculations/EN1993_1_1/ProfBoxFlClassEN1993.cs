/*
 * Classifies a CrossSectionBoxFl section for EN 1993-1-1 as eight plate parts. There are two webs
 * and two flange spans between the webs, all checked as internal parts, plus four flange outstands
 * beyond the webs, checked as outstanding parts. Initialization must run first. It either marks
 * everything class 1 when N, My and Mz are near zero, or runs CalcClassification.
 * CalcClassification reads coordinates from the outlines of components 0 to 3 and the peak stress
 * over all outlines, then classifies each part through ClassificationHelper. The eight records are
 * appended at the end, in PartsClass order.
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
    internal class ProfBoxFlClassEN1993 : ICssClassification
    {
        /// <summary>
        /// Class per part: webs at indices 0–1, flange spans between the webs at 2–3, and outstands
        /// at 4–7. Every Initialization overwrites all eight.
        /// </summary>
        readonly int[] PartsClass = new int[] { 3, 3, 3, 3, 3, 3, 3, 3 };
        bool fireDesign;

        private IList<ClassificationCalcData> CalcData { get; set; }

        /// <summary>
        /// Returns the highest class among the eight parts; for example, a single outstand at class
        /// 4 with all others at 1 gives 4.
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
            // A fresh list on every call, sized for the eight part records.
            CalcData = new List<ClassificationCalcData>(8);
            this.fireDesign = fireDesign;
            // With N, My and Mz all passing IsZero(0.1), every part becomes class 1, and the list
            // holds one default entry instead of eight.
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
            #region getting of flange partsfor calcData
            #region 
            // The first four components must be present in this order; their outlines supply the y
            // levels of the flanges and the x positions of the outstand roots used below.
            IPolyLine2D upperFlange = css.Components.Items[0].Geometry.Outline;
            IPolyLine2D lowerFlange = css.Components.Items[1].Geometry.Outline;
            IPolyLine2D upperLeftPart = css.Components.Items[2].Geometry.Outline;
            IPolyLine2D upperRightPart = css.Components.Items[3].Geometry.Outline;
            #endregion

            // Web and flange sizes come from the box properties, so css must actually be a
            // CrossSectionBoxFl.
            CrossSectionBoxFl boxFl = css as CrossSectionBoxFl;
            ICssCharacteristics charact = css.CssCharact;

            #region calculation of maximum signma
            // The peak absolute stress over every component outline becomes the common scaling
            // reference for all eight checks.
            double maxSigma = 0;
            double minSigma = 0;
            foreach (var component in css.Components.Items)
            {
                IPolyLine2D contour = component.Geometry.Outline;
                ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, contour, charact, forces);
            }
            double maxSigmaAbs = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));
            #endregion
            #endregion

            #region calculation of class component 1
            ClassificationCalcData calcData = new ClassificationCalcData();
            // The web length is the full web height with no radius deduction.
            double length = boxFl.WebHeight;
            double thickness = boxFl.WebThickness;
            double ratio = length / thickness;
            calcData.InternalPart = true;
            calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            calcData.Ratio = ratio;
            double partDistance;
            // The part distance is read from CalculateWpl's out value for a stack of the top
            // flange, one rectangle standing for both webs (twice the web thickness wide) and the
            // bottom flange.
            SectionModulusCalculator.CalculateWpl(new List<Rectangle2D>
                {
                    css.Components.Items[0].Geometry as Rectangle2D,
                    new Rectangle2D(boxFl.WebThickness * 2, boxFl.WebHeight, true),
                    css.Components.Items[1].Geometry as Rectangle2D
                }, out partDistance);
            // The out value is shifted by the upper flange thickness so that it refers to the web
            // alone.
            partDistance -= boxFl.UpperFlangeThickness;
            // Web end points sit at x = -(WebDistance/2 + WebThickness), with y taken from the two
            // flange outlines relative to the centroid height Cgy. The web is checked about 'y'
            // with half of N.
            PartsClass[0] = ClassificationHelper.ClasifyInternalPart(calcData, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-boxFl.WebDistance / 2 - boxFl.WebThickness, upperFlange.Segments[2].EndPoint.Y - charact.Cgy), new IdaComPoint2D(-boxFl.WebDistance / 2 - boxFl.WebThickness, lowerFlange.StartPoint.Y - charact.Cgy), 'y', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 2
            ClassificationCalcData calcData2 = new ClassificationCalcData();
            length = boxFl.WebHeight;
            thickness = boxFl.WebThickness;
            ratio = length / thickness;
            calcData2.InternalPart = true;
            calcData2.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            calcData2.Ratio = ratio;
            // The second web reuses the part distance computed for the first web, so partDistance
            // must not be reassigned between the two web checks.
            PartsClass[1] = ClassificationHelper.ClasifyInternalPart(calcData2, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(boxFl.WebDistance / 2 + boxFl.WebThickness, upperFlange.Segments[2].EndPoint.Y - charact.Cgy), new IdaComPoint2D(boxFl.WebDistance / 2 + boxFl.WebThickness, lowerFlange.StartPoint.Y - charact.Cgy), 'y', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 3
            ClassificationCalcData calcData3 = new ClassificationCalcData();
            // The flange span between the webs uses WebDistance as its length; for example,
            // WebDistance 200 and UpperFlangeThickness 20 give ratio 10.
            length = boxFl.WebDistance;
            thickness = boxFl.UpperFlangeThickness;
            ratio = length / thickness;
            calcData3.InternalPart = true;
            calcData3.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e05");
            calcData3.Ratio = ratio;
            partDistance = length / 2;
            // The upper span is checked about 'x' at the upper flange level from
            // -UpperFlangeWidth/2 to +UpperFlangeWidth/2, with mid-length as the part distance.
            PartsClass[2] = ClassificationHelper.ClasifyInternalPart(calcData3, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-boxFl.UpperFlangeWidth / 2, upperFlange.Segments[2].EndPoint.Y - charact.Cgy), new IdaComPoint2D(boxFl.UpperFlangeWidth / 2, upperFlange.Segments[2].EndPoint.Y - charact.Cgy), 'x', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 4
            ClassificationCalcData calcData4 = new ClassificationCalcData();
            length = boxFl.WebDistance;
            // The lower span uses the bottom flange's thickness and width but keeps WebDistance as
            // its length.
            thickness = boxFl.BottomFlangeThickness;
            ratio = length / thickness;
            calcData4.InternalPart = true;
            calcData4.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e04");
            calcData4.Ratio = ratio;
            partDistance = length / 2;
            PartsClass[3] = ClassificationHelper.ClasifyInternalPart(calcData4, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(-boxFl.BottomFlangeWidth / 2, lowerFlange.StartPoint.Y - charact.Cgy), new IdaComPoint2D(boxFl.BottomFlangeWidth / 2, lowerFlange.StartPoint.Y - charact.Cgy), 'x', maxSigmaAbs, forces.N / 2, fireDesign);
            #endregion

            #region calculation of class component 5
            ClassificationCalcData calcData5 = new ClassificationCalcData();
            // Outstand length is the flange overhang past the outer face of the web; for example,
            // width 300, WebDistance 200 and WebThickness 10 give (300 - 200)/2 - 10 = 40.
            length = (boxFl.UpperFlangeWidth - boxFl.WebDistance) / 2 - boxFl.WebThickness;
            thickness = boxFl.UpperFlangeThickness;
            ratio = length / thickness;
            calcData5.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e08");
            calcData5.Ratio = ratio;
            calcData5.InternalPart = false;
            // A part distance of 0 for the left outstands and the full length for the right ones
            // sets which end of the outstand the helper measures from.
            partDistance = 0;
            // Outstands are checked with ClasifyOutstandingPart and a zero normal-force argument,
            // unlike the internal parts, which get half of N. The end points come from outline
            // coordinates taken relative to the centroid (Cgx, Cgy).
            PartsClass[4] = ClassificationHelper.ClasifyOutstandingPart(calcData5, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(upperLeftPart.Segments[2].EndPoint.X - charact.Cgx, upperFlange.Segments[2].EndPoint.Y - charact.Cgy), new IdaComPoint2D(upperFlange.Segments[2].EndPoint.X - charact.Cgx, upperFlange.Segments[2].EndPoint.Y - charact.Cgy), 'x', maxSigmaAbs, 0, fireDesign);
            #endregion

            #region calculation of class component 6
            ClassificationCalcData calcData6 = new ClassificationCalcData();
            length = (boxFl.UpperFlangeWidth - boxFl.WebDistance) / 2 - boxFl.WebThickness;
            thickness = boxFl.UpperFlangeThickness;
            ratio = length / thickness;
            calcData6.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e11");
            calcData6.Ratio = ratio;
            calcData6.InternalPart = false;
            partDistance = length;
            // The right upper outstand takes its root x from component 3's start point and its tip
            // from segment 1 of the upper flange outline.
            PartsClass[5] = ClassificationHelper.ClasifyOutstandingPart(calcData6, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(upperRightPart.StartPoint.X - charact.Cgx, upperFlange.Segments[1].EndPoint.Y - charact.Cgy), new IdaComPoint2D(upperFlange.Segments[1].EndPoint.X - charact.Cgx, upperFlange.Segments[1].EndPoint.Y - charact.Cgy), 'x', maxSigmaAbs, 0, fireDesign);
            #endregion

            #region calculation of class component 7
            ClassificationCalcData calcData7 = new ClassificationCalcData();
            length = (boxFl.BottomFlangeWidth - boxFl.WebDistance) / 2 - boxFl.WebThickness;
            thickness = boxFl.BottomFlangeThickness;
            ratio = length / thickness;
            calcData7.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e06");
            calcData7.Ratio = ratio;
            calcData7.InternalPart = false;
            partDistance = 0;
            // The lower left outstand reuses the x coordinate from component 2's outline, combined
            // with the lower flange's y level.
            PartsClass[6] = ClassificationHelper.ClasifyOutstandingPart(calcData7, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(upperLeftPart.Segments[2].EndPoint.X - charact.Cgx, lowerFlange.StartPoint.Y - charact.Cgy), new IdaComPoint2D(lowerFlange.StartPoint.X - charact.Cgx, lowerFlange.StartPoint.Y - charact.Cgy), 'x', maxSigmaAbs, 0, fireDesign);
            #endregion

            #region calculation of class component 8
            ClassificationCalcData calcData8 = new ClassificationCalcData();
            length = (boxFl.BottomFlangeWidth - boxFl.WebDistance) / 2 - boxFl.WebThickness;
            thickness = boxFl.BottomFlangeThickness;
            ratio = length / thickness;
            calcData8.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e09");
            calcData8.Ratio = ratio;
            calcData8.InternalPart = false;
            partDistance = length;
            // The lower right outstand uses the end of segment 0 of the lower flange outline for
            // its y level and tip.
            PartsClass[7] = ClassificationHelper.ClasifyOutstandingPart(calcData8, forces, fy, charact, length, thickness, partDistance, new IdaComPoint2D(upperRightPart.StartPoint.X - charact.Cgx, lowerFlange.Segments[0].EndPoint.Y - charact.Cgy), new IdaComPoint2D(lowerFlange.Segments[0].EndPoint.X - charact.Cgx, lowerFlange.Segments[0].EndPoint.Y - charact.Cgy), 'x', maxSigmaAbs, 0, fireDesign);
            #endregion

            // Records are appended only after all eight classifications, in the same order as
            // PartsClass.
            CalcData.Add(calcData);
            CalcData.Add(calcData2);
            CalcData.Add(calcData3);
            CalcData.Add(calcData4);
            CalcData.Add(calcData5);
            CalcData.Add(calcData6);
            CalcData.Add(calcData7);
            CalcData.Add(calcData8);
        }

    }
}
