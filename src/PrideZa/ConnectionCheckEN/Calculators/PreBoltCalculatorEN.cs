/*
 * Fills one preloaded-bolt result record for a single connector and load case. Tension and
 * punching values are copied from an already computed ordinary bolt result, and slip resistance is
 * computed from the bolt preload. Initialize must run first: it stores the ordinary result and the
 * pretension factor, which the later checks read. Every step writes into the shared ctx record,
 * and later steps read values that earlier steps wrote.
 */
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using LanguageExt;
using System.Collections.Generic;
using System.Linq;
using static SyneLin.ConnectionCalculator.CalculatorGeneral;
using static SyneLin.Connections.Model.ConnectorExtensions;

namespace PrideZa.ConnectionCheckEN.Calculators;

public class PreBoltCalculatorEN
{
    /// <summary>
    /// Caller-owned result record; every step below writes into it.
    /// </summary>
    private readonly PreloadedBoltCheckResDataExt ctx;
    private readonly SteelEN steelSettings;
    /// <summary>
    /// Set only by Initialize, so the check methods depend on Initialize having run.
    /// </summary>
    private BoltCheckResDataExt boltCheckResDataExt;
    private double pretensionForceFactor;

    public PreBoltCalculatorEN(PreloadedBoltCheckResDataExt ctx, SteelEN steelSettings)
    {

        ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
        ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

        this.ctx = ctx;
        this.steelSettings = steelSettings;
    }

    /// <summary>
    /// The design shear force is the largest shear over all planes: planes carrying 10 and 14 give
    /// 14. An empty plane collection makes Max throw InvalidOperationException.
    /// </summary>
    public void Initialize(IConnector connector, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, IBaseCheckResData boltCheckResDataExt)
    {
        this.boltCheckResDataExt = boltCheckResDataExt as BoltCheckResDataExt;
        ctx.Id = connector.UniqueId;
        ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
        ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
        ctx.LoadCaseId = loadCase.Key;
        ctx.LoadCase = loadCase.Value;
        ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
        ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
        ctx.BoltShearForce = ctx.BoltShearForces.Max();
        ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
        ctx.ConnectorFu = connector.Properties.fu;
        ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
        // Based on r-ec3-2024_v03, settings for each EC are taken from API datastructure "SteelCommon  "
        pretensionForceFactor = steelSettings.Calculation.Analysis.AnalysisGeneral.PretensionForceFactorK;

        ctx.SlipResistanceCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
        ctx.Gamma_M2_EN = this.boltCheckResDataExt.Gamma_M2_EN;
        ctx.Gamma_M3_EN = steelSettings.Calculation.Analysis.CodeFactors.GammaM3;
        ctx.IsAnyHoleSlotted = connector.IsAnySlottedHole();
    }

    /// <summary>
    /// Order matters: the resistances are set before the unity checks divide by them, and the
    /// maximum is taken before the status is decided.
    /// </summary>
    public void ExecuteChecks()
    {
        BoltTensionResistanceCheck();
        BoltPunchingResistanceCheck();
        PreloadedBoltShearResistanceCheck();
        UnityCheckTensionExt();
        UnityCheckShearExt();
        MaxUnityCheckExt();
        CheckStatusExt();
    }

    /// <summary>
    /// Reuses the ordinary bolt result rather than recomputing tension resistance.
    /// </summary>
    public void BoltTensionResistanceCheck()
    {
        ctx.K2_EN = boltCheckResDataExt.K2_EN;
        ctx.BoltTensionResistance = boltCheckResDataExt.BoltTensionResistance;
    }

    public void BoltPunchingResistanceCheck()
    {
        ctx.BoltHeadOrNutDimension = boltCheckResDataExt.BoltHeadOrNutDimension;
        ctx.BoltPunchingResistance = boltCheckResDataExt.BoltPunchingResistance;
        ctx.PlateThicknessForPunching = boltCheckResDataExt.PlateThicknessForPunching;
        ctx.PlateFuForPunching = boltCheckResDataExt.PlateFuForPunching;
        ctx.BoltPunchingResistance = boltCheckResDataExt.BoltPunchingResistance;
    }

    public void PreloadedBoltShearResistanceCheck()
    {
        // Ks depends only on whether any hole of the connector is slotted.
        ctx.Ks_EN = GetFactorKs(ctx.IsAnyHoleSlotted);
        // Fixed at one slip plane, independent of NumberOfShearPlanes.
        ctx.NumberOfFrictionSurfaces = 1; // number of slip planes
        ctx.BoltPreloadingForce = PreloadedBoltPretensionForce(pretensionForceFactor, ctx.ConnectorFu, ctx.ConnectorTensileArea);

        // The applied tension force is passed in as well as the preload.
        ctx.BoltShearResistance = PreloadedBoltShearResistance(
            ctx.IsAnyHoleSlotted,
            ctx.NumberOfFrictionSurfaces,
            ctx.SlipResistanceCoeff,
            ctx.BoltPreloadingForce,
            ctx.BoltTensionForce,
            ctx.Gamma_M3_EN);
    }

    public void UnityCheckTensionExt()
    {
        // The smaller of tension and punching resistance governs: force 50 with resistances 100
        // and 80 gives 50 / 80 = 0.625.
        ctx.UnityCheckTension = ctx.BoltTensionForce / System.Math.Min(ctx.BoltTensionResistance, ctx.BoltPunchingResistance);
    }

    public void UnityCheckShearExt()
    {
        ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
    }

    public void MaxUnityCheckExt()
    {
        // The worse of the tension and shear ratios decides the result.
        ctx.MaxUnityCheck = new double[] {
            ctx.UnityCheckTension,
            ctx.UnityCheckShear
        }.Max();
    }

    public void CheckStatusExt()
    {
        // A ratio of exactly 1.0 still passes.
        ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
    }
}
