/*
 * Turns calculation cases into solver load cases in the analysis model and fills them with
 * impulse, line and surface loads. BuildLoadCases first registers each distinct case id, then
 * creates one solver case per calculation case and loads it from that case's load set. For seismic
 * cases, CollectSolverCases splits one calculation case into up to three sub-cases keyed by
 * SubCaseType, and either adds them to the model or records them in a caller-supplied map.
 * AddImpulseCases must run after CollectSolverCases for the same case, because it looks those
 * sub-cases up by key and fills each from its matching load group. FindMemberRecord separately
 * wraps a member part's stored mesh input.
 */
using Singletons;
using AnalysisModel;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator;

public partial class StructuralAnalysisDispatchDRD
{
	/// <summary>
	/// Runs two passes over the same list: the first registers case ids, and the second builds and
	/// loads the solver cases. Both passes release their enumerator in a finally block, so the
	/// cleanup helper runs even if a load step throws.
	/// </summary>
	private void BuildLoadCases(IList<IDRCalcCase2D> calcCases, bool linear)
	{
		// The ids are copied into a list first. If several calculation cases share an id, each of
		// them is visited in this pass.
		IEnumerator<int> caseIds = EnumeratorProvider.Invoke(calcCases.Select((IDRCalcCase2D x) => x.CaseId).ToList());
		try
		{
			while (InstanceHolder0594.Invoke(caseIds))
			{
				int num = SingletonHolder0562.Invoke(caseIds);
				// The id is registered only when the registry check reports it missing. For a
				// duplicate id, FirstOrDefault still resolves to the first calculation case
				// carrying it, so the entry comes from the first case.
				if (!InstanceHolder353.Invoke(InstanceHolder0487.Invoke(analysisModel), num))
				{
					InstanceHolder06810.Invoke(InstanceHolder0487.Invoke(analysisModel), num, InstanceHolder182.Invoke(calcCases.FirstOrDefault((IDRCalcCase2D m) => m.CaseId == num)));
				}
			}
		}
		finally
		{
			if (caseIds != null)
			{
				InstanceHolder211.Invoke(caseIds);
			}
		}
		IEnumerator<IDRCalcCase2D> cases = SharedHolder004.Invoke(calcCases);
		try
		{
			while (InstanceHolder0594.Invoke(cases))
			{
				IDRCalcCase2D calcCase = InstanceHolder0602.Invoke(cases);
				bool hasNonConformity = SlotHolder134.Invoke(calcCase as ModelBase, nonConformities);
				// The new solver case takes its number from the calculation case. It is attached
				// to the analysis model before any loads are dispatched onto it.
				SolverLoadCase loadCase = InstanceHolder0428.Create();
				InstanceHolder0767.Invoke(loadCase, InstanceHolder0022.Invoke(calcCase));
				InstanceHolder07111.Invoke(SingletonHolder0064.Invoke(analysisModel), loadCase);
				DispatchLoadImpulses(loadCase, InstanceHolder0062.Invoke(calcCase));
				// The two dispatch overloads both run on the same load set. The second one
				// receives linear and its negation, so exactly one of its two flags is set for any
				// call.
				DispatchLoadImpulses(loadCase, InstanceHolder0062.Invoke(calcCase), linear, !linear);
				ApplyLineLoads(loadCase, InstanceHolder0062.Invoke(calcCase));
				ApplySurfaceLoads(loadCase, InstanceHolder0062.Invoke(calcCase));
			}
		}
		finally
		{
			if (cases != null)
			{
				InstanceHolder211.Invoke(cases);
			}
		}
	}

	private bool HasCombinedLoads(IDRCalcCase2D calcCase)
	{
		if (CalcCaseTypeReader.Invoke(calcCase) == CalcCaseType.Seismic)
		{
			if (!InstanceHolder0515.Invoke(calcCase).Any())
			{
				return Holder48.Invoke(SelfHolder012.Invoke(SingletonHolder135.Invoke(drModel))) > 0;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// A null caseMap sends new sub-cases straight into the analysis model, while a non-null map
	/// collects them per calculation case for the caller. The indexes output is filled differently
	/// in the two modes, as noted further down.
	/// </summary>
	private void CollectSolverCases(IDRCalcCase2D calcCase, bool markSeismic, out IList<int> indexes, out IDictionary<SubCaseType, SolverLoadCase> subCases, IDictionary<IDRCalcCase2D, IList<Tuple<SolverLoadCase, SubCaseType>>> caseMap)
	{
		bool hasNonConformity = SlotHolder134.Invoke(calcCase as ModelBase, nonConformities);
		indexes = InstanceHolder13711.Create();
		subCases = CaseDictionaryFactory.Create();
		bool flag = HasCombinedLoads(calcCase);
		if (CalcCaseTypeReader.Invoke(calcCase) == CalcCaseType.Seismic)
		{
			// The Vertical sub-case exists exactly when HasCombinedLoads is true, which covers the
			// same load group that AddImpulseCases later reads for SubCaseType.Vertical.
			if (flag)
			{
				SolverLoadCase loadCase = InstanceHolder0428.Create();
				InstanceHolder0767.Invoke(loadCase, GetSubCaseNumber(SubCaseType.Vertical));
				// When markSeismic is false, the sub-case keeps whatever case type it was created
				// with.
				if (markSeismic)
				{
					Sentinel106.Invoke(loadCase, CaseType.Seismic);
				}
				if (caseMap != null)
				{
					// On the first sub-case for this calculation case, an empty list is stored
					// under it in the map. Later sub-cases, including those from earlier calls
					// with the same map, append to that list.
					if (!CaseTupleLookup.Invoke(caseMap, calcCase, out IList<Tuple<SolverLoadCase, SubCaseType>> value))
					{
						value = SingletonHolder1456.Create();
						StaticHolder34.Invoke(caseMap, calcCase, value);
					}
					TupleRangeAppender.Invoke(value, SelfInstanceHolder096.Create(loadCase, SubCaseType.Vertical));
				}
				else
				{
					InstanceHolder07111.Invoke(SingletonHolder0064.Invoke(analysisModel), loadCase);
				}
				Sentinel074.Invoke(subCases, SubCaseType.Vertical, loadCase);
			}
			if (InstanceHolder373.Invoke(calcCase).Any())
			{
				SolverLoadCase loadCase = InstanceHolder0428.Create();
				InstanceHolder0767.Invoke(loadCase, GetSubCaseNumber(SubCaseType.Default));
				if (markSeismic)
				{
					Sentinel106.Invoke(loadCase, CaseType.Seismic);
				}
				if (caseMap != null)
				{
					if (!CaseTupleLookup.Invoke(caseMap, calcCase, out IList<Tuple<SolverLoadCase, SubCaseType>> value2))
					{
						value2 = SingletonHolder1456.Create();
						StaticHolder34.Invoke(caseMap, calcCase, value2);
					}
					TupleRangeAppender.Invoke(value2, SelfInstanceHolder096.Create(loadCase, SubCaseType.Default));
				}
				else
				{
					InstanceHolder07111.Invoke(SingletonHolder0064.Invoke(analysisModel), loadCase);
				}
				Sentinel074.Invoke(subCases, SubCaseType.Default, loadCase);
			}
			// The MassYY sub-case is marked SeismicY, not Seismic, when markSeismic is set.
			if (InstanceHolder53.Invoke(calcCase).Any())
			{
				SolverLoadCase loadCase = InstanceHolder0428.Create();
				InstanceHolder0767.Invoke(loadCase, GetSubCaseNumber(SubCaseType.MassYY));
				if (markSeismic)
				{
					Sentinel106.Invoke(loadCase, CaseType.SeismicY);
				}
				if (caseMap != null)
				{
					if (!CaseTupleLookup.Invoke(caseMap, calcCase, out IList<Tuple<SolverLoadCase, SubCaseType>> value3))
					{
						value3 = SingletonHolder1456.Create();
						StaticHolder34.Invoke(caseMap, calcCase, value3);
					}
					TupleRangeAppender.Invoke(value3, SelfInstanceHolder096.Create(loadCase, SubCaseType.MassYY));
				}
				else
				{
					InstanceHolder07111.Invoke(SingletonHolder0064.Invoke(analysisModel), loadCase);
				}
				Sentinel074.Invoke(subCases, SubCaseType.MassYY, loadCase);
			}
			// Fallback for a seismic case that produced no sub-case at all: a single Default
			// sub-case is created so the caller always receives at least one entry.
			if (Sentinel107.Invoke(subCases) == 0)
			{
				SolverLoadCase loadCase = InstanceHolder0428.Create();
				InstanceHolder0767.Invoke(loadCase, GetSubCaseNumber(SubCaseType.Default));
				if (markSeismic)
				{
					Sentinel106.Invoke(loadCase, CaseType.Seismic);
				}
				if (caseMap != null)
				{
					if (!CaseTupleLookup.Invoke(caseMap, calcCase, out IList<Tuple<SolverLoadCase, SubCaseType>> value4))
					{
						value4 = SingletonHolder1456.Create();
						StaticHolder34.Invoke(caseMap, calcCase, value4);
					}
					TupleRangeAppender.Invoke(value4, SelfInstanceHolder096.Create(loadCase, SubCaseType.Default));
				}
				else
				{
					InstanceHolder07111.Invoke(SingletonHolder0064.Invoke(analysisModel), loadCase);
				}
				Sentinel074.Invoke(subCases, SubCaseType.Default, loadCase);
			}
		}
		else
		{
			SolverLoadCase loadCase = InstanceHolder0428.Create();
			SubCaseType subCaseType = SubCaseType.Default;
			// Only LoadReduction, Dead and Snow set an explicit number (1, 2 and 3). Any other
			// non-seismic type leaves the number unset and keeps subCaseType Default. For example,
			// a Snow case becomes number 3 keyed as MassYY.
			switch (CalcCaseTypeReader.Invoke(calcCase))
			{
			case CalcCaseType.LoadReduction:
				InstanceHolder0767.Invoke(loadCase, 1);
				subCaseType = SubCaseType.Vertical;
				break;
			case CalcCaseType.Dead:
				InstanceHolder0767.Invoke(loadCase, 2);
				subCaseType = SubCaseType.Default;
				break;
			case CalcCaseType.Snow:
				InstanceHolder0767.Invoke(loadCase, 3);
				subCaseType = SubCaseType.MassYY;
				break;
			}
			if (caseMap != null)
			{
				if (!CaseTupleLookup.Invoke(caseMap, calcCase, out IList<Tuple<SolverLoadCase, SubCaseType>> value5))
				{
					value5 = SingletonHolder1456.Create();
					StaticHolder34.Invoke(caseMap, calcCase, value5);
				}
				TupleRangeAppender.Invoke(value5, SelfInstanceHolder096.Create(loadCase, subCaseType));
			}
			else
			{
				InstanceHolder07111.Invoke(SingletonHolder0064.Invoke(analysisModel), loadCase);
			}
			Sentinel074.Invoke(subCases, subCaseType, loadCase);
		}
		// In map mode, indexes is built from every tuple stored under this calculation case, so it
		// can include entries added by earlier calls.
		if (caseMap != null)
		{
			IEnumerator<Tuple<SolverLoadCase, SubCaseType>> mappedCases = SingletonHolder087.Invoke(InstanceHolder12810.Invoke(caseMap, calcCase));
			try
			{
				while (InstanceHolder0594.Invoke(mappedCases))
				{
					Tuple<SolverLoadCase, SubCaseType> item = TupleCurrent.Invoke(mappedCases);
					InstanceHolder02011.Invoke(indexes, CaseModelAccessor.Invoke(SingletonHolder1353.Invoke(item)));
				}
			}
			finally
			{
				if (mappedCases != null)
				{
					InstanceHolder211.Invoke(mappedCases);
				}
			}
			return;
		}
		// Without a map, indexes is built from every solver load case currently in the analysis
		// model, not only from those created by this call.
		IEnumerator<ISolverLoadCase> solverCases = Holder68.Invoke(SingletonHolder0064.Invoke(analysisModel));
		try
		{
			while (InstanceHolder0594.Invoke(solverCases))
			{
				ISolverLoadCase item2 = InstanceHolder1074.Invoke(solverCases);
				InstanceHolder02011.Invoke(indexes, SelfHolder120.Invoke(item2));
			}
		}
		finally
		{
			if (solverCases != null)
			{
				InstanceHolder211.Invoke(solverCases);
			}
		}
	}

	/// <summary>
	/// Each non-empty load group is read from the sub-case stored under its key and receives the
	/// same four load steps used in BuildLoadCases. In the second dispatch, both flags are false
	/// here.
	/// </summary>
	private void AddImpulseCases(IDRCalcCase2D calcCase, IDictionary<SubCaseType, SolverLoadCase> subCases)
	{
		bool hasNonConformity = SlotHolder134.Invoke(calcCase as ModelBase, nonConformities);
		if (InstanceHolder0515.Invoke(calcCase).Any())
		{
			// The lookup relies on CollectSolverCases having created the Vertical entry. It does
			// so whenever this group is non-empty, because HasCombinedLoads then returns true for
			// seismic cases.
			SolverLoadCase loadCase = InstanceHolder344.Invoke(subCases, SubCaseType.Vertical);
			DispatchLoadImpulses(loadCase, InstanceHolder0515.Invoke(calcCase));
			DispatchLoadImpulses(loadCase, InstanceHolder0515.Invoke(calcCase), false, false);
			ApplyLineLoads(loadCase, InstanceHolder0515.Invoke(calcCase));
			ApplySurfaceLoads(loadCase, InstanceHolder0515.Invoke(calcCase));
		}
		if (InstanceHolder373.Invoke(calcCase).Any())
		{
			SolverLoadCase loadCase = InstanceHolder344.Invoke(subCases, SubCaseType.Default);
			DispatchLoadImpulses(loadCase, InstanceHolder373.Invoke(calcCase));
			DispatchLoadImpulses(loadCase, InstanceHolder373.Invoke(calcCase), false, false);
			ApplyLineLoads(loadCase, InstanceHolder373.Invoke(calcCase));
			ApplySurfaceLoads(loadCase, InstanceHolder373.Invoke(calcCase));
		}
		if (InstanceHolder53.Invoke(calcCase).Any())
		{
			SolverLoadCase loadCase = InstanceHolder344.Invoke(subCases, SubCaseType.MassYY);
			DispatchLoadImpulses(loadCase, InstanceHolder53.Invoke(calcCase));
			DispatchLoadImpulses(loadCase, InstanceHolder53.Invoke(calcCase), false, false);
			ApplyLineLoads(loadCase, InstanceHolder53.Invoke(calcCase));
			ApplySurfaceLoads(loadCase, InstanceHolder53.Invoke(calcCase));
		}
	}

	private FreeLoadMapper FindMemberRecord(MemberPart2D memberPart)
	{
		// Returns null when no mesh input is stored for the member part, so callers must check the
		// result.
		if (!Sentinel127.Invoke(MemberPartResults, memberPart, out MeshInput2D value))
		{
			return null;
		}
		// The mapper is built from two values taken from the stored mesh input, together with the
		// constant 2.
		return new FreeLoadMapper(SingletonHolder0453.Invoke(value), InstanceHolder1312.Invoke(value), 2);
	}
}
