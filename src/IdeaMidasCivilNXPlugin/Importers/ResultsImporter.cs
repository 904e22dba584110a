/*
 * Supplies internal forces for 1D members by querying the MIDAS NX client for force tables and
 * feeding them into an InternalForcesBuilder. GetResults first builds the load identifiers from
 * static load cases and general combinations, which also fills allLoadCases and allLoadCombis.
 * CreateMultiForceRequest and GetLoadCaseNameForResults read those fields, so GetLoadCases must
 * run before them. Beams and trusses are each fetched in one request covering every member of that
 * type and every selected load name, and the replies are keyed by member id and load name. Each
 * member and load pair is then scaled by the converter's unit factors and added at fixed relative
 * positions.
 */
using IdeaMidasCivilNXPlugin.Identifiers;
using IdeaMidasCivilNXPlugin.Utils;
using IdeaMidasCivilNXPlugin.Utils.Extensions;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using PrideZa.BimApiLink.Results;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using MidasNX.Contracts.Interfaces;
using MidasNX.Contracts.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Member1DType = SyneLin.OpenModel.Model.Member1DType;

namespace IdeaMidasCivilNXPlugin.Importers
{
	class ResultsImporter : IInternalForcesImporter<IIdeaMember1D>
	{
        static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideamidascivilnxplugin.importers.resultsimporter");

        private readonly IMidasNXClient client;
		private readonly IProgressMessaging progressMessaging;
        /// <summary>
        /// Filled by GetLoadCases and keyed by the MIDAS id; each entry's NAME is used to build
        /// request names and lookup keys.
        /// </summary>
        private Dictionary<string, StaticLoadCase> allLoadCases;
        private Dictionary<string, CombinationDetail> allLoadCombis;

        private readonly IUnitConverter _unitConverter;

        /// <summary>
        /// Read from the converter at the start of each GetResults call and applied to every parsed
        /// force and moment.
        /// </summary>
        private double midasForceUnit;
        private double midasLengthUnit;


        public ResultsImporter(IMidasNXClient client, IUnitConverter unitConverter, IProgressMessaging progressMessaging)
		{
			this.client = client;
			this.progressMessaging = progressMessaging;

            _unitConverter = unitConverter;
            allLoadCases = new Dictionary<string, StaticLoadCase>();
            allLoadCombis = new Dictionary<string, CombinationDetail>();
		}

		/// <inheritdoc />
		public IEnumerable<ResultsData<IIdeaMember1D>> GetResults(IReadOnlyList<IIdeaMember1D> members)
		{
			ideaLogger.LogInformation("Creating results");

			progressMessaging.SetStage(1, 1, "Importing internal forces");

            midasForceUnit = _unitConverter.ForceUnit;
            midasLengthUnit = _unitConverter.LengthUnit;

            var loadCases = GetLoadCases();

            var resultLocalSystemType = ResultLocalSystemType.Principle;
            InternalForcesBuilder<IIdeaMember1D> results = new InternalForcesBuilder<IIdeaMember1D>(resultLocalSystemType);
			progressMessaging.SetStageProgress(0);
			int current = 0;
			// Progress denominator counts every member of any type times every load identifier,
			// e.g. 4 members and 3 loads give 12 steps.
			int final = members.Count * loadCases.Length;

			// Only Beam and Truss members are requested; members of other types still get a
			// Sections entry in the loop below but no values.
			List<IIdeaMember1D> memberBeams = members.Where(mem => mem.Type == Member1DType.Beam).ToList();
			List<IIdeaMember1D> memberTrusses = members.Where(mem => mem.Type == Member1DType.Truss).ToList();

			Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>> midasResultsBeam = GetResultsForSpecifiedMembers(memberBeams, loadCases);
            Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>> midasResultsTruss = GetResultsForSpecifiedMembers(memberTrusses, loadCases);

            // When neither query returned rows, the builder is returned empty and progress stays
            // at 0.
            if (midasResultsBeam.Count == 0 && midasResultsTruss.Count == 0)
			{
				return results;
			}

			foreach (LoadIdentifier loadCase in loadCases)
			{
				// This name forms the load part of the reply key, so it must match how the rows
				// were keyed.
				string loadCaseName = GetLoadCaseNameForResults(loadCase);

				// The foreach casts each member to IdeaMember1D, so every member passed in must be
				// of that class.
				foreach (IdeaMember1D member in members)
				{
					current++;
					ideaLogger.LogDebug("Creating results for loadcase " + loadCase.GetStringId() + " and member " + member.Name);
					InternalForcesBuilder<IIdeaMember1D>.Sections sections = results.For(member, loadCase);

					switch (member.Type)
					{
						case Member1DType.Beam:
							GetResultsForMember(sections, member, loadCaseName, midasResultsBeam);
							break;

						case Member1DType.Truss:
							GetResultsForTruss(sections, member, loadCaseName, midasResultsTruss);
							break;
					}

					progressMessaging.SetStageProgress((float)current / final);
				}
			}
			ideaLogger.LogInformation("Results created");

			return results;
		}
		/// <summary>
		/// Returns static load cases first, then combinations classified as envelope or combination
		/// in combination; combinations fitting neither are left out.
		/// </summary>
		private LoadIdentifier[] GetLoadCases()
		{
			ideaLogger.LogDebug("Getting list of loadcases");
			allLoadCases = client.GetStaticLoadCases();

			ideaLogger.LogDebug("Getting list of loadcombinations");
            allLoadCombis = client.GetGeneralCombinations();

            ideaLogger.LogDebug("Getting list of loadcombinations by name");
			var allLoadCombisByName = client.GetGeneralCombinationsByName();

			var results = allLoadCases.Select(x => new LoadIdentifier(x.Key, LoadCaseIdentifierType.LoadCase)).ToArray();

			// filtering combinations
			var envelopeCombis = new List<LoadIdentifier>();

			// With no combinations, only the static cases are returned.
			if (allLoadCombis == null)
				return results;

            foreach (var loadCombi in allLoadCombis)
			{
				// A combination counts as an envelope when IsThereAnyEnvelopeCombi returns true
				// for its components. Otherwise, if any component has ANAL "CB", iTYPE 1 makes it
				// an envelope and iTYPE 0 a combination in combination. Any other iTYPE, or no
				// "CB" component, drops it.
				if (LoadCombinationImporter.IsThereAnyEnvelopeCombi(loadCombi.Value.vCOMB, allLoadCombis, allLoadCombisByName))
				{
					envelopeCombis.Add(new LoadIdentifier(loadCombi.Key, LoadCaseIdentifierType.EnvelopeCombination));
				}
				else if (loadCombi.Value.vCOMB.Any(x => x.ANAL == "CB"))
				{
					if (loadCombi.Value.iTYPE == 1)
                    {
						envelopeCombis.Add(new LoadIdentifier(loadCombi.Key, LoadCaseIdentifierType.EnvelopeCombination));
					}
					else if (loadCombi.Value.iTYPE == 0)
					{
						envelopeCombis.Add(new LoadIdentifier(loadCombi.Key, LoadCaseIdentifierType.CombinationInCombination));
					}
				}
			}

			return results.Concat(envelopeCombis.ToArray()).ToArray();
		}
		/// <summary>
		/// Returns an empty dictionary when there are no members or the client returns null or no
		/// rows, which lets GetResults test Count.
		/// </summary>
		private Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>> GetResultsForSpecifiedMembers(List<IIdeaMember1D> members, LoadIdentifier[] loadCases)
		{
			if (members.Count == 0)
			{
				return new();
			}

            ForceRequest argument = CreateMultiForceRequest(members, loadCases);

            var result = client.GetBeamForce(argument);

			if (result == null || result.Data.Count == 0)
			{
				return new();
			}

			return result.GetForcesDictionary();
        }

		private ForceRequest CreateMultiForceRequest(List<IIdeaMember1D> members, LoadIdentifier[] loadCases)
		{
			ideaLogger.LogDebug("Entering CreateMultiForceRequest");

			ForceRequest request = new();
			// The table type comes from the first member only, so each call must pass members of a
			// single type; the list is non-empty because the caller checks Count first.
			TableTypeEnum tableType = members.First().Type == Member1DType.Beam ? TableTypeEnum.GENERAL_BEAM : TableTypeEnum.TRUSS;
            ForceRequestOverview overViewSettings = new ForceRequestOverview(tableType);

            // Every static case is requested whatever the loadCases argument holds, e.g. a case
            // named "DL" becomes "DL(ST)".
            List<string> selectedLoadNames = allLoadCases.Select(lc => $"{lc.Value.NAME}(ST)").ToList();


            List<string> selectedLoadCombIdsEnvelops = loadCases.Where(x => x.LoadCaseType == LoadCaseIdentifierType.EnvelopeCombination).Select(x => x.Id).ToList();
			List<string> selectedLoadNamesEnvelops = new();
			foreach (string id in selectedLoadCombIdsEnvelops)
            {
				// Envelopes are requested as "NAME(CB:all)", e.g. "ULS(CB:all)", while
				// GetLoadCaseNameForResults looks them up as "ULS(all)".
				selectedLoadNamesEnvelops.Add(allLoadCombis[id].NAME + "(CB:all)");
            }

			List<string> selectedLoadCombIdsCombinations = loadCases.Where(x => x.LoadCaseType == LoadCaseIdentifierType.CombinationInCombination).Select(x => x.Id).ToList();
            List<string> selectedLoadNamesCombinations = new();
            foreach (string id in selectedLoadCombIdsCombinations)
			{
				// Plain combinations are requested with "(CB)" but looked up under their bare
				// NAME.
				selectedLoadNamesCombinations.Add(allLoadCombis[id].NAME + "(CB)");
			}
			selectedLoadNames.AddRange(selectedLoadNamesEnvelops);
			selectedLoadNames.AddRange(selectedLoadNamesCombinations);

			overViewSettings.LOAD_CASE_NAMES = selectedLoadNames;
			// Elements are named by each identifier's GetId string, the same string
			// GetResultsForMember and GetResultsForTruss use as the member part of the key.
			overViewSettings.NODE_ELEMS = new NodeElems(members.Select(x => ((IdeaMember1D)x).Identifier.GetId().ToString()).ToArray());
			request.Argument = overViewSettings;

			return request;
		}
        /// <summary>
        /// Static cases and combinations in combination use their bare NAME, and envelopes add
        /// "(all)". An id missing from the dictionaries throws KeyNotFoundException.
        /// </summary>
        private string GetLoadCaseNameForResults(LoadIdentifier loadCase)
		{
			return loadCase.LoadCaseType switch
			{
				LoadCaseIdentifierType.LoadCase => allLoadCases[loadCase.Id].NAME,

				LoadCaseIdentifierType.EnvelopeCombination => allLoadCombis[loadCase.Id].NAME + "(all)",

				LoadCaseIdentifierType.CombinationInCombination => allLoadCombis[loadCase.Id].NAME,
				_ => throw new NotImplementedException("Unknown type of LoadCaseIdentifier detected, can not get results for it"),
			};
		}

		/// <summary>
		/// Parses with the invariant culture, so "1.5" reads the same under any machine locale. A
		/// value that fails to parse, null included, is logged and then thrown as
		/// ArgumentException, which propagates out of GetResults.
		/// </summary>
		private static double TryParseWithLog(string value)
		{
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
			{
				return result;
			}

			ideaLogger.LogError($"Value {value} could not be parsed as decimal number.");
			throw new ArgumentException($"Value {value} could not be parsed as decimal number");
        }

		private void GetResultsForMember(InternalForcesBuilder<IIdeaMember1D>.Sections sections, IdeaMember1D member, string loadCaseName, Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>> allForces)
		{
			ideaLogger.LogDebug("Entering GetResultsForMember");

			List<double> positions = GetMemberPositions();

			// Row i of the reply is paired with positions[i], so each member and load needs at
			// least five rows ordered along the member; fewer rows throw on the index.
			for (var i = 0; i < positions.Count; i++)
			{
				(string memberId, string loadCaseName) key = (member.Identifier.GetId().ToString(), loadCaseName);
				// A missing key is only logged, once per position, and that member gets no
				// sections for the load.
				if (allForces.TryGetValue(key, out List<Dictionary<string, string>>? tmp))
				{
                    double N = TryParseWithLog(tmp[i].GetElement<string>("Axial")) * midasForceUnit;
                    // Shears are multiplied by the negated force factor, so a parsed 2.0 with
                    // factor 1000 becomes -2000; the other components keep their sign.
                    double Vy = TryParseWithLog(tmp[i].GetElement<string>("Shear-y")) * -midasForceUnit;
                    double Vz = TryParseWithLog(tmp[i].GetElement<string>("Shear-z")) * -midasForceUnit;
                    // Moments take force times length factor, e.g. 3.0 with factors 1000 and 0.001
                    // gives 3.0.
                    double Mx = TryParseWithLog(tmp[i].GetElement<string>("Torsion")) * midasForceUnit * midasLengthUnit;
                    double My = TryParseWithLog(tmp[i].GetElement<string>("Moment-y")) * midasForceUnit * midasLengthUnit;
                    double Mz = TryParseWithLog(tmp[i].GetElement<string>("Moment-z")) * midasForceUnit * midasLengthUnit;

                    sections.Add(positions[i], N, Vy, Vz, Mx, My, Mz);
				}
				else
				{
					ideaLogger.LogInformation($"GetResultsForMember for key '{key}' were not found");
				}
			}
		}

		private void GetResultsForTruss(InternalForcesBuilder<IIdeaMember1D>.Sections sections, IdeaMember1D member, string loadCaseName, Dictionary<(string memberId, string loadCaseName), List<Dictionary<string, string>>> allForces)
		{
			ideaLogger.LogDebug("Entering GetResultsForTruss");
			List<double> positions = GetTrussPositions();
			(string memberId, string loadCaseName) key = (member.Identifier.GetId().ToString(), loadCaseName);
			if (allForces.TryGetValue(key, out List<Dictionary<string, string>>? tmp))
			{
				// Trusses carry axial force only: the first row's Force-I goes at position 0 and
				// its Force-J at position 1, and the other five components are zero.
				sections.Add(
					positions.First(), TryParseWithLog(tmp[0].GetElement<string>("Force-I")) * midasForceUnit,
					0, 0, 0, 0, 0);
				sections.Add(
					positions.Last(), TryParseWithLog(tmp[0].GetElement<string>("Force-J")) * midasForceUnit,
					0, 0, 0, 0, 0);
			}
			else
			{
				ideaLogger.LogInformation($"GetResultsForTruss for key '{key}' were not found");
			}
		}

		/// <summary>
		/// Five evenly spaced positions from 0 to 1, matched by index to the beam reply rows.
		/// </summary>
		private static List<double> GetMemberPositions()
		{
			return [0.0, 0.25, 0.5, 0.75, 1.0];
		}

		/// <summary>
		/// Only the two ends; GetResultsForTruss uses the first and last entries.
		/// </summary>
		private static List<double> GetTrussPositions()
		{
			return [0.0, 1.0];
		}
	}
}
