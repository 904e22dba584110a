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
  /// <summary>
  /// Holds per-part results between Initialization and the getters; each Initialization replaces
  /// CalcData and overwrites the PartsClass slots it reaches.
  /// </summary>
  internal class ProfIClassEN1993: ICssClassification
  {
    /// <summary>
    /// Cross-section classification/part
    /// </summary>
    private int[] PartsClass =  { 3, 3, 3, 3, 3 };

    /// <summary>
    /// Passed to every limit lookup; replaced on each Initialization.
    /// </summary>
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
      // Starting from 0 and keeping the maximum lets the worst part govern: parts {1, 2, 1, 4, 1}
      // give class 4.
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
      // Null until Initialization has run; afterwards it holds one empty record for the
      // near-zero-force case, or five records with the web first.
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
      this.fireDesign = fireDesign;

      // A fresh list on each call, so records from an earlier force set are not mixed in.
      this.CalcData = new List<ClassificationCalcData>(6);
      // When IsZero(0.1) holds for N, My and Mz, all five parts become class 1 and one empty
      // record is stored, without reading the section geometry.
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

    /// <summary>
    /// Dimensions come from component 0's shape; for a PairCrossSection the stresses and reference
    /// points may come from component 1. Each part fills one ClassificationCalcData and one
    /// PartsClass slot.
    /// </summary>
    private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
    {
      bool isPairSection = false;
      if (css is PairCrossSection)
        isPairSection = true;

      var element = css.Components.Items[0].Geometry as CssSteelShapeIrec;
      ICssCharacteristics css_charact = css.CssCharact;

      //--internal part classification
      IPolyLine2D outline;
      ClassificationCalcData calcData = new ClassificationCalcData();
      // Web clear depth c = h - 2·tf - 2·r; with h 300, tf 10.7 and r 15 this is 248.6, and with
      // tw 7.1 the ratio is about 35.0.
      double fc = element.Height - 2.0 * element.FlangeThickness - 2.0 * element.Arc; //side internal part
      double t = element.WebThickness;
      double ratio = fc / t;
      calcData.InternalPart = true;
      calcData.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e14");
      calcData.Ratio = ratio;
      double sigma1 = 0.0;
      double sigma2 = 0.0;
      IPolyLine2D outline1 = css.Components.Items[0].Geometry.Outline as IPolyLine2D;

      // Extreme stresses over the first component's outline; only their largest absolute value is
      // used later, as the common scale for every part.
      ClassificationHelper.GetMaxAndMinSigma(ref sigma1, ref sigma2, outline1, css_charact, forces);

      int componentIndex = 0;
      // For a pair section under Mz (IsZero tolerance 1.0), the second component's extremes are
      // merged in, and its outline is used when its minimum stress is lower than the first
      // component's.
      if (isPairSection && !(Extension.IsZero(forces.Mz, 1.0)))
      {
        double sigma1Second = 0.0;
        double sigma2Second = 0.0;

        IPolyLine2D outline2 = css.Components.Items[1].Geometry.Outline;
        ClassificationHelper.GetMaxAndMinSigma(ref sigma1Second, ref sigma2Second, outline2, css_charact, forces);

        if (sigma2 > sigma2Second)
        {
          componentIndex = 1;
        }

        sigma1 = Math.Max(sigma1, sigma1Second);
        sigma2 = Math.Min(sigma2, sigma2Second);
      }

      // One reference stress for all five parts keeps the factors from AplySigmaFactor comparable
      // between web and flanges.
      double maxSigma = Math.Max(Math.Abs(sigma1), Math.Abs(sigma2));

      outline = css.Components.Items[componentIndex].Geometry.Outline;

      // Both web points lie on the vertical through the midpoint of the start point and segment
      // 18's end point. One is at the start point's height and one at segment 8's end, so the
      // outline must keep its fixed vertex order and have at least 19 segments.
      IdaComPoint2D p1 = new IdaComPoint2D((outline.StartPoint.X + outline.Segments[18].EndPoint.X) / 2, outline.StartPoint.Y);
      IdaComPoint2D p2 = new IdaComPoint2D((outline.StartPoint.X + outline.Segments[18].EndPoint.X) / 2, outline.Segments[8].EndPoint.Y);

      // Linear stress at a point: N/A, with bending terms measured from the centroid (Cgx, Cgy),
      // My over Ix and Mz over Iy.
      double sigma11 = -1.0 * forces.My * (p1.Y - css_charact.Cgy) / css_charact.Ix - forces.Mz * (p1.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A;
      double sigma22 = -1.0 * forces.My * (p2.Y - css_charact.Cgy) / css_charact.Ix - forces.Mz * (p2.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A;
      double ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy);
      double ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy);

      // c_acute starts as h/2 - tf - r; with h 300, tf 10.7 and r 15 that is 124.3.
      double point = element.Height / 2.0;
      double c_acute = point - element.FlangeThickness - element.Arc;
      if (forces.My < 0)
      {
        point = element.Height - point;
        c_acute = point - element.FlangeThickness - element.Arc;
      }

      // A negative N lengthens c_acute. With N -100000, tw 7.1 and fy 235 it adds 100000 /
      // (7.1·235) / 2 ≈ 29.97, so c_acute ≈ 154.27 and alpha ≈ 154.27 / 248.6 ≈ 0.62.
      double NStress = -1.0 * forces.N / (t * fy) / 2.0;
      c_acute += NStress;
      double alpha = 0.0;

      // alpha never exceeds 1. It is forced to 1 for a pair section under Mz, or when c_acute
      // reaches fc.
      if (isPairSection && !(Extension.IsZero(forces.Mz, 1.0)))
      {
        alpha = 1.0;
      }
      else if (c_acute < fc)
      {
        alpha = c_acute / fc;
      }
      else
      {
        alpha = 1.0;
      }

      // When neither web point has a stress of 0.001 or more, alpha is also set to 1.
      if (Math.Max(sigma11, sigma22) < 0.001)
      {
        alpha = 1.0;
      }

      calcData.Alpha = alpha;

      // Psi and the limit lookup take the negated factors, so each factor's sign is flipped before
      // use.
      calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi1, -ksi2);

      // A web whose factors are both at least 1e-6 counts as tension only: it gets class 1 and its
      // limit fields stay unset.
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

        // A ratio up to Class1Limit gives class 1, up to Class2Limit class 2, up to Class3Limit
        // class 3, and above that class 4. A ratio that passes none of the comparisons, such as
        // NaN, leaves the slot's earlier value.
        if (ratio <= classLimit.Class1Limit) PartsClass[0] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit) PartsClass[0] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit) PartsClass[0] = 3;
        if (ratio > classLimit.Class3Limit) PartsClass[0] = 4;
      }

      calcData.F1 = ksi1;
      calcData.F2 = ksi2;
      calcData.Classification = PartsClass[0];

      //--right part
      ClassificationCalcData outCalcData1 = new ClassificationCalcData();

      // The first outstand is checked between segment 2's end, taken at the start point's height,
      // and the start point itself.
      p1 = new IdaComPoint2D(outline.Segments[2].EndPoint.X, outline.StartPoint.Y);
      p2 = outline.StartPoint;


      // Outstand width c = b/2 - tw/2 - r; with b 150, tw 7.1 and r 15 this is 56.45, and with tf
      // 10.7 the ratio is about 5.28.
      fc = element.Width / 2.0 - 0.5 * element.WebThickness - element.Arc;
      t = element.FlangeThickness;
      ratio = fc / t;
      outCalcData1.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e08");
      outCalcData1.Ratio = ratio;
      outCalcData1.InternalPart = false;

      // As in the web formula above, the flange stresses subtract Cgy from Y.
      sigma11 = forces.Mz * (p2.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p2.Y - css_charact.Cgy) / css_charact.Ix;
      sigma22 = forces.Mz * (p1.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p1.Y - css_charact.Cgy) / css_charact.Ix;
      ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy);
      ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy);

      // The tension test uses the same factors as ksi1 and ksi2.
      if (IsTension(ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy), ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy)))
      {
        PartsClass[1] = 1;
        outCalcData1.TensionOnly = true;
      }
      else
      {
        // For outstands alpha is only 0 or 1. It stays 1 with no moment and is 1 when My exceeds
        // 0.001. Otherwise it is 1 only for a pair section under Mz or when Mz exceeds 0.001.
        alpha = 1.0;
        if (!Extension.IsZero(forces.My, 0.1) || !Extension.IsZero(forces.Mz, 0.1))
        {
          if (forces.My > 0.001)
          {
            alpha = 1.0;
          }
          else
          {
            alpha = 0.0;
            if (isPairSection && !(Extension.IsZero(forces.Mz, 1.0)))
            {
              alpha = 1.0;
            }
            else if (forces.Mz > 0.001)
            {
              alpha = 1.0;
            }
          }
        }

        // Outstand limits take the factors in the reverse order to the web, -ksi2 first, and Psi
        // below uses the same order.
        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-ksi2, -ksi1, alpha, fy, fireDesign);

        if (ratio <= classLimit.Class1Limit)
          PartsClass[1] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit)
          PartsClass[1] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit)
          PartsClass[1] = 3;
        if (ratio > classLimit.Class3Limit)
          PartsClass[1] = 4;

        outCalcData1.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi2, -ksi1);
        outCalcData1.Alpha = alpha;
        outCalcData1.Class1Limit = classLimit.Class1Limit;
        outCalcData1.Class2Limit = classLimit.Class2Limit;
        outCalcData1.Class3Limit = classLimit.Class3Limit;
      }

      outCalcData1.F1 = ksi1;
      outCalcData1.F2 = ksi2;
      outCalcData1.Classification = PartsClass[1];

      // The second outstand shares the first one's edge height and runs to segment 18's end point.
      p1 = new IdaComPoint2D(outline.Segments[15].EndPoint.X, outline.StartPoint.Y);
      p2 = outline.Segments[18].EndPoint;

      var outCalcData2 = new ClassificationCalcData();
      outCalcData2.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e11");
      // Reuses the first outstand's ratio, since both come from the same width formula.
      outCalcData2.Ratio = ratio;
      outCalcData2.InternalPart = false;

      sigma11 = forces.Mz * (p2.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p2.Y - css_charact.Cgy) / css_charact.Ix;
      sigma22 = forces.Mz * (p1.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p1.Y - css_charact.Cgy) / css_charact.Ix;
      ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy);
      ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy);

      if (IsTension(ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy), ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy)))
      {
        PartsClass[2] = 1;
        outCalcData2.TensionOnly = true;
      }
      else
      {
        // Same alpha rule as the first outstand, except that Mz below -0.001, rather than above
        // 0.001, sets alpha to 1.
        alpha = 1.0;
        if (!Extension.IsZero(forces.My, 0.1) || !Extension.IsZero(forces.Mz, 0.1))
        {
          if (forces.My > 0.001)
          {
            alpha = 1.0;
          }
          else
          {
            alpha = 0.0;
            if (isPairSection && !(Extension.IsZero(forces.Mz, 1.0)))
            {
              alpha = 1.0;
            }
            else if (forces.Mz < -0.001)
            {
              alpha = 1.0;
            }
          }
        }

        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-ksi2, -ksi1, alpha, fy, fireDesign);

        if (ratio <= classLimit.Class1Limit)
          PartsClass[2] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit)
          PartsClass[2] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit)
          PartsClass[2] = 3;
        if (ratio > classLimit.Class3Limit)
          PartsClass[2] = 4;

        outCalcData2.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi2, -ksi1);
        outCalcData2.Alpha = alpha;
        outCalcData2.Class1Limit = classLimit.Class1Limit;
        outCalcData2.Class2Limit = classLimit.Class2Limit;
        outCalcData2.Class3Limit = classLimit.Class3Limit;
      }

      outCalcData2.F1 = ksi1;
      outCalcData2.F2 = ksi2;
      outCalcData2.Classification = PartsClass[2];

      //---left part
      ClassificationCalcData outCalcData3 = new ClassificationCalcData();

      // The other two outstands are read at the height of segment 8's end point. The first runs
      // from segment 5's end to segment 8's end, and the second from segment 12's end to segment
      // 9's end.
      p1 = new IdaComPoint2D(outline.Segments[5].EndPoint.X, outline.Segments[8].EndPoint.Y);
      p2 = outline.Segments[8].EndPoint;

      fc = element.Width / 2.0 - 0.5 * element.WebThickness - element.Arc;
      t = element.FlangeThickness;
      ratio = fc / t;
      outCalcData3.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e06");
      outCalcData3.Ratio = ratio;
      outCalcData3.InternalPart = false;

      sigma11 = forces.Mz * (p2.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p2.Y - css_charact.Cgy) / css_charact.Ix;
      sigma22 = forces.Mz * (p1.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p1.Y - css_charact.Cgy) / css_charact.Ix;
      ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy);
      ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy);

      if (IsTension(ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy), ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy)))
      {
        PartsClass[3] = 1;
        outCalcData3.TensionOnly = true;
      }
      else
      {
        // Here My below -0.001 gives alpha 1; failing that, Mz above 0.001 or a pair section under
        // Mz does.
        alpha = 1.0;
        if (!Extension.IsZero(forces.My, 0.1) || !Extension.IsZero(forces.Mz, 0.1))
        {
          if (forces.My < -0.001)
          {
            alpha = 1.0;
          }
          else
          {
            alpha = 0.0;
            if (isPairSection && !(Extension.IsZero(forces.Mz, 1.0)))
            {
              alpha = 1.0;
            }
            else if (forces.Mz > 0.001)
            {
              alpha = 1.0;
            }
          }
        }

        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-ksi2, -ksi1, alpha, fy, fireDesign);

        if (ratio <= classLimit.Class1Limit)
          PartsClass[3] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit)
          PartsClass[3] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit)
          PartsClass[3] = 3;
        if (ratio > classLimit.Class3Limit)
          PartsClass[3] = 4;

        outCalcData3.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi2, -ksi1);
        outCalcData3.Alpha = alpha;
        outCalcData3.Class1Limit = classLimit.Class1Limit;
        outCalcData3.Class2Limit = classLimit.Class2Limit;
        outCalcData3.Class3Limit = classLimit.Class3Limit;
      }

      outCalcData3.F1 = ksi1;
      outCalcData3.F2 = ksi2;
      outCalcData3.Classification = PartsClass[3];

      p1 = new IdaComPoint2D(outline.Segments[12].EndPoint.X, outline.Segments[8].EndPoint.Y);
      p2 = outline.Segments[9].EndPoint;

      var outCalcData4 = new ClassificationCalcData();
      outCalcData4.PartName = new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e09");
      // Same ratio as the third outstand.
      outCalcData4.Ratio = ratio;
      outCalcData4.InternalPart = false;

      sigma11 = forces.Mz * (p2.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p2.Y - css_charact.Cgy) / css_charact.Ix;
      sigma22 = forces.Mz * (p1.X - css_charact.Cgx) / css_charact.Iy + forces.N / css_charact.A - 1.0 * forces.My * (p1.Y - css_charact.Cgy) / css_charact.Ix;
      ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy);
      ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy);

      if (IsTension(ClassificationHelper.AplySigmaFactor(sigma11, maxSigma, fy), ClassificationHelper.AplySigmaFactor(sigma22, maxSigma, fy)))
      {
        PartsClass[4] = 1;
        outCalcData4.TensionOnly = true;
      }
      else
      {
        // Both sign tests use negative values here: My below -0.001, or failing that Mz below
        // -0.001, sets alpha to 1.
        alpha = 1.0;
        if (!Extension.IsZero(forces.My, 0.1) || !Extension.IsZero(forces.Mz, 0.1))
        {
          if (forces.My < -0.001)
          {
            alpha = 1.0;
          }
          else
          {
            alpha = 0.0;
            if (isPairSection && !(Extension.IsZero(forces.Mz, 1.0)))
            {
              alpha = 1.0;
            }
            else if (forces.Mz < -0.001)
            {
              alpha = 1.0;
            }
          }
        }

        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-ksi2, -ksi1, alpha, fy, fireDesign);

        if (ratio <= classLimit.Class1Limit)
          PartsClass[4] = 1;
        if (ratio <= classLimit.Class2Limit && ratio > classLimit.Class1Limit)
          PartsClass[4] = 2;
        if (ratio <= classLimit.Class3Limit && ratio > classLimit.Class2Limit)
          PartsClass[4] = 3;
        if (ratio > classLimit.Class3Limit)
          PartsClass[4] = 4;

        outCalcData4.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi2, -ksi1);
        outCalcData4.Alpha = alpha;
        outCalcData4.Class1Limit = classLimit.Class1Limit;
        outCalcData4.Class2Limit = classLimit.Class2Limit;
        outCalcData4.Class3Limit = classLimit.Class3Limit;
      }

      outCalcData4.F1 = ksi1;
      outCalcData4.F2 = ksi2;
      outCalcData4.Classification = PartsClass[4];

      // CalcData order matches PartsClass: web first, then outstands 1 to 4.
      this.CalcData.Add(calcData);
      this.CalcData.Add(outCalcData1);
      this.CalcData.Add(outCalcData2);
      this.CalcData.Add(outCalcData3);
      this.CalcData.Add(outCalcData4);
    }

    /// <summary>
    /// is tension
    /// </summary>
    /// <param name="sigma1"></param>
    /// <param name="sigma2"></param>
    /// <returns></returns>
    private static bool IsTension(double sigma1, double sigma2)
    {
      // Both factors must reach 1e-6; a part with either edge at zero or below goes through the
      // limit check.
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
