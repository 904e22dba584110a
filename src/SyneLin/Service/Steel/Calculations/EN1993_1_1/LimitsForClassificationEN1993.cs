/*
 * Static helpers for EN 1993-1-1 plate classification. Every limit method scales fixed
 * coefficients by eps from CalcEps and returns them in a ClassLimit or through ref parameters.
 * Internal and outstand limits also depend on alpha, the compressed share of the part, and on the
 * stress ratio from CalcPsi. The outstand Class3 limit comes from CalcKsigmaOutstandPart. The
 * reduction-factor and effective-width methods work on values supplied by callers, and nothing is
 * stored between calls.
 */
using System;
using CI;
using CS = SteelEN1993Check.EN1993_1_1.ClassificationSolver;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
    class LimitsForClassificationEN1993
    {
        #region Public

        /// <summary>
        /// Get limit bee to cool r.f. and Psi
        /// </summary>
        /// <param name="Sigma1"></param>
        /// <param name="Sigma2"></param>
        /// <param name="alpha"></param>
        /// <param name="fy"></param>
        /// <returns></returns>
        public static ClassLimit GetLimitForInternalPart(double Sigma1, double Sigma2, double alpha, double fy, bool fireDesign)
        {
            // This is tested before any division, so the Class1 and Class2 limits can be
            // overwritten at the end.
            var tensionOnly = alpha <= Extension.EPS;
            var eps = CalcEps(fy, fireDesign);
            var limit = new ClassLimit();
            // For example, alpha = 1 and eps = 1 give Class1 = 396/12 = 33 and Class2 = 456/12 =
            // 38.
            if (alpha > 0.5)
            {
                limit.Class1Limit = 396.0 * eps / (13 * alpha - 1);
                limit.Class2Limit = 456.0 * eps / (13 * alpha - 1);
            }
            // alpha = 0.4 gives 90·eps and 103.75·eps. alpha = 0 divides to infinity, which the
            // tension-only step then replaces.
            if (alpha <= 0.5)
            {
                limit.Class1Limit = 36.0 * eps / alpha;
                limit.Class2Limit = 41.5 * eps / alpha;
            }

            var psi = CalcPsi(Sigma1, Sigma2);
            if (psi > -1)
            {
                limit.Class3Limit = 42.0 * eps / (0.67 + 0.33 * psi);
            }

            // psi = −1 gives 62·2·1 = 124·eps. psi is at most −1 here, so the square root argument
            // is non-negative.
            if (psi <= -1)
            {
                limit.Class3Limit = 62.0*eps*(1 - psi)*Math.Sqrt(-psi);
            }

            if (tensionOnly)
            {
                limit.Class1Limit = limit.Class3Limit;
                limit.Class2Limit = limit.Class3Limit;
            }

            return limit;
        }

        /// <summary>
        /// A field that a branch does not assign keeps 999999. For example, GetLimitForOutstandPart
        /// leaves all three at 999999 when both stresses are at or below −1e-5.
        /// </summary>
        public class ClassLimit
        {
            public double Class1Limit = 999999.0;
            public double Class2Limit = 999999.0;
            public double Class3Limit = 999999.0;
        }

        /// <summary>
        /// fy = 235e6 gives eps = 1. fy = 355e6 gives about 0.814, or 0.692 with the 0.85 fire
        /// factor.
        /// </summary>
        private static double CalcEps(double fy, bool fireDesign)
        {
            double k1 = 1.0;
            if (fireDesign)
                k1 = 0.85;
            return k1*Math.Sqrt(235000000.0/fy);
        }

        /// <summary>
        /// Get limit depth to cool r.f. and Psi
        /// </summary>
        /// <param name="Sigma1"></param>
        /// <param name="Sigma2"></param>
        /// <param name="alpha"></param>
        /// <param name="fy"></param>
        /// <returns></returns>
        public static ClassLimit GetLimitForOutstandPart(double Sigma1, double Sigma2, double alpha, double fy, bool fireDesign)
        {
            // tensionOnly is read before the clamp below, and the clamp keeps the divisions by
            // alpha finite.
            var tensionOnly = alpha <= Extension.EPS;

            alpha = Math.Max(alpha, 1e-6);

            var eps = CalcEps(fy, fireDesign);

            var limit = new ClassLimit();
            // The branches are tested in order, so stresses equal to 0 on both ends take this
            // first one. alpha = 0.5 and eps = 1 give 18 and 20, and ksigma = 0.43 gives Class3 =
            // 21·0.656 ≈ 13.8·eps.
            if ((Sigma1 <= 0) && (Sigma2 > -1E-05))
            {
                limit.Class1Limit = 9 * eps / alpha;
                limit.Class2Limit = 10 * eps / alpha;
                
                var ksigma = CalcKsigmaOutstandPart(Sigma1, Sigma2);
                limit.Class3Limit = 21 * eps * Math.Sqrt(ksigma);
     
                if (tensionOnly)
                {
                    limit.Class1Limit = limit.Class3Limit;
                    limit.Class2Limit = limit.Class3Limit;
                }

                return limit;
            }

            // Here the limits divide by alpha^1.5, so alpha = 0.5 and eps = 1 give about 25.5 and
            // 28.3.
            if ((Sigma1 > -1E-05) && (Sigma2 <= 0))
            {
                limit.Class1Limit = 9 * eps / alpha / Math.Sqrt(alpha);
                limit.Class2Limit = 10 * eps / alpha / Math.Sqrt(alpha);
                
                var ksigma = CalcKsigmaOutstandPart(Sigma1, Sigma2);
                limit.Class3Limit = 21 * eps * Math.Sqrt(ksigma);
         
                if (tensionOnly)
                {
                    limit.Class1Limit = limit.Class3Limit;
                    limit.Class2Limit = limit.Class3Limit;
                }

                return limit;
            }

            // This branch is reached only with both stresses above 0, and it ignores alpha and
            // tensionOnly.
            if ((Sigma1 > -1E-05) && (Sigma2 > -1E-05))
            {
                limit.Class1Limit = 9 * eps;
                limit.Class2Limit = 10 * eps;
                limit.Class3Limit = 14 * eps;
                return limit;
            }

            return limit;
        }

        #endregion Public

        #region Limits from other standards

        public static void GetLimitOutstandFlange_AngleSection(double fy, bool fireDesign, ref double limit1, ref double limit2)
        {
            var eps = CalcEps(fy, fireDesign);
            limit1 = 11.5 * eps;
            limit2 = 15 * eps;
        }

        /// <summary>
        /// This limits are equal to pure circle tube as well as for square tube.
        /// The slenderness parameter lambda is calculated as standardized.
        ///
        /// lambda = (width + depth) / (.. * ..)
        ///
        /// </summary>
        /// <param name="fy"></param>
        /// <returns></returns>
        public static ClassLimit GetLimitForTube(double fy, bool fireDesign)
        {
            // The tube limits scale with eps squared; fy = 355e6 gives about 33.1, 46.3 and 59.6.
            var eps = CalcEps(fy, fireDesign);

            var limit = new ClassLimit
            {
                Class1Limit = 50*eps*eps,
                Class2Limit = 70*eps*eps,
                Class3Limit = 90*eps*eps
            };

            return limit;
        }

        #endregion Limits from other standards

        #region Private

        /// <summary>
        /// CalcPsi orders its arguments, so only the comparison of sigmaW with sigmaO chooses
        /// between the two formula sets.
        /// </summary>
        public static double CalcKsigmaOutstandPart(double sigmaW, double sigmaO) // Table 4.2
        {
            var ksigma = 1.0;
            var psi = CalcPsi(sigmaW, sigmaO);

            if (sigmaW > sigmaO)
            {
                if (Math.Abs(psi - 1) < 0.0001 || psi > 1.0)
                {
                    ksigma = 0.43;
                }
                else if (Math.Abs(psi - 0) < 0.0001)
                {
                    ksigma = 1.7;
                }
                else if (psi > 0)
                {
                    // psi = 0.5 gives 0.578/0.84 ≈ 0.688. At psi = 0 this formula equals the 1.7
                    // of the exact-zero case.
                    ksigma = 0.578 / (psi + 0.34);
                }
                else if (Math.Abs(psi - (-1)) < 0.0001 || psi < -1.0)
                {
                    ksigma = 23.8;
                }
                else
                {
                    // For example, psi = −0.5 gives 1.7 + 2.5 + 4.275 = 8.475.
                    ksigma = 1.7 - 5 * psi + 17.1 * psi * psi;
                }
            }
            else
            {
                // psi = 1 gives 0.43 and psi = −1 gives 0.85.
                ksigma = 0.57 - 0.21 * psi + 0.07 * psi * psi;
            }

            return ksigma;
        }

        #endregion Private

        #region Common methods

        /// <summary>
        /// Swaps the arguments so f1 ≥ f2 and returns f2/f1. It returns 0 when f1 is within
        /// Extension.EPS of zero or both values are negative. So (100, −50) gives −0.5, (50, 100)
        /// gives 0.5 and (−100, −50) gives 0.
        /// </summary>
        public static double CalcPsi(double f1, double f2)
        {
            if (f2 > f1)
            {
                var tmp = f1;
                f1 = f2;
                f2 = tmp;
            }

            if (Math.Abs(f1) > Extension.EPS)
            {
                if (!(f1 < 0 && f2 < 0))
                    return f2 / f1;
            }

            return 0;
        }

        public static double CalcReductionFactorInternalPart(double lambda, double psi)
        {
            // psi = 1 gives lambdaZero ≈ 0.673. lambda = 1 then gives rho = (1 − 0.22)/1 = 0.78.
            var lambdaZero = 0.5 + Math.Sqrt(0.085 - 0.055 * psi);

            var rho = 1.0;
            if (lambda > lambdaZero)
            {
                rho = (lambda - 0.055 * (3 + psi)) / (lambda * lambda);
                if (rho > 1.0) rho = 1.0;
            }

            return rho;
        }

        public static double CalcReductionFactorOutstandPart(double lambda, double psi)
        {
            var rho = 1.0;
            // For example, lambda = 1 gives rho = 0.812.
            if (lambda > 0.748)
            {
                rho = (lambda - 0.188 ) / (lambda * lambda);
                if (rho > 1.0) rho = 1.0;
            }

            return rho;
        }

        public static double CalcEffectiveWidthOustandPart(double b, double rho, double psi)
        {
            var bEffective = b;
            // b = 100, rho = 0.8 and psi = −0.5 give 80/1.5 ≈ 53.3.
            if (psi < 0 && rho < 1.0)
            {
                bEffective = rho * b / (1.0 - psi);
            }
            else
            {
                bEffective = rho * b;
            }

            return bEffective;
        }

        /// <summary>
        /// CalcEffectiveWidthInternalPart
        /// </summary>
        /// <param name="b">plate width</param>
        /// <param name="rho">reduction factor for the plate width</param>
        /// <param name="psi">ratio of extreme stress</param>
        /// <param name="beff">effective width for part</param>
        /// <param name="be1">and (b_eff - be1)</param>
        /// <param name="be2">divide beff into  two section betweeen which the reduction is done</param>
        public static void CalcEffectiveWidthInternalPart(double b, double rho, double psi, ref double beff, ref double be1, ref double be2)
        {
            beff = rho * b;
            be1 = 0;
            be2 = 0;
            // Every path leaves be1 + be2 = beff.
            if (rho > 1)
            {
                be1 = 0.5 * beff;
                be2 = 0.5 * beff;
                return;
            }

            if (Math.Abs(psi - 1.0) < 0.0001)
            {
                be1 = 0.5 * beff;
                be2 = 0.5 * beff;
                return;
            }
            if (psi < 0)
            {
                beff = rho * b / (1 - psi);
                be1 = 0.4 * beff;
                be2 = 0.6 * beff;
                return;
            }

            // b = 100, rho = 0.9 and psi = 0.5 give beff = 90, be1 = 2/4.5·90 = 40 and be2 = 50.
            be1 = 2 / (5 - psi) * beff;
            be2 = beff - be1;
        }

        /// <summary>
        /// f = [sigma1, sigma2] for upper and lower bodrer
        /// return alpha = compression/(compression + localbuckling)
        /// </summary>
        public static double GetLinearStressAlpha(double f1, double f2)
        {
            // Returns 9999 when f1 does not exceed f2 by Extension.EPS. Otherwise f1 = 100 with f2
            // = −100 gives 0.5, with f2 = −300 gives 0.25, and f1 = 0 with f2 < 0 gives 0.
            if (f1 - f2 < Extension.EPS)
                return 9999;

            return 1 / (1 + (-1) * f2 / f1);
        }

        #endregion Common methods
    }
}
