/*
 * Builds solver input for a 3D cross-section design calculation: nonlinear solution parameters per
 * sub-case, the load cases of each calculation case, and bond and bush elements for reinforcement
 * bars. ConfigureLoadCase appends one Nlparm6 record, plus one LSteps record when the setup asks
 * for it, to the analysis model. CollectCaseResults dispatches each case's load cases and then
 * adds its impulse load cases. ResolveSteelBarIndex and ResolveBarIndex find the bar's steel
 * diagram and the part's concrete diagram, then either reuse a cached element ID or create,
 * register and cache a new element, so bars with equal properties share one element. The two
 * caches, analysisModel and Calculator's ID counter are shared across calls.
 */
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using AM = AnalysisModel;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
  public partial class StructuralAnalysisDispatchDRD3D
  {
    /// <summary>
    /// Static: every value comes from the arguments and setupDRD. Line search (iLines) is on only
    /// when both the caller's useLINS and setupDRD.Lines are true.
    /// </summary>
    private static void ConfigureLoadCase(SubCaseType subCaseType, int iterationCount, bool isInitialStressSpecified, double oversteering, double steeringStep, bool useLINS, AM.IAnalysisModel analysisModel, DRDAnalysisModelSetup setupDRD)
    {
      AM.Nlparm6 nlparm = new AM.Nlparm6();
      // The same sub-case index is written to the LSteps record below, so the two records match
      // the same sub-case.
      nlparm.iNPlType = MapSubCaseToIndex(subCaseType);
      nlparm.bDef = true;
      nlparm.iNIt = iterationCount;
      nlparm.iPrint = setupDRD.PrintLevel;
      nlparm.iLines = useLINS && setupDRD.Lines;
      nlparm.rAlpha = 0.0001;
      nlparm.rBeta = 1.0;
      nlparm.iStage = setupDRD.Stages;
      nlparm.iNoElem = setupDRD.Ites;
      nlparm.iUseOldK = isInitialStressSpecified;
      nlparm.rAlpOverst = oversteering;
      nlparm.rValOverst = steeringStep;
      analysisModel.nlparm.Add(nlparm);
      // When UseLSteps is set, one LSteps record is added, holding the strain values from
      // EnumerateStrains in the order they are enumerated.
      if (setupDRD.UseLSteps)
      {
        AM.LSteps lsteps = new AM.LSteps();
        lsteps.iNPlType = MapSubCaseToIndex(subCaseType);
        lsteps.rigArmForcsLINS();

        foreach (double value in EnumerateStrains(subCaseType, setupDRD))
        {
          bool b = lsteps.rigArmForcsLINSAddLfn2(value);
        }

        analysisModel.lsteps.Add(lsteps);
      }
    }

    /// <summary>
    /// DispatchLoadCases fills the shared multi-sub-case dictionary across all cases. Its per-case
    /// dictionary is what AddImpulseLoadCases reads, so the two calls must stay in this order.
    /// </summary>
    private void CollectCaseResults(IList<IDRCalcCase3D> Cases, bool isInitialStressSpecified,
      IDictionary<IDRCalcCase3D, IList<Tuple<AM.SolverLoadCase, SubCaseType>>> oSolverLoadCaseDictionaryMultipleSubCases)
    {
      foreach (IDRCalcCase3D crossSectionCalculationCase in Cases)
      {
        IDictionary<SubCaseType, AM.SolverLoadCase> solverLoadCaseDictionary;
        IList<int> loadCaseIDs;
        DispatchLoadCases(crossSectionCalculationCase, isInitialStressSpecified,out loadCaseIDs, out solverLoadCaseDictionary,
          oSolverLoadCaseDictionaryMultipleSubCases);

        AddImpulseLoadCases(crossSectionCalculationCase, solverLoadCaseDictionary);
      }
    }

    /// <summary>
    /// adds a concreteReinforcementBond by the specified reinforcement
    /// </summary>
    /// <param name="caseDrd"></param>
    /// <param name="crossSectionPart"></param>
    /// <param name="bondLength"></param>
    /// <param name="rbar"></param>
    /// <returns>The ID of the concreteReinforcementBond
    /// Improves performance by caching the ids of the concreteReinforcementBonds by using a dict</returns>
    private int ResolveSteelBarIndex(IDRCalcCase caseDrd, MemberPart3D crossSectionPart, double bondLength, IReinforcement3D rbar)
    {
      // FirstOrDefault gives null when no diagram of that type has the matching Id.
      IMaterialDiagramReinfSteel diagramSteel = caseDrd.MaterialDiagrams.OfType<IMaterialDiagramReinfSteel>().FirstOrDefault(m =>
            m.Id == rbar.MaterialDiagramId);
      IMaterialDiagramConcrete diagramConcrete = caseDrd.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(m =>
            m.Id == crossSectionPart.ConcreteMaterialDiagramId);

      // Bars that agree in concrete diagram, steel diagram, diameter, bond length and bond
      // coefficient map to the same key and therefore reuse one bond ID.
      BarCacheKey concreteReinforcementBondKey = new BarCacheKey(diagramConcrete, diagramSteel, rbar.Diameter, bondLength, rbar.BondCoef);
      if (barCacheResults.TryGetValue(concreteReinforcementBondKey, out int concreteReinforcementBondID))
      {
        return concreteReinforcementBondID;
      }

      AM.ConcreteReinforcementBond analysisConcreteReinforcementBond = new AM.ConcreteReinforcementBond();
      // Bar perimeter times bond coefficient. For example, diameter 0.02 and coefficient 1.0 give
      // about 0.0628.
      analysisConcreteReinforcementBond.meanSpacingCr = rbar.Diameter * Math.PI * rbar.BondCoef;
      if (isNonLinear)
      {
        // Nonlinear branch: tOff is the DefineTau value scaled by Ksb. eBond is true only when the
        // steel diagram has bond slip and setup.Lines is set.
        analysisConcreteReinforcementBond.tOff = DefineTau.Convert(diagramConcrete, rbar.MaterialDiagramId, rbar.Diameter, bondLength, diagramSteel)
          * setup.Ksb;
        analysisConcreteReinforcementBond.tFac = ReinforcementBondLengthCalculator.Calculate(diagramConcrete, setup.BondLengthFactor, rbar.Diameter);
        analysisConcreteReinforcementBond.eBond = diagramSteel.IsBondSlip && setup.Lines;
        analysisConcreteReinforcementBond.fOff = MaterDiagr.Convert(diagramSteel, setup.SectionHeight, rbar.Diameter, analysisConcreteReinforcementBond.tOff, diagramConcrete);
        double relativeOffset = analysisConcreteReinforcementBond.fOff / setup.SectionHeight;
        double bondActivation = setup.BondActivation;
        // The 1e-10 tolerance treats an activation that differs from 1.0 only by rounding as
        // exactly 1.0.
        if (Math.Abs(bondActivation - 1.0) <= 1e-10)
        {
          analysisConcreteReinforcementBond.bAct = bondActivation;
        }
        else
        {
          analysisConcreteReinforcementBond.bAct = bondActivation / analysisConcreteReinforcementBond.bAct;
        }

        analysisConcreteReinforcementBond.tOff = (analysisConcreteReinforcementBond.tOff - analysisConcreteReinforcementBond.bAct * analysisConcreteReinforcementBond.gm * relativeOffset) /
          (1.0 - analysisConcreteReinforcementBond.gm);
      }
      else
      {
        // Linear branch: tau and tFac are multiplied by 1000, activation is fixed at 1.0, and bond
        // slip is off.
        analysisConcreteReinforcementBond.tOff = DefineTau.Convert(diagramConcrete, rbar.MaterialDiagramId, rbar.Diameter, bondLength, diagramSteel) * 1000.0 * setup.Ksb;
        analysisConcreteReinforcementBond.tFac = ReinforcementBondLengthCalculator.Calculate(diagramConcrete, setup.BondLengthFactor, rbar.Diameter) * 1000.0;
        analysisConcreteReinforcementBond.bAct = 1.0;
        analysisConcreteReinforcementBond.eBond = false;
        analysisConcreteReinforcementBond.fOff = MaterDiagr.Convert(diagramSteel, setup.SectionHeight, rbar.Diameter, analysisConcreteReinforcementBond.tOff, diagramConcrete);
      }

      // The new bond is given an ID, added to the model and registered before it is cached, so a
      // later call with an equal key returns early with this ID.
      analysisConcreteReinforcementBond.ID = Calculator.GetNewId();
      analysisModel.ConcreteReinforcementBonds.Add(analysisConcreteReinforcementBond);
      bool succed = Calculator.RegisterElement(analysisConcreteReinforcementBond, analysisConcreteReinforcementBond.ID);
      barCacheResults.Add(concreteReinforcementBondKey, analysisConcreteReinforcementBond.ID);
      return analysisConcreteReinforcementBond.ID;
    }

    /// <summary>
    /// Returns -1 when rbar is not an IBar3D, and -100 when the chosen end is Free. Otherwise it
    /// returns the ID of an existing bush equal to the candidate, or of a newly created one.
    /// </summary>
    private int ResolveBarIndex(IDRCalcCase caseDrd, MemberPart3D memberPart, double bondLength, bool isStart, IReinforcement3D rbar)
    {
      IMaterialDiagramReinfSteel diagramSteel = caseDrd.MaterialDiagrams.OfType<IMaterialDiagramReinfSteel>().FirstOrDefault(m =>
            m.Id == rbar.MaterialDiagramId);
      IMaterialDiagramConcrete diagramConcrete = caseDrd.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(m =>
            m.Id == memberPart.ConcreteMaterialDiagramId);

      // isStart selects the start or the end strain and yield state. These feed the bush element
      // for that end.
      TryGetBarProperties(rbar, out double startStrain, out double endStrain, out bool startYielded, out bool endYielded);
      double strainNeutralAxis = 0.0;
      bool isYielded = false;
      if (isStart)
      {
        strainNeutralAxis = startStrain;
        isYielded = startYielded;
      }
      else
      {
        strainNeutralAxis = endStrain;
        isYielded = endYielded;
      }

      int bushId = -1;
      if (rbar is IBar3D bar)
      {
        if ((isStart ? bar.StartType : bar.EndType) == LongReinfEndType.Free)
        {
          bushId = -100;
        }
        else
        {
          AM.IPBush20 analysisPBush = CreateBushElement(diagramSteel, diagramConcrete, strainNeutralAxis, isYielded,
            rbar.Diameter, rbar.BondCoef, bondLength, out AnalysisKey analysisKey);
          // bushIndices is keyed on the bush element itself, so reuse depends on how IPBush20
          // defines equality. On a hit, the newly built candidate is dropped and only its ID is
          // returned.
          if (!bushIndices.TryGetValue(analysisPBush, out bushId))
          {
            analysisPBush.ID = Calculator.GetNewId();
            analysisModel.PBushes.Add(analysisPBush);
            bool succed = Calculator.RegisterElement(analysisPBush as AM.AnalysisElemBase, analysisPBush.ID);
            bushIndices.Add(analysisPBush, analysisPBush.ID);
            bushId = analysisPBush.ID;
          }
        }
      }
      return bushId;
    }
  }
}
