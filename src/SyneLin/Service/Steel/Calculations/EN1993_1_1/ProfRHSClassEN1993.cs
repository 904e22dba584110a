/*
 * Classifies a rectangular hollow section under one set of internal forces as two internal plates,
 * the depth side and the width side. Initialization stores the fire flag. For near-zero forces it
 * sets both parts to class 1; otherwise it runs CalcClassification. That method computes edge
 * stresses from closed-form expressions and scales them by the largest outline stress. It then
 * picks alpha and compares each width-to-thickness ratio with internal-part limits. PartsClass
 * holds each part's class and CalcData its record, depth side first; GetProfileClassification
 * returns the larger class.
 */
using CI;
using CI.Analysis;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
  internal class ProfRHSClassEN1993: ICssClassification
  {
    /// <summary>
    /// Cross-section classification/part
    /// </summary>
    private int[] PartsClass =  { 3,3 };

    private bool fireDesign = false;

    #region ICssClassification implementation

    /// <summary>
    /// calc data for easy modified
    /// </summary>
    private IList<ClassificationCalcData> CalcData { get; set; }

    /// <summary>
    /// get classification
    /// </summary>
    /// <returns></returns>
    public int GetProfileClassification()
    {
      // The worst part governs: classes {2, 4} give 4.
      int profileClassification = 0;

      foreach (int cls in PartsClass)
      {
        if (cls > profileClassification)
          profileClassification = cls;
      }

      return profileClassification;
    }

    /// <summary>
    /// get calclulation data
    /// </summary>
    /// <returns></returns>
    public IList<ClassificationCalcData> GetProfileClassificationCalculationData()
    {
      // Null until Initialization has run.
      return CalcData;
    }

    /// <summary>
    /// get reduced cross-section
    /// </summary>
    public void GetReducedSection()
    {
      return;
    }

    /// <summary>
    /// initialization
    /// </summary>
    /// <param name="forces"></param>
    /// <param name="css"></param>
    public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
    {
      this.CalcData = new List<ClassificationCalcData>(2);
      this.fireDesign = fireDesign;
      // When IsZero(0.1) holds for N, My and Mz, both parts become class 1 and one empty record is
      // stored.
      if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
      {
        for (int i = 0, length = PartsClass.GetLength(0); i < length; i++)
        {
          PartsClass[i] = 1;
        }

        CalcData.Add(new ClassificationCalcData());

        return;
      }

      //calc sigmas and classification
      CalcClassification(forces, css, fy);

      RedSectPrepared = false;
    }

    private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
    {
      var element = css.Components.Items[0].Geometry as CssSteelRectangularHollow;
      ICssCharacteristics css_charact = css.CssCharact;

      var calcData = new ClassificationCalcData();
      // Flat depth c = D - 2·Ro; D 200, Ro 10 and t 8 give c 180 and a ratio of 22.5.
      double fc = element.Depth - 2.0 * element.OuterRadius;
      double t = element.Thickness;
      double ratio = fc / t;
      calcData.InternalPart = true;
      calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
      calcData.Ratio = ratio;

      double sigma1 = 0.0;
      double sigma2 = 0.0;
      var p = css.Components.Items[0].Geometry.Outline as IPolyLine2D;

      ClassificationHelper.GetMaxAndMinSigma(ref sigma1, ref sigma2, p, css_charact, forces);

      // Largest absolute outline stress, used as the common scale for both parts.
      double maximum = Math.Max(Math.Abs(sigma1), Math.Abs(sigma2));

      // The edge points sit at ±(D/2 - Ro) along the depth. The Mz term uses |Mz| and B/2, so it
      // adds the same value at both ends whatever the sign of Mz.
      double c1 = element.Depth / 2.0 - element.OuterRadius;
      double c2 = -1.0 * element.Depth / 2.0 + element.OuterRadius;
      double width = element.Width / 2.0;

      double sigma11 = -1.0 * forces.My * c1 / css_charact.Ix - Math.Abs(forces.Mz) * width / css_charact.Iy + forces.N / css_charact.A;
      double sigma22 = -1.0 * forces.My * c2 / css_charact.Ix - Math.Abs(forces.Mz) * width / css_charact.Iy + forces.N / css_charact.A;
      double ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maximum, fy);
      double ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maximum, fy);

      double point = fc / 2.0;
      double c_acute = point;
      // alpha = (c/2 - N/(4·t·fy)) / c, capped at 1. With N -200000 and fy 355 this adds 200000 /
      // (8·355) / 4 ≈ 17.61, so c_acute ≈ 107.61 and alpha ≈ 0.60.
      double NStress = -0.5 * forces.N / (t * fy) / 2.0;
      c_acute += NStress;
      double alpha = 0.0;
      if (c_acute < fc)
      {
        alpha = c_acute / fc;
      }
      else
      {
        alpha = 1.0;
      }

      calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi1, -ksi2);
      // Under Mz with Psi above -0.5, the depth side uses alpha 1. It also uses alpha 1 when both
      // edge stresses are below 0.001.
      if (!Extension.IsZero(forces.Mz, 0.1) && calcData.Psi > -0.5)
      {
        alpha = 1.0;
      }

      if (Math.Max(sigma11, sigma22) < 0.001)
      {
        alpha = 1.0;
      }

      // Both factors at least 1e-6 count as tension: class 1, with the limits left unset.
      if (IsTension(ksi1, ksi2))
      {
        calcData.TensionOnly = true;
        PartsClass[0] = 1;
      }
      else
      {
        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForInternalPart(-ksi1, -ksi2, alpha, fy, fireDesign);
        calcData.Class1Limit = classLimit.Class1Limit;
        calcData.Class2Limit = classLimit.Class2Limit;
        calcData.Class3Limit = classLimit.Class3Limit;

        // A ratio up to Class1Limit gives class 1, then 2 and 3, and class 4 above Class3Limit.
        if (ratio <= classLimit.Class1Limit) PartsClass[0] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit) PartsClass[0] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit) PartsClass[0] = 3;
        if (ratio > classLimit.Class3Limit) PartsClass[0] = 4;
      }

      calcData.Alpha = alpha;
      calcData.F1 = ksi1;
      calcData.F2 = ksi2;
      calcData.Classification = PartsClass[0];

      //--second - width
      var calcData1 = new ClassificationCalcData();
      // The width side repeats the procedure with B - 2·Ro, edges at ±(B/2 - Ro), and the My term
      // taken as |My|·D/2.
      fc = element.Width - 2.0 * element.OuterRadius;
      t = element.Thickness;
      ratio = fc / t;
      calcData1.InternalPart = true;

      calcData1.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e02");
      calcData1.Ratio = ratio;

      c1 = element.Width / 2 - element.OuterRadius;
      c2 = -1.0 * element.Width / 2 + element.OuterRadius;
      double depth = element.Depth / 2.0;

      sigma11 = -1.0 * Math.Abs(forces.My) * depth / css_charact.Ix - forces.Mz * c1 / css_charact.Iy + forces.N / css_charact.A;
      double sigma21 = -1.0 * Math.Abs(forces.My) * depth / css_charact.Ix - forces.Mz * c2 / css_charact.Iy + forces.N / css_charact.A;
      ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maximum, fy);
      double ksi21 = ClassificationHelper.AplySigmaFactor(sigma21, maximum, fy);

      c_acute = fc / 2.0;
      NStress = -0.5 * forces.N / (t * fy) / 2.0;
      c_acute += NStress;
      alpha = 0.0;
      if (c_acute < fc)
      {
        alpha = c_acute / fc;
      }
      else
      {
        alpha = 1.0;
      }

      calcData1.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi1, -ksi21);
      // Here My, not Mz, with Psi above -0.5 forces alpha to 1, and the low-stress test checks the
      // scaled factors rather than the stresses.
      if (!Extension.IsZero(forces.My, 0.1) && calcData1.Psi > -0.5)
      {
        alpha = 1.0;
      }

      if (Math.Max(ksi1, ksi21) < 0.001)
      {
        alpha = 1.0;
      }

      if (IsTension(ksi1, ksi21))
      {
        calcData1.TensionOnly = true;
        PartsClass[1] = 1;
      }
      else
      {
        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForInternalPart(-ksi1, -ksi21, alpha, fy, fireDesign);
        calcData1.Class1Limit = classLimit.Class1Limit;
        calcData1.Class2Limit = classLimit.Class2Limit;
        calcData1.Class3Limit = classLimit.Class3Limit;

        if (ratio <= classLimit.Class1Limit) PartsClass[1] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit) PartsClass[1] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit) PartsClass[1] = 3;
        if (ratio > classLimit.Class3Limit) PartsClass[1] = 4;
      }

      calcData1.Alpha = alpha;
      calcData1.F1 = ksi1;
      calcData1.F2 = ksi21;
      calcData1.Classification = PartsClass[1];

      // Depth side first, matching PartsClass[0] and PartsClass[1].
      this.CalcData.Add(calcData);
      this.CalcData.Add(calcData1);
    }

    /// <summary>
    /// is tension
    /// </summary>
    /// <param name="sigma1"></param>
    /// <param name="sigma2"></param>
    /// <returns></returns>
    private static bool IsTension(double sigma1, double sigma2)
    {
      if (sigma1 >= 1e-6 && sigma2 >= 1e-6)
        return true;
      else
        return false;
    }

    /// <summary>
    /// reduced section prepared
    /// </summary>
    private bool RedSectPrepared { get; set; }
    #endregion
  }
}
