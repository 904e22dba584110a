/*
 * Classifies a solid rectangle as a single outstand plate whose slenderness is its long side over
 * its short side. Initialization stores the fire flag. For near-zero forces it sets class 1;
 * otherwise it runs CalcClassification. That method takes the moment that bends along the long
 * side and scales the two end stresses by the largest outline stress. It then gets the class from
 * ClassificationHelper. PartsClass and CalcData each hold one entry.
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
  internal class ProfRectangularClassEN1993 : ICssClassification
  {
    /// <summary>
    /// Cross-section classification/part
    /// </summary>
    private int[] PartsClass =  { 3 };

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
      // With one part, this returns that part's class.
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
      return CalcData;
    }

    /// <summary>
    /// get reduced cross-section
    /// </summary>
    public void GetReducedSection()
    {
    }

    /// <summary>
    /// initialization
    /// </summary>
    /// <param name="forces"></param>
    /// <param name="css"></param>
    public void Initialization(IInternalForce forces, ICrossSection css, double fy, bool fireDesign)
    {
      this.CalcData = new List<ClassificationCalcData>(1);
      this.fireDesign= fireDesign;
      // When IsZero(0.1) holds for N, My and Mz, the part becomes class 1 and one empty record is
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

      CalcClassification(forces, css, fy);

      RedSectPrepared = false;
    }

    private void CalcClassification(IInternalForce forces, ICrossSection css, double fy)
    {
      ICssCharacteristics css_charact = css.CssCharact;
      double sigma1 = 0.0;
      double sigma2 = 0.0;
      IPolyLine2D p = css.Components.Items[0].Geometry.Outline;

      ClassificationHelper.GetMaxAndMinSigma(ref sigma1, ref sigma2, p, css_charact, forces);

      Rectangle2D element = css.Components.Items[0].Geometry as Rectangle2D;
      double maximum = Math.Max(Math.Abs(sigma1), Math.Abs(sigma2));

      // A 100 by 10 rectangle gives a ratio of 10, whichever side is the width.
      double width = Math.Max(element.Width, element.Height);
      double thickness = Math.Min(element.Width, element.Height);

      double ratio = width / thickness;

      // Mz with Iy is used unless Width is less than Height, when My with Ix is used instead;
      // equal sides keep Mz.
      double M = forces.Mz;
      double inertia = css_charact.Iy;
      if (element.Width < element.Height)
      {
        M = forces.My;
        inertia = css_charact.Ix;
      }

      ClassificationCalcData calcData = new ClassificationCalcData();
      calcData.PartName =  new Guid("9fa10b24-5f0f-4dbd-abac-419c89729e02");
      calcData.Ratio = ratio;
      calcData.InternalPart = false;

      // Stresses at the two ends of the long side, ±width/2 from the centre, plus N/A.
      double sigma11 = M * width / 2.0 / inertia + forces.N / css_charact.A;
      double sigma22 = -M * width / 2.0 / inertia + forces.N / css_charact.A;
      double ksi1 = ClassificationHelper.AplySigmaFactor(sigma11, maximum, fy);
      double ksi2 = ClassificationHelper.AplySigmaFactor(sigma22, maximum, fy);

      if (ClassificationHelper.IsTension(ksi1, ksi2))
      {
        PartsClass[0] = 1;
        calcData.TensionOnly = true;
      }
      else
      {
        // alpha stays 1 without moment. Otherwise it is 0.5 - N/(2·t·fy·width), capped at 1: N
        // -47000, t 10, fy 235 and width 100 give 0.5 + 0.1 = 0.6.
        double alpha = 1.0;
        if (!Extension.IsZero(M, 0.1))
        {
          alpha = (0.5);
          alpha += -forces.N / (thickness * fy) / 2.0 / width;
          alpha = Math.Min(alpha, 1.0);
        }

        // The limits take -ksi1 first, and Psi below uses the same order.
        LimitsForClassificationEN1993.ClassLimit classLimit = LimitsForClassificationEN1993.GetLimitForOutstandPart(-ksi1, -ksi2, alpha, fy, fireDesign);
        PartsClass[0] = ClassificationHelper.GetClassification(classLimit, ratio);

        calcData.Psi = LimitsForClassificationEN1993.CalcPsi(-ksi1, -ksi2);
        calcData.Alpha = alpha;
        calcData.Class1Limit = classLimit.Class1Limit;
        calcData.Class2Limit = classLimit.Class2Limit;
        calcData.Class3Limit = classLimit.Class3Limit;
      }

      calcData.F1 = ksi1;
      calcData.F2 = ksi2;
      calcData.Classification = PartsClass[0];
      CalcData.Add(calcData);
    }

    /// <summary>
    /// reduced section prepared
    /// </summary>
    private bool RedSectPrepared { get; set; }
    #endregion
  }
}
