/*
 * Classifies a welded T cross-section under given internal forces into EN 1993-1-1 classes for
 * three parts: the web and the two flange outstands on either side of it. Initialization must run
 * first; it fills the per-part classes and a list of calculation records, which
 * GetProfileClassification and GetProfileClassificationCalculationData then read. When the axial
 * force and both bending moments are near zero, every part gets class 1 without any geometry work.
 * Otherwise CalcClassification derives edge stresses, the compressed-width ratio alpha and the
 * stress ratio psi for each part, and compares each part's c/t ratio against limits from
 * LimitsForClassificationEN1993.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry2D;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using SteelEN1993Check.EN1993_1_1;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
  internal class ProfWeldedTClassEN1993 : ICssClassification
  {
    /// <summary>
    /// Passed on to every limit lookup so the fire-design limits are used when it is set.
    /// </summary>
    private bool fireDesign;

    /// <summary>
    /// Index 0 is the web and 1 and 2 are the two flange outstands; the array is reused and
    /// overwritten on each Initialization, and before the first call each part reads as class 3.
    /// </summary>
    int[] PartsClass = new int[] { 3, 3, 3 };

    private IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> CalcData { get; set; }

    /// <summary>
    /// The section class is the worst (highest) part class, e.g. parts {1, 3, 2} give class 3.
    /// </summary>
    public int GetProfileClassification()
    {
      int retVal = 0;
      foreach (int profClass in PartsClass)
      {
        if (profClass > retVal)
          retVal = profClass;
      }
      return retVal;
    }

    public IList<SteelEN1993Check.EN1993_1_1.ClassificationCalcData> GetProfileClassificationCalculationData()
    {
      return CalcData;
    }

    public void GetReducedSection()
    {
    }

    public void Initialization(
      CI.Analysis.IInternalForce forces,
      ICrossSection css,
      double fy,
      bool fireDesign)

    {
      // A new list is made on each call, so records from an earlier force state are discarded.
      CalcData = new List<SteelEN1993Check.EN1993_1_1.ClassificationCalcData>(3);
      this.fireDesign = fireDesign;

      if (forces.N.IsZero(0.1) && forces.My.IsZero(0.1) && forces.Mz.IsZero(0.1))
      {
        for (int i = 0, n = this.PartsClass.GetLength(0); i < n; i++)
          this.PartsClass[i] = 1;

        // Only one default record is stored on this path, not three, so callers cannot rely on one
        // entry per part.
        CalcData.Add(new SteelEN1993Check.EN1993_1_1.ClassificationCalcData());
      }
      else
      {
        CalcClassification(forces, css, fy);
        this.RedSectPrepared = false;
      }
    }

    private void CalcClassification(CI.Analysis.IInternalForce forces, ICrossSection css, double fy)
    {
      CrossSectionWeldedT profile = css as CrossSectionWeldedT;
      ICssCharacteristics charact = css.CssCharact;

      double c;
      double t;
      double ratio;

      c = profile.WebHeight;
      t = profile.WebThickness;
      ratio = c / t;

      SteelEN1993Check.EN1993_1_1.ClassificationCalcData section = new SteelEN1993Check.EN1993_1_1.ClassificationCalcData();
      section.InternalPart = false;
      section.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e14");
      section.Ratio = ratio;

      double maxSigma = 0;
      double minSigma = 0;
      // maxSigma and minSigma start at zero and are widened by both component outlines through
      // ref, so the range always includes zero.
      var webpoly1 = css.Components.Items[0].Geometry.Outline;
      ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, webpoly1, charact, forces);
      var webpoly2 = css.Components.Items[1].Geometry.Outline;
      ClassificationHelper.GetMaxAndMinSigma(ref maxSigma, ref minSigma, webpoly2, charact, forces);

      //! sigma druha musi byt v absolutni hodnote
      var maxAbsSigma = Math.Max(Math.Abs(maxSigma), Math.Abs(minSigma));

      var upperflange = css.Components.Items[1].Geometry as Rectangle2D;
      double yLeftUpper = upperflange.Outline.Segments[1].EndPoint.Y;
      double yRightUpper = upperflange.Outline.StartPoint.Y;

      // Linear stress from My over Ix plus uniform N over A, taken at the two vertical edge
      // positions of the upper flange rectangle; the left point is shifted by the flange
      // thickness.
      double sigma1 = -forces.My * (yLeftUpper + profile.FlangeThickness - charact.Cgy) / charact.Ix + forces.N / charact.A;
      double sigma2 = -forces.My * (yRightUpper - charact.Cgy) / charact.Ix + forces.N / charact.A;

      var f1 = ClassificationHelper.AplySigmaFactor(sigma1, maxAbsSigma, fy);
      var f2 = ClassificationHelper.AplySigmaFactor(sigma2, maxAbsSigma, fy);

      // The second rectangle is built with component 1's height and width swapped, and the out
      // value is then used as a depth position, since the flange thickness is subtracted from it.
      SectionModulusCalculator.CalculateWpl(new List<Rectangle2D>()
            {
              css.Components.Items[0].Geometry as Rectangle2D,
              new Rectangle2D((css.Components.Items[1].Geometry as Rectangle2D).Height,
                (css.Components.Items[1].Geometry as Rectangle2D).Width, true)
            }, out var wpl
          );

      double wply = wpl - profile.FlangeThickness;
      // For negative My the position is measured from the other end, e.g. web 200, flange 12, wpl
      // 50 gives 162, with no flange subtraction.
      if (forces.My < 0)
      {
        wpl = profile.WebHeight + profile.FlangeThickness - wpl;
        wply = wpl;
      }

      // Half the web length that carries N at fy, added to the compressed depth; e.g. N = -100000,
      // t = 10, fy = 355 adds about 14.1.
      double addIntension = (-1) * forces.N / (t * fy) / 2;
      wply = wply + addIntension;

      double alpha = 0;
      // Compressed fraction of the web, capped at 1, e.g. c = 200 and wply = 80 give alpha 0.4.
      if (wply < c)
      {
        alpha = wply / c;
      }
      else
      {
        alpha = 1;
      }

      // When neither edge is in tension, the web is treated as fully compressed.
      if (Math.Max(sigma1, sigma2) < 0.001)
      {
        alpha = 1;
      }

      section.Alpha = alpha;
      // The factors are negated before psi and the limit lookup, here and for both outstands.
      section.Psi = LimitsForClassificationEN1993.CalcPsi(-f1, -f2);

      SteelEN1993Check.EN1993_1_1.ClassificationCalcData partSection;

      // A part entirely in tension is class 1 and stores no limits or alpha.
      if (ClassificationHelper.IsTension(f1, f2))
      {
        section.TensionOnly = true;
        this.PartsClass[0] = 1;
      }
      else
      {
        var limits = LimitsForClassificationEN1993.GetLimitForOutstandPart(
          -f1, -f2, alpha, fy, this.fireDesign);
        section.Class1Limit = limits.Class1Limit;
        section.Class2Limit = limits.Class2Limit;
        section.Class3Limit = limits.Class3Limit;
        this.PartsClass[0] = ClassificationHelper.GetClassification(limits, ratio);
      }
      section.F1 = f1;
      section.F2 = f2;
      section.Classification = this.PartsClass[0];

      //Outstand part
      c = profile.FlangeWidth / 2 - 0.5 * profile.WebThickness;
      t = profile.FlangeThickness;
      // Outstand width from the web face to the flange tip, e.g. flange 200 and web 10 give c =
      // 95; both outstands share this c/t ratio.
      ratio = c / t;

      partSection = new ClassificationCalcData();
      partSection.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e07");
      partSection.Ratio = ratio;

      partSection.InternalPart = false;


      // Flange stresses start from the web stress sigma1 and add the Mz term at the tip (-c) and
      // at the web face (-0.5 tw).
      double flangeSigma1 = forces.Mz * -c / charact.Iy + sigma1;
      double flangeSigma2 = forces.Mz * (-0.5 * profile.WebThickness) / charact.Iy + sigma1;

      f1 = ClassificationHelper.AplySigmaFactor(flangeSigma1, maxAbsSigma, fy);
      f2 = ClassificationHelper.AplySigmaFactor(flangeSigma2, maxAbsSigma, fy);

      if (ClassificationHelper.IsTension(f1, f2))
      {
        this.PartsClass[1] = 1;
        partSection.TensionOnly = true;
      }
      else
      {
        // Alpha stays 1 without moments or when My exceeds 0.001; otherwise it is 0 unless Mz is
        // positive for this outstand.
        alpha = 1;
        if (!forces.My.IsZero(0.1) || !forces.Mz.IsZero(0.1))
        {
          if (forces.My > 0.001)
            alpha = 1;
          else
          {
            alpha = 0;
            if (forces.Mz > 0.001)
              alpha = 1;
          }
        }
        // Unlike the web, the stress at the web face is passed first and the tip stress second.
        var limitsPart = LimitsForClassificationEN1993.GetLimitForOutstandPart(
          -f2, -f1, alpha, fy, this.fireDesign);
        this.PartsClass[1] = ClassificationHelper.GetClassification(limitsPart, ratio);
        partSection.Psi = LimitsForClassificationEN1993.CalcPsi(-f2, -f1);
        partSection.Alpha = alpha;

        partSection.Class1Limit = limitsPart.Class1Limit;
        partSection.Class2Limit = limitsPart.Class2Limit;
        partSection.Class3Limit = limitsPart.Class3Limit;
      }
      partSection.F1 = f1;
      partSection.F2 = f2;
      partSection.Classification = this.PartsClass[1];


      //Outstand part 2
      var partSection2 = new ClassificationCalcData();
      partSection2.PartName = Guid.Parse("9fa10b24-5f0f-4dbd-abac-419c89729e10");
      partSection2.Ratio = ratio;

      partSection2.InternalPart = false;

      // Mirror of the first outstand: Mz is negated, so this side is compressed when the other is
      // in tension.
      flangeSigma1 = forces.Mz * -1 * -c / charact.Iy + sigma1;
      flangeSigma2 = forces.Mz * -1 * (-0.5 * profile.WebThickness) / charact.Iy + sigma1;

      f1 = ClassificationHelper.AplySigmaFactor(flangeSigma1, maxAbsSigma, fy);
      f2 = ClassificationHelper.AplySigmaFactor(flangeSigma2, maxAbsSigma, fy);

      if (ClassificationHelper.IsTension(f1, f2))
      {
        this.PartsClass[2] = 1;
        partSection2.TensionOnly = true;
      }
      else
      {
        // Same alpha rule as the first outstand, but alpha becomes 1 only for negative Mz.
        alpha = 1;
        if (!forces.My.IsZero(0.1) || !forces.Mz.IsZero(0.1))
        {
          if (forces.My > 0.001)
            alpha = 1;
          else
          {
            alpha = 0;
            if (forces.Mz < -0.001)
              alpha = 1;
          }
        }
        var limitsPart = LimitsForClassificationEN1993.GetLimitForOutstandPart(
          -f2, -f1, alpha, fy, this.fireDesign);
        this.PartsClass[2] = ClassificationHelper.GetClassification(limitsPart, ratio);
        partSection2.Psi = LimitsForClassificationEN1993.CalcPsi(-f2, -f1);
        partSection2.Alpha = alpha;
        partSection2.Class1Limit = limitsPart.Class1Limit;
        partSection2.Class2Limit = limitsPart.Class2Limit;
        partSection2.Class3Limit = limitsPart.Class3Limit;
      }
      partSection2.F1 = f1;
      partSection2.F2 = f2;
      partSection2.Classification = this.PartsClass[2];

      // Records are stored as web, first outstand, second outstand, matching PartsClass indices.
      this.CalcData.Add(section);
      this.CalcData.Add(partSection);
      this.CalcData.Add(partSection2);
    }

    private bool RedSectPrepared { get; set; }
  }
}
