/*
 * Reads stored training and prediction data for a connection project and checks that the section
 * capacity there matches the loaded beam's material. GetLoadBeamInx gives the 1-based css index
 * used to build the key for that beam's Wply value.
 */
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using CI;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionParamSet;

public static class ProjectDataOperations
{
	internal static int GetLoadBeamInx(IConnectionModel conModel)
	{
		// The index counts beams in dictionary order and skips bolted ones. Example: bearing,
		// bolted, loaded gives 2. If no beam qualifies, the count plus one is returned.
		int inx = 1;
		foreach (KeyValuePair<int, IConnectedBeam> beam in conModel.Beams)
		{
			if ((beam.Value.BeamType & BeamType.Bolted) == BeamType.Bolted)
			{
				continue;
			}
			if (!beam.Value.IsBearingMember && (beam.Value.OperationId & 1073741824) <= 0)
			{
				return inx;
			}
			inx++;
		}
		return inx;
	}

	public static bool CheckModelMaterial(IConnectionModel conModel, ProjectData projData)
	{
		int inx = GetLoadBeamInx(conModel);
		string fyNMM2 = GetSharedTrainingPredictionData("material_Fy", projData);
		string fyNMM3 = GetSharedTrainingPredictionData("material_Fy40", projData);
		string wply = GetSharedTrainingPredictionData($"css_{inx}_Wply", projData);
		string mply = GetLoadedSectionCapacity("mply", projData);
		// Any missing value yields false. A present but non-numeric value makes double.Parse
		// throw.
		if (fyNMM2 != null && wply != null && mply != null && fyNMM3 != null)
		{
			double valueNMM = double.Parse(fyNMM2);
			double valueNMM2 = double.Parse(fyNMM3);
			double valueWply = double.Parse(wply);
			double mvalue = double.Parse(mply);
			// Either yield value may match. For example, Fy 355 × Wply 1000 = 355000 matches an
			// mply within 100 of it.
			double mN1 = valueNMM * valueWply;
			double mN2 = valueNMM2 * valueWply;
			if (Extension.IsEqual(mN1, mvalue, 100.0))
			{
				return true;
			}
			if (Extension.IsEqual(mN2, mvalue, 100.0))
			{
				return true;
			}
		}
		return false;
	}

	internal static string GetSharedTrainingPredictionData(string txt, ProjectData projectData)
	{
		// EncodedProperties must actually be a Dictionary<string, object>, or the cast throws. A
		// missing key or a null value returns null.
		if (((Dictionary<string, object>)projectData.SharedTrainingPredictionData.EncodedProperties).TryGetValue(txt, out var value))
		{
			return value?.ToString();
		}
		return null;
	}

	internal static string GetLoadedSectionCapacity(string txt, ProjectData projectData)
	{
		if (((Dictionary<string, object>)projectData.SharedTrainingPredictionData.LoadedSectionCapacity).TryGetValue(txt, out var value))
		{
			return value?.ToString();
		}
		return null;
	}
}
