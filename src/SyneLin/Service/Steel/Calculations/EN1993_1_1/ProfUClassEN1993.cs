/*
 * Classifies a channel section, or a pair of channels, for given internal forces. It assigns a
 * class to the web and to each flange from the part's width-to-thickness ratio and the stress
 * across it. Initialization must be called first: negligible N, My and Mz give class 1 throughout.
 * Otherwise CalcClassification reads fixed outline points of one channel, computes end stresses,
 * alfa and psi, and fills PartsClass and CalcData side by side. GetProfileClassification returns
 * the highest part class, and GetProfileClassificationCalculationData returns the per-part
 * records.
 */
using CI.Analysis;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    class ProfUClassEN1993 : ICssClassification
    {
        /// <summary>
        /// Set by Initialization and passed to every limit lookup in CalcClassification.
        /// </summary>
        private bool fireDesign = false;

        #region fields

        /// <summary>
        /// Index 0 is the web, 1 the flange at y = +Depth/2, 2 the flange at y = -Depth/2. Each
        /// entry is 3 until Initialization runs.
        /// </summary>
        private int[] PartsClass = new int[3] { 3, 3, 3 };

        private bool RedSectPrepared { get; set; }

        /// <summary>
        /// Replaced by every Initialization call; null before the first call.
        /// </summary>
        private IList<ClassificationCalcData> CalcData
        { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// The worst part governs, so the largest entry is returned; for example, {2, 1, 4} gives
        /// 4.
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
                // N, My and Mz all within 0.1 of zero: every part is class 1 and one empty record
                // is stored instead of three.
                for (int i = 0, count = PartsClass.GetLength(0); i < count; i++)
                {
                    PartsClass[i] = 1;
                }
                CalcData.Add(new ClassificationCalcData());
                return;
            }

            // Otherwise all three PartsClass entries are rewritten, so no value from an earlier
            // call survives.
            CalcClassification(forces, css, fy);
            RedSectPrepared = false;
        }

        private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
        {
            bool isPair = false;
            // A pair is recognised by its runtime type. Pairs halve the axial shift and force alfa
            // to 1 in several branches below.
            if (css is PairCrossSection)
                isPair = true;

            var ChannelShape = css.Components.Items[0].Geometry as CssSteelChannel;
            ICssCharacteristics charact = css.CssCharact;

            int indexComp = 0;

            double maxTopStress = 0.0;
            double minTopStress = 0.0;

            IPolyLine2D outLIne = css.Components.Items[0].Geometry.Outline;

            // Extreme stresses over the first channel's outline only.
            ClassificationHelper.GetMaxAndMinSigma(ref maxTopStress, ref minTopStress, outLIne, charact, forces);

            if (isPair)
            {//if pair check second too ...
                // With Mz beyond 1.0, the second channel is scanned too. If its minimum is lower,
                // its outline supplies the points below, and the extremes then cover both
                // channels.
                if (!CI.Extension.IsZero(forces.Mz, 1.0))
                {
                    double topPairStress = 0.0;
                    double botPairStress = 0.0;
                    IPolyLine2D outLIne2 = css.Components.Items[1].Geometry.Outline;//second Channel
                    ClassificationHelper.GetMaxAndMinSigma(ref topPairStress, ref botPairStress, outLIne2, charact, forces);
                    if (minTopStress > botPairStress)
                        indexComp = 1;

                    maxTopStress = Math.Max(maxTopStress, topPairStress);
                    minTopStress = Math.Min(minTopStress, botPairStress);
                }
            }

            // Points are read by fixed outline indices (the start, and the ends of segments 0, 3,
            // 9 and 10), so the chosen outline needs at least eleven segments.
            IdaComPoint2D tpUpW = css.Components.Items[indexComp].Geometry.Outline.StartPoint;
            IdaComPoint2D tpUpWF = css.Components.Items[indexComp].Geometry.Outline.Segments[0].EndPoint;
            IdaComPoint2D tpLowW = css.Components.Items[indexComp].Geometry.Outline.Segments[10].EndPoint;
            IdaComPoint2D tpLowWF = css.Components.Items[indexComp].Geometry.Outline.Segments[9].EndPoint;
            IdaComPoint2D tpLFup = css.Components.Items[indexComp].Geometry.Outline.Segments[3].EndPoint;



            double maxSigma = Math.Max(Math.Abs(maxTopStress), Math.Abs(minTopStress));
            // Web: c = Depth - 2·Tf - 2·Rw; for example, Depth 300, Tf 15, Rw 15 and Tw 10 give c
            // = 240 and ratio 24.
            double c = (ChannelShape.Depth - 2.0 * ChannelShape.Tf - 2.0 * ChannelShape.Rw);
            double t = (ChannelShape.Tw);
            double ratio = c / t;

            ClassificationCalcData webClsData = new ClassificationCalcData();
            webClsData.InternalPart = true;
            webClsData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
            webClsData.Ratio = ratio;

            // End stresses are -My·y/Ix - Mz·(x - Cgx)/Iy + N/A. maxTopTlak uses y = +Depth/2 with
            // tpLowW.X, and minTopTlak uses y = -Depth/2 with tpUpW.X.
            double maxTopTlak = -1.0 * forces.My * ChannelShape.Depth / 2.0 / charact.Ix - forces.Mz * (tpLowW.X - charact.Cgx) / charact.Iy + forces.N / charact.A;
            double minTopTlak = -1.0 * forces.My * (-1.0 * ChannelShape.Depth) / 2.0 / charact.Ix - forces.Mz * (tpUpW.X - charact.Cgx) / charact.Iy + forces.N / charact.A;

            double f_tTop = ClassificationHelper.AplySigmaFactor(maxTopTlak, maxSigma, fy);
            double f_tBot = ClassificationHelper.AplySigmaFactor(minTopTlak, maxSigma, fy);

            double TT = ChannelShape.Depth / 2.0;
            // Half the depth less Tf and Rw; with the numbers above this is 120, giving alfa
            // 120/240 = 0.5 when N is zero.
            double webInTension = TT - ChannelShape.Tf - ChannelShape.Rw; //web area in tension
            if (forces.My < 0.0)
            {//opacny priklad stran
                TT = ChannelShape.Depth - TT;
                webInTension = TT - ChannelShape.Tf - ChannelShape.Rw;//web area in tension
            }
            // The axial shift is -N/(t·fy)/2, halved again for a pair.
            double Nf = (-1.0 * forces.N) / (t * fy) / 2.0;
            if (isPair)
                Nf = 0.5 * Nf;

            webInTension += Nf;
            double alfa = 0.0;
            // alfa is 1 for a pair under Mz beyond 1.0 or for a channel with Mz below -1.0.
            // Otherwise it is the tension length over c, capped at 1.
            if (isPair && !CI.Extension.IsZero(forces.Mz, 1.0))
                alfa = 1.0;
            else
            {
                if (webInTension < c)
                    alfa = webInTension / c;
                else
                    alfa = 1;
                if (forces.Mz < -1.0)
                    alfa = 1;
            }

            // If neither web end reaches a stress of 1.0, alfa is reset to 1.
            if (Math.Max(maxTopTlak, minTopTlak) < 1.0)
                alfa = 1;

            // When both factors are near zero (below 1e-5 and 1e-4), the web is class 1 directly,
            // and Alpha, Psi and the limits stay unset.
            if (Math.Abs(f_tTop) < 0.00001 && Math.Abs(f_tBot) < 0.0001)
                PartsClass[0] = 1;
            else
            {
                /*new calcs for lbuilder*/
                webClsData.Alpha = alfa;
                webClsData.Psi = LimitsForClassificationEN1993.CalcPsi(-f_tTop, -f_tBot);

                if (ClassificationHelper.IsTension(f_tTop, f_tBot))
                {
                    webClsData.TensionOnly = true;
                    PartsClass[0] = 1;
                }
                else
                {
                    // The web is checked against the internal-part limits.
                    LimitsForClassificationEN1993.ClassLimit ClassLim = LimitsForClassificationEN1993.GetLimitForInternalPart(-f_tTop, -f_tBot, alfa, fy, fireDesign);
                    webClsData.Class1Limit = ClassLim.Class1Limit;
                    webClsData.Class2Limit = ClassLim.Class2Limit;
                    webClsData.Class3Limit = ClassLim.Class3Limit;
                    PartsClass[0] = ClassificationHelper.GetClassification(ClassLim, ratio);
                }
            }

            /*new calcs for lbuilder*/
            webClsData.F1 = f_tTop;
            webClsData.F2 = f_tBot;
            webClsData.Classification = PartsClass[0];
            /*end of new calcs for lbuilder*/

            //flange

            c = (ChannelShape.Width - ChannelShape.Tw - ChannelShape.Rw);
            // Flange: c = Width - Tw - Rw, t = Tf; Width 100 with the numbers above gives c = 75
            // and ratio 5.
            t = (ChannelShape.Tf);
            ratio = c / t;
            ClassificationCalcData topFlangeClsData = new ClassificationCalcData();
            topFlangeClsData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e12");
            topFlangeClsData.Ratio = ratio;
            topFlangeClsData.InternalPart = false;
            // Stresses at y = +Depth/2, taken at tpLFup.X and tpLowWF.X, are factored at once, so
            // maxTopTlak and minTopTlak now hold factors, not stresses.
            maxTopTlak = ClassificationHelper.AplySigmaFactor(-forces.Mz * (tpLFup.X - charact.Cgx) / charact.Iy - forces.My * ChannelShape.Depth / 2.0 / charact.Ix + forces.N / charact.A, maxSigma, fy);
            minTopTlak = ClassificationHelper.AplySigmaFactor(-forces.Mz * (tpLowWF.X - charact.Cgx) / charact.Iy - forces.My * ChannelShape.Depth / 2.0 / charact.Ix + forces.N / charact.A, maxSigma, fy);

            f_tTop = maxTopTlak;
            f_tBot = minTopTlak;

            if (ClassificationHelper.IsTension(maxTopTlak, minTopTlak))
            {
                PartsClass[1] = 1;
                topFlangeClsData.TensionOnly = true;
            }
            else
            {
                // alfa is 0.5 unless one of the moment rules below changes it.
                alfa = 0.5;
                if (Math.Abs(f_tTop) < 0.00001 && Math.Abs(f_tBot) < 0.0001)
                    PartsClass[1] = 1;
                else
                {
                    double WplRight = 0.0;
                    // With Mz beyond 1.0, the plastic value for the web rectangle and the
                    // doubled-flange rectangle is reduced by Tw and Rw and floored at 0, then used
                    // as a length along the flange. For Mz > 0.001 its complement c - WplRight is
                    // taken, and alfa is that length over c; a pair uses 1 instead.
                    if (!CI.Extension.IsZero(forces.Mz, 1.0))
                    {
                        Rectangle2D rec1 = new Rectangle2D(ChannelShape.Depth, ChannelShape.Tw, true);
                        Rectangle2D rec2 = new Rectangle2D(ChannelShape.Tf * 2.0, ChannelShape.Width - ChannelShape.Tw, true);
                        SectionModulusCalculator.CalculateWpl(new List<Rectangle2D> { rec1, rec2 }, out WplRight);
                        WplRight = Math.Max(WplRight - ChannelShape.Tw - ChannelShape.Rw, 0.0);
                        if (forces.Mz > 0.001) // clockwise and mirror cross
                        {
                            WplRight = c - WplRight;                            //outstand in compression
                        } //else we have only tension vedle
                        alfa = WplRight / c;
                        if (isPair)
                            alfa = 1.0;

                    }

                    // A positive My beyond 1.0 sets alfa to 1, overriding the Mz-based value.
                    if (!CI.Extension.IsZero(forces.My, 1.0) && forces.My > 0.0)
                        alfa = 1.0;

                    //classifification
                    LimitsForClassificationEN1993.ClassLimit ClassLim = LimitsForClassificationEN1993.GetLimitForOutstandPart(-f_tTop, -f_tBot, alfa, fy, fireDesign);
                    PartsClass[1] = ClassificationHelper.GetClassification(ClassLim, ratio);

                    /*new calcs for lbuilder*/
                    topFlangeClsData.Psi = LimitsForClassificationEN1993.CalcPsi(-f_tTop, -f_tBot);
                    topFlangeClsData.Alpha = alfa;

                    topFlangeClsData.Class1Limit = ClassLim.Class1Limit;
                    topFlangeClsData.Class2Limit = ClassLim.Class2Limit;
                    topFlangeClsData.Class3Limit = ClassLim.Class3Limit;
                    /*end of new calcs for lbuilder*/
                }
            }
            /*new calcs for lbuilder*/
            topFlangeClsData.F1 = f_tTop;
            // F1, F2 and Classification are stored in every branch, including tension-only and
            // zero-stress flanges.
            topFlangeClsData.F2 = f_tBot;
            topFlangeClsData.Classification = PartsClass[1];
            /*end of new calcs for lbuilder*/


            //2 nd flange
            c = (ChannelShape.Width - ChannelShape.Tw - ChannelShape.Rw);
            // The second flange has the same c, t and ratio as the first.
            t = (ChannelShape.Tf);
            ratio = c / t;
            ClassificationCalcData bottomFlangeClsData = new ClassificationCalcData();
            bottomFlangeClsData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e01");
            bottomFlangeClsData.Ratio = ratio;
            bottomFlangeClsData.InternalPart = false;
            // At y = -Depth/2 the My term changes sign, and the inner point is tpUpWF.X instead of
            // tpLowWF.X.
            maxTopTlak = ClassificationHelper.AplySigmaFactor(-forces.Mz * (tpLFup.X - charact.Cgx) / charact.Iy + forces.My * ChannelShape.Depth / 2.0 / charact.Ix + forces.N / charact.A, maxSigma, fy);
            minTopTlak = ClassificationHelper.AplySigmaFactor(-forces.Mz * (tpUpWF.X - charact.Cgx) / charact.Iy + forces.My * ChannelShape.Depth / 2.0 / charact.Ix + forces.N / charact.A, maxSigma, fy);

            f_tTop = maxTopTlak;
            f_tBot = minTopTlak;

            if (ClassificationHelper.IsTension(maxTopTlak, minTopTlak))
            {
                PartsClass[2] = 1;
                bottomFlangeClsData.TensionOnly = true;
            }
            else
            {
                alfa = 0.5;

                if (Math.Abs(f_tTop) < 0.00001 && Math.Abs(f_tBot) < 0.0001)
                    PartsClass[2] = 1;
                else
                {
                    double WplRight = 0.0;
                    // Here Mz and My are tested with a tolerance of 0.001 rather than the 1.0 used
                    // for the first flange, so smaller moments already change alfa.
                    if (!CI.Extension.IsZero(forces.Mz, 0.001))
                    {
                        Rectangle2D rec1 = new Rectangle2D(ChannelShape.Depth, ChannelShape.Tw, true);
                        Rectangle2D rec2 = new Rectangle2D(ChannelShape.Tf * 2.0, ChannelShape.Width - ChannelShape.Tw, true);
                        SectionModulusCalculator.CalculateWpl(new List<Rectangle2D> { rec1, rec2 }, out WplRight);
                        WplRight = Math.Max(WplRight - ChannelShape.Tw - ChannelShape.Rw, 0.0);
                        if (forces.Mz > 0.001) // clockwise and mirror cross
                        {
                            WplRight = c - WplRight;
                        } //else we have only tension vedle
                        alfa = WplRight / c;
                        if (isPair)
                            alfa = 1;
                    }


                    // A negative My sets alfa to 1 for this flange, matching the positive-My rule
                    // of the first flange.
                    if (!CI.Extension.IsZero(forces.My, 0.001) && forces.My < 0.0)
                        alfa = 1;

                    LimitsForClassificationEN1993.ClassLimit ClassLim = LimitsForClassificationEN1993.GetLimitForOutstandPart(-f_tTop, -f_tBot, alfa, fy, fireDesign);
                    PartsClass[2] = ClassificationHelper.GetClassification(ClassLim, ratio);

                    /*new calcs for lbuilder*/
                    bottomFlangeClsData.Psi = LimitsForClassificationEN1993.CalcPsi(-f_tTop, -f_tBot);
                    bottomFlangeClsData.Alpha = alfa;

                    bottomFlangeClsData.Class1Limit = ClassLim.Class1Limit;
                    bottomFlangeClsData.Class2Limit = ClassLim.Class2Limit;
                    bottomFlangeClsData.Class3Limit = ClassLim.Class3Limit;
                    /*end of new calcs for lbuilder*/
                }
            }
            /*new calcs for lbuilder*/
            bottomFlangeClsData.F1 = f_tTop;
            bottomFlangeClsData.F2 = f_tBot;
            bottomFlangeClsData.Classification = PartsClass[2];
            /*end of new calcs for lbuilder*/

            CalcData.Add(webClsData);
            // CalcData ends with three records in PartsClass order: web, flange at +Depth/2,
            // flange at -Depth/2.
            CalcData.Add(topFlangeClsData);
            CalcData.Add(bottomFlangeClsData);
        }

        #endregion
    }
}
