/*
 * Classifies a T-shaped steel section for given internal forces. It splits the section into three
 * plate parts: the web and the flange outstands on either side of it. Each part gets a class from
 * its width-to-thickness ratio, checked against limits that depend on how stress is spread across
 * the part. Initialization must be called first. It either sets every part to class 1 when the
 * forces are negligible, or runs CalcClassification, which fills PartsClass and CalcData together.
 * GetProfileClassification then reports the highest part class, and
 * GetProfileClassificationCalculationData returns the per-part records.
 */
using CI.Analysis;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    class ProfTClassEN1993 : ICssClassification
    {
        /// <summary>
        /// Set by Initialization so that every limit lookup in CalcClassification uses the same
        /// fire-design setting.
        /// </summary>
        private bool fireDesign = false;

        #region fields

        /// <summary>
        /// One class per part: index 0 is the web, 1 the outstand on the negative x side, 2 the
        /// outstand on the positive x side. It starts at 3, so a query made before Initialization
        /// reports class 3.
        /// </summary>
        private int[] PartsClass = new int[3] { 3, 3, 3 };

        private bool RedSectPrepared { get; set; }

        /// <summary>
        /// Rebuilt by every Initialization call, so records from an earlier call are not kept; null
        /// until the first call.
        /// </summary>
        private IList<ClassificationCalcData> CalcData
        { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// The section is governed by its worst part, so the largest entry wins; for example, parts
        /// {1, 3, 2} give 3.
        /// </summary>
        public int GetProfileClassification()
        {
            int maxClsss = 0;
            foreach (int partClass in PartsClass)
            {
                if (partClass > maxClsss)
                    maxClsss = partClass;
            }

            return maxClsss;
        }

        public IList<ClassificationCalcData> GetProfileClassificationCalculationData()
        {
            return CalcData;
        }

        public void GetReducedSection()
        {
        }

        public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
        {
            CalcData = new List<ClassificationCalcData>(3);

            this.fireDesign = fireDesign;
            //extra case
            if (CI.Extension.IsZero(forces.N, 0.1) && CI.Extension.IsZero(forces.My, 0.1) && CI.Extension.IsZero(forces.Mz, 0.1))
            {
                // When N, My and Mz are all within 0.1 of zero, the section counts as unstressed:
                // every part becomes class 1 and a single empty record is stored instead of three.
                for (int i = 0, count = PartsClass.GetLength(0); i < count; i++)
                {
                    PartsClass[i] = 1;
                }
                CalcData.Add(new ClassificationCalcData());
                return;
            }

            // Otherwise all three PartsClass entries are overwritten, so a class 1 left by an
            // earlier unstressed call does not linger.
            CalcClassification(forces, css, fy);
            RedSectPrepared = false;
        }

        private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {
            CssSteelShapeTrec TsectShape = css.Components.Items[0].Geometry as CssSteelShapeTrec;
            ICssCharacteristics charact = css.CssCharact;

            // Web: c is the depth below the flange and t the web thickness; Height 200, Tf 20 and
            // Tw 10 give c = 180 and ratio 18.
            double c = (TsectShape.Height - TsectShape.Tf);
            double t = (TsectShape.Tw);
            //upper part web
            double ratio = c / t;
            double topstress = 0.0;
            double botstress = 0.0;
            IPolyLine2D outLIne = css.Components.Items[0].Geometry.Outline;
            // The extremes are taken over the whole outline, and the larger magnitude, maxSigma,
            // goes with fy into AplySigmaFactor for the end stresses of all three parts.
            ClassificationHelper.GetMaxAndMinSigma(ref topstress, ref botstress, outLIne, charact, forces);

            double maxSigma = Math.Max(Math.Abs(topstress), Math.Abs(botstress));

            ClassificationCalcData webClsData = new ClassificationCalcData();
            webClsData.InternalPart = true;
            webClsData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            webClsData.Ratio = ratio;

            // The web ends are the outline start point and the end of segment 5, both measured
            // from the centroid Cgy, so the outline needs at least six segments.
            double yTop = outLIne.StartPoint.Y - charact.Cgy;
            double ybot = outLIne.Segments[5].EndPoint.Y - charact.Cgy;
            // Elastic stress at each web end from N and My only, as -My·y/Ix + N/A. maxTopTlak is
            // reused later as the base stress of both outstands.
            double maxTopTlak = -1.0 * forces.My * yTop / charact.Ix + forces.N / charact.A;
            double minTopTlak = -1.0 * forces.My * ybot / charact.Ix + forces.N / charact.A;

            double f_tTop = ClassificationHelper.AplySigmaFactor(maxTopTlak, maxSigma, fy);
            double f_tBot = ClassificationHelper.AplySigmaFactor(minTopTlak, maxSigma, fy);

            Rectangle2D rec = new Rectangle2D(TsectShape.Width, TsectShape.Tf, true);
            Rectangle2D rec2 = new Rectangle2D(TsectShape.Tw, TsectShape.Height - TsectShape.Tf, true);
            // The value CalculateWpl returns for the flange and web rectangles is used as a
            // length: less Tf, it becomes webInTension for positive My.
            SectionModulusCalculator.CalculateWpl(new List<Rectangle2D> { rec, rec2 }, out double WplTop);
            double webInTension = WplTop - TsectShape.Tf;
            // For negative My, the complementary length Height - Tf - WplTop is used instead.
            if (forces.My < 0.0)
            {
                WplTop = TsectShape.Height - TsectShape.Tf - WplTop;
                webInTension = WplTop;
            }
            // The axial force shifts that length by -N/(t·fy)/2, half the web length whose yield
            // force equals N; a negative N lengthens it.
            double Nf = (-1.0 * forces.N) / (t * fy);
            Nf = Nf / 2.0;
            webInTension += Nf;
            double alfa = 0.0;
            // alfa is that length as a fraction of c, capped at 1; for example, c = 180 and
            // webInTension = 45 give alfa 0.25.
            if (webInTension < c)
                alfa = webInTension / c;
            else
                alfa = 1;

            // When neither end of the web is in tension, alpha is forced to 1 so the limit is
            // taken as for full compression.
            if (Math.Max(maxTopTlak, minTopTlak) < 0.001)
                alfa = 1;

            //new calc data in ClassificationCalcData class
            webClsData.Alpha = alfa;
            webClsData.Psi = LimitsForClassificationEN1993.CalcPsi(-f_tTop, -f_tBot);

            // A web with both ends in tension is class 1 and records no class limits.
            if (ClassificationHelper.IsTension(f_tTop, f_tBot))
            {
                webClsData.TensionOnly = true;
                PartsClass[0] = 1;
            }
            else
            {
                // Limits come from GetLimitForOutstandPart, taking the negated top-end factor
                // first.
                LimitsForClassificationEN1993.ClassLimit ClassLim = LimitsForClassificationEN1993.GetLimitForOutstandPart(-f_tTop, -f_tBot, alfa, fy, fireDesign);
                webClsData.Class1Limit = ClassLim.Class1Limit;
                webClsData.Class2Limit = ClassLim.Class2Limit;
                webClsData.Class3Limit = ClassLim.Class3Limit;

                PartsClass[0] = ClassificationHelper.GetClassification(ClassLim, ratio);
            }
            webClsData.F1 = f_tTop;
            webClsData.F2 = f_tBot;
            webClsData.Classification = PartsClass[0];

            //horni pas
            c = TsectShape.Width / 2.0 - 0.5 * TsectShape.Tw;
            // Outstand: c is half the width less half the web thickness, and t = Tf. The second
            // outstand reuses this ratio because its c and t are unchanged.
            t = TsectShape.Tf;
            ratio = c / t;
            ClassificationCalcData topFlangeClsData = new ClassificationCalcData();
            topFlangeClsData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e07");
            topFlangeClsData.Ratio = ratio;
            topFlangeClsData.InternalPart = false;

            // Outstand stresses add the Mz term at the tip (x = -Width/2) and at the web face (x =
            // -Tw/2) to the web-top stress maxTopTlak.
            double flangeStress = forces.Mz * (-TsectShape.Width / 2.0) / charact.Iy + maxTopTlak;
            botstress = forces.Mz * (-0.5 * TsectShape.Tw) / charact.Iy + maxTopTlak;
            //Sigma calc
            //zmena napeti podle faktoru upraveno

            f_tTop = ClassificationHelper.AplySigmaFactor(flangeStress, maxSigma, fy);
            f_tBot = ClassificationHelper.AplySigmaFactor(botstress, maxSigma, fy);

            if (ClassificationHelper.IsTension(f_tTop, f_tBot))
            {
                PartsClass[1] = 1;
                topFlangeClsData.TensionOnly = true;
            }
            else
            {
                /*pripad My*/
                alfa = 1.0;
                // alfa stays 1 when both moments are negligible. Otherwise it is 1 for My > 0.001,
                // or else 1 only for Mz > 0.001, and 0 in every other case.
                if (!CI.Extension.IsZero(forces.My, 0.1) || !CI.Extension.IsZero(forces.Mz, 0.1))
                {
                    if (forces.My > 0.001)
                    {
                        alfa = 1;
                    }
                    else
                    {
                        alfa = 0;
                        if (forces.Mz > 0.001)
                            alfa = 1;
                    }
                }
                /*end of MY */

                LimitsForClassificationEN1993.ClassLimit ClassLim = LimitsForClassificationEN1993.GetLimitForOutstandPart(-f_tBot, -f_tTop, alfa, fy, fireDesign);
                // The web-face factor is passed first here, the reverse of the order used for the
                // web.
                PartsClass[1] = ClassificationHelper.GetClassification(ClassLim, ratio);

                /*new calcs for lbuilder*/
                topFlangeClsData.Psi = LimitsForClassificationEN1993.CalcPsi(-f_tBot, -f_tTop);
                topFlangeClsData.Alpha = alfa;

                topFlangeClsData.Class1Limit = ClassLim.Class1Limit;
                topFlangeClsData.Class2Limit = ClassLim.Class2Limit;
                topFlangeClsData.Class3Limit = ClassLim.Class3Limit;
                /*end of new calcs for lbuilder*/
            }


            /*new calcs for lbuilder*/
            topFlangeClsData.F1 = f_tTop;
            topFlangeClsData.F2 = f_tBot;
            topFlangeClsData.Classification = PartsClass[1];
            /*end of new calcs for lbuilder*/

            //bottom flange 
            ClassificationCalcData bottomFlangeClsData = new ClassificationCalcData();
            bottomFlangeClsData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e10");
            bottomFlangeClsData.Ratio = ratio;
            bottomFlangeClsData.InternalPart = false;
            // The second outstand lies at positive x, so the Mz term changes sign at both of its
            // points.
            flangeStress = forces.Mz * (TsectShape.Width / 2.0) / charact.Iy + maxTopTlak;
            botstress = forces.Mz * (0.5 * TsectShape.Tw) / charact.Iy + maxTopTlak;

            f_tTop = ClassificationHelper.AplySigmaFactor(flangeStress, maxSigma, fy);
            f_tBot = ClassificationHelper.AplySigmaFactor(botstress, maxSigma, fy);

            if (ClassificationHelper.IsTension(f_tTop, f_tBot))
            {
                PartsClass[2] = 1;
                bottomFlangeClsData.TensionOnly = true;
            }
            else
            {
                /*pripad My*/
                alfa = 1.0;
                if (!CI.Extension.IsZero(forces.My, 0.1) || !CI.Extension.IsZero(forces.Mz, 0.1))
                {
                    if (forces.My > 0.001)
                    {
                        alfa = 1;
                    }
                    else
                    {
                        alfa = 0;
                        // Mirror of the first outstand: here it is a negative Mz, below -0.001,
                        // that gives alfa 1.
                        if (forces.Mz < -0.001)
                            alfa = 1;
                    }
                }
                /*end of MY */

                LimitsForClassificationEN1993.ClassLimit ClassLim = LimitsForClassificationEN1993.GetLimitForOutstandPart(-f_tBot, -f_tTop, alfa, fy, fireDesign);
                PartsClass[2] = ClassificationHelper.GetClassification(ClassLim, ratio);

                /*new calcs for lbuilder*/
                bottomFlangeClsData.Psi = LimitsForClassificationEN1993.CalcPsi(-f_tBot, -f_tTop);
                bottomFlangeClsData.Alpha = alfa;

                bottomFlangeClsData.Class1Limit = ClassLim.Class1Limit;
                bottomFlangeClsData.Class2Limit = ClassLim.Class2Limit;
                bottomFlangeClsData.Class3Limit = ClassLim.Class3Limit;
                /*end of new calcs for lbuilder*/
            }
            /*new calcs for lbuilder*/
            bottomFlangeClsData.F1 = f_tTop;
            bottomFlangeClsData.F2 = f_tBot;
            bottomFlangeClsData.Classification = PartsClass[2];
            /*end of new calcs for lbuilder*/

            CalcData.Add(webClsData);
            // CalcData ends with three records in PartsClass order: web, negative-side outstand,
            // positive-side outstand.
            CalcData.Add(topFlangeClsData);
            CalcData.Add(bottomFlangeClsData);
        }

        #endregion
    }
}
