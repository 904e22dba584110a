using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.Material.ECEN;
using System;
using System.Collections.Generic;

namespace SyneLin.Service.Steel.Calculations.EN1993_1_1
{
  /// <summary>
  /// Class for calculation elastic stress      
  /// </summary> 
  internal class ElasticStressCalcEN1993
  {
    #region Properties

    /// <summary>
    /// Presure stress in the fibre
    /// </summary> 
    public double SigmaN { get; set; }

    /// <summary>
    /// Tension stress caused by shear force in K2 axis.
    /// </summary>
    public double TauY { get; set; }

    /// <summary>
    /// Tension stress caused by shear force in K3 axis.
    /// </summary>
    public double TauZ { get; set; }

    /// <summary>
    /// Tension caused by St.Venant torsion.
    /// </summary>
    public double TauT { get; set; }

    /// <summary>
    /// Tension caused by Wagner torsion.
    /// </summary>
    public double TauW { get; set; }

    /// <summary>
    /// Stress caused by bending moment in K2 axis located in the fibre.
    /// </summary>
    public double SigmaMy { get; set; }

    /// <summary>
    /// Stress caused by bending moment in K3 axis located in the fibre.
    /// </summary>
    public double SigmaMz { get; set; }

    /// <summary>
    /// Stress caused by Wagner bimoment.
    /// </summary>
    public double SigmaW { get; set; }

    /// <summary>
    /// Maximal sigma value in all fibres.
    /// </summary>
    public double MaxSigma { get; set; }

    /// <summary>
    /// Fibre index where maximal sigma was founded. 
    /// </summary>
    public int MaxSigmaI { get; set; }

    /// <summary>
    /// Maximal tau value in all fibres.
    /// </summary>
    public double MaxTau { get; set; }

    /// <summary>
    /// Fibre index where maximal tau was founded. 
    /// </summary>
    public int MaxTauI { get; set; }

    /// <summary>
    /// Maximal value of sigma and tau in all fibres.
    /// </summary>
    public double MaxTauSigma { get; set; }

    /// <summary>
    /// Fibre index where maximal value of sigma and tau was founded. 
    /// </summary>
    public int MaxTauSigmaI { get; set; }

    /// <summary>
    /// Maximal St.Venant torsion stress in all fibres
    /// </summary>
    public double MaxSantVenantTau { get; set; }
    #endregion

    #region Method CalculateExtremeElasticStress
    /// <summary>
    /// Calculation of the extreme elastic stress to check cross section at both du to tau and sigma
    /// </summary>     
    public void CalculateExtremeElasticStress(
      CI.Analysis.IInternalForce iforces,
      ICrossSection css,
      double fy,
      double redCoeffFy,
      double gammaM)
    {
      MaxSigma = 0;
      MaxSigmaI = 0;
      double maxSigmaUtil = 0;

      MaxTau = 0;
      MaxTauI = 0;
      double maxTauUtil = 0;

      MaxTauSigma = 0;
      MaxTauSigmaI = 0;

      MaxSantVenantTau = 0;
      double santVenantUtil = 0;


      if (css.Fibres != null)
        for (var i = 0; i < css.Fibres.Count; i++)
        {
          // The default design strength is fy·redCoeffFy/gammaM. It is replaced per fibre when the
          // fibre's material is an EN or SIA steel.
          double fyEdited = fy * redCoeffFy / gammaM;
          if (css.Fibres[i].Material != null && css.Fibres[i].Material is IMatSteelECEN)
          {
            fyEdited = (css.Fibres[i].Material as IMatSteelECEN).fy * redCoeffFy / gammaM;
          }

          if (css.Fibres[i].Material != null && css.Fibres[i].Material is GALVENO.StructModel.Libraries.Material.SIA.IMatSteelSIA)
          {
            fyEdited = (css.Fibres[i].Material as GALVENO.StructModel.Libraries.Material.SIA.IMatSteelSIA).fy * redCoeffFy / gammaM;
          }

          // Fills the stress properties of this instance for fibre i. The checks below read them
          // right away, so they must run after this call.
          this.PrepareStressInFibre(i, iforces, css.Fibres);

          //Control of St.Venant torsion in the section
          if (Math.Sqrt(3) * TauT / fyEdited > santVenantUtil)
          {
            MaxSantVenantTau = TauT;
            santVenantUtil = Math.Sqrt(3) * TauT / fyEdited;
          }

          // The comparison uses >=, so a later fibre with equal utilisation takes over the index.
          if (Math.Abs(SigmaN + SigmaMy + SigmaMz + SigmaW) / fyEdited >= Math.Abs(maxSigmaUtil))
          {
            var sigma = SigmaN + SigmaMy + SigmaMz + SigmaW;
            MaxSigmaI = i;
            MaxSigma = sigma;
            maxSigmaUtil = Math.Abs(MaxSigma / fyEdited);
          }

          // Shear components are added in absolute value, which gives an upper bound on the
          // fibre's shear stress.
          if (Math.Sqrt(3) * (Math.Abs(TauY) + Math.Abs(TauZ) + Math.Abs(TauT) + Math.Abs(TauW)) / fyEdited >= Math.Abs(maxTauUtil))
          {
            var tau = Math.Abs(TauY) + Math.Abs(TauZ) + Math.Abs(TauT) + Math.Abs(TauW);
            MaxTauI = i;
            MaxTau = tau;
            maxTauUtil = Math.Sqrt(3) * tau / fyEdited;
          }

          // The combined criterion is (σ/f)² + 3(τ/f)², a ratio squared. For example, σ/f = 0.6
          // and τ/f = 0.3 give 0.63.
          if (Math.Pow((SigmaN + SigmaMy + SigmaMz) / fyEdited, 2) + 3 * Math.Pow((Math.Abs(TauY) + Math.Abs(TauZ) + Math.Abs(TauT) + Math.Abs(TauW)) / fyEdited, 2) >= MaxTauSigma)
          {
            var newTauSigma = Math.Pow((SigmaN + SigmaMy + SigmaMz + SigmaW) / fyEdited, 2)
              + 3 * Math.Pow((Math.Abs(TauY) + Math.Abs(TauZ) + Math.Abs(TauT)) / fyEdited, 2);
            MaxTauSigma = newTauSigma;
            MaxTauSigmaI = i;
          }
        }
    }

    /// <summary>
    /// Fibre coefficients turn internal forces into stresses. Shear and torsion use absolute force
    /// values, so tau is never negative.
    /// </summary>
    public void PrepareStressInFibre(int fibreIndex, CI.Analysis.IInternalForce iforces,
      IList<ICssFibre> fibres)
    {
      ICssFibre fibre = fibres[fibreIndex];

      double tauXCoeff = fibre.TauXCoeff;
      // A non-finite coefficient is replaced by 1e+90, so any nonzero force on it gives a huge
      // stress that dominates the maxima.
      if ((Double.IsInfinity(fibre.TauXCoeff)) || Double.IsNaN(fibre.TauXCoeff))
        tauXCoeff = 1e+90;

      double tauYCoeff = fibre.TauYCoeff;
      if ((Double.IsInfinity(fibre.TauYCoeff)) || Double.IsNaN(fibre.TauYCoeff))
        tauYCoeff = 1e+90;

      // The torsion coefficient is stored in tauZCoeff.
      double tauZCoeff = fibre.TauTCoeff;
      if ((Double.IsInfinity(fibre.TauTCoeff)) || Double.IsNaN(fibre.TauTCoeff))
        tauZCoeff = 1e+90;

      double sigmaMxCoeff = fibre.SigmaMxCoeff;
      if ((Double.IsInfinity(fibre.SigmaMxCoeff)) || Double.IsNaN(fibre.SigmaMxCoeff))
        sigmaMxCoeff = 1e+90;

      double sigmaMyCoeff = fibre.SigmaMyCoeff;
      if ((Double.IsInfinity(fibre.SigmaMyCoeff)) || Double.IsNaN(fibre.SigmaMyCoeff))
        sigmaMyCoeff = 1e+90;

      SigmaN = iforces.N * fibre.SigmaNCoeff;

      TauY = Math.Abs(iforces.Qy) * tauXCoeff;
      TauZ = Math.Abs(iforces.Qz) * tauYCoeff;
      TauT = Math.Abs(iforces.Mx) * tauZCoeff;
      // Warping stresses are always zero here.
      TauW = 0;

      SigmaMy = iforces.My * sigmaMxCoeff;
      SigmaMz = iforces.Mz * sigmaMyCoeff;
      SigmaW = 0;
    }
    #endregion
  }
}
