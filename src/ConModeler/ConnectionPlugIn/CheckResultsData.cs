/*
 * Gathers all kinds of connection check results into one data-contract container, mostly as
 * integer-keyed dictionaries of per-item result objects. A helper reads fire temperatures across
 * several of those dictionaries. Default builds an instance whose collections are mostly empty
 * rather than null, and Temperatures relies on that for the six collections it reads. Only members
 * marked DataMember take part in data-contract serialization, so the prequalified results are left
 * out of it.
 */
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using ConModeler.ConnectionPlugIn.BillOfQuantities;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.DataProviderService;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;
using PrideZa.Public.BackwardCompatibility;
using SyneLin.WsLibCssService.ConnectionCheckResultResourceKeys;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections;
using CI;
using CI.BasicTypes;
using CI.Common;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.DataProviderService.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using PrideZa.Public;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract()]
	public class CheckResultsData
	{

		[DataMember()]
		public CodeType CodeType { get; set; }

		/// <summary>
		/// Each result group below is keyed by an integer per item; the meaning of that key is set
		/// by the code that fills the dictionary.
		/// </summary>
		[DataMember()]
		public Dictionary<int, PlateCheckLocalDeformation> PlatesDeformation { get; set; }

		[DataMember()]
		public Dictionary<int, PlateCheckResData> Plates { get; set; }

		[DataMember()]
		public Dictionary<int, PlateCheckResDataInfo> PlatesInfo { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResData> Bolts { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResDataInfo> BoltsInfo { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResData> BoltsAnchor { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResData> BoltsAnchorCompression { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResDataInfo> BoltsAnchorInfo { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResData> PreBolts { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResDataInfo> PreBoltsInfo { get; set; }

		[DataMember()]
		public Dictionary<int, BoltCheckResDataTimber> BoltCheckResDataTimbers { get; set; }
		
		[DataMember()]
		public Dictionary<int, WeldCheckResData> Welds { get; set; }

		[DataMember()]
		public Dictionary<int, WeldCheckResDataInfo> WeldsInfo { get; set; }

		[DataMember()]
		public Dictionary<int, FatigueCheckResData> FatigueChecks { get; set; }

		[DataMember()]
		public Dictionary<int, FatigueCheckResData> FatigueSectionsChecks { get; set; }

        [DataMember()]
		public Dictionary<int, FatigueBoltCheckResData> FatigueBoltChecks { get; set; }

		[DataMember()]
		public Dictionary<int, FatigueBoltCheckResData> FatigueAnchorChecks { get; set; }

		[DataMember()]
		public Dictionary<int, WeldCheckResData> FatigueWelds { get; set; }

		[DataMember()]
		public Dictionary<int, ConcreteBlockCheckResData> ConcreteBlocks { get; set; }


        [DataMember()]
		public Dictionary<int, SummaryCheckResData> Summary { get; set; }

		[DataMember()]
		public Dictionary<int, ProjectCheckResData> ProjectItem { get; set; }

		[DataMember()]
		public Dictionary<int, AnalysisCheckResData> Analysis { get; set; }

		[DataMember()]
		public Dictionary<int, AnalysisCheckResData> TotalCapacity { get; set; }

		[DataMember()]
		public Dictionary<int, BasePlateShearCheckResData> BasePlateShear { get; set; }

		[DataMember()]
		public Dictionary<int, PinCheckResData> Pins { get; set; }
        
		[DataMember()]
		public Dictionary<int, StiffnessChekData> Stiffnesess { get; set; }

		[DataMember()]
		public Dictionary<int, StiffnessChekData> StiffnesessAxial { get; set; }

		[DataMember()]
		public Dictionary<int, BucklingCheckData> Bucklings { get; set; }

		/// <summary>
		/// Unlike the other result groups this is an ordered list with no keys, so entries keep the
		/// order they were added in and duplicates are kept.
		/// </summary>
		[DataMember()]
		public List<SummaryCheckResData> Nonconformity { get; set; }

		[DataMember()]
		public CostEstimationResults CostEstimationResults { get; set; }

		/// <summary>
		/// Prequalified connection result passed through Service.
		/// </summary>
		public IPrequalifiedConnectionResults PrequalifiedConnectionResults { get; set; }

		/// <summary>
		/// Declared as IDictionary rather than Dictionary, unlike its neighbours; Default assigns a
		/// plain Dictionary to it.
		/// </summary>
		[DataMember()]
		public IDictionary<int, WeldDataLoadLevel> WeldsDataLoadLevels { get; set; }

		/// <summary>
		/// Builds a new instance on every read, so filling the returned collections does not affect
		/// later reads. ConcreteBlocks, BasePlateShear, Pins, Stiffnesess, StiffnesessAxial,
		/// Bucklings, CostEstimationResults and PrequalifiedConnectionResults are not set here and
		/// stay null, and CodeType keeps its default value.
		/// </summary>
		public static CheckResultsData Default {
			get { 
				return new CheckResultsData() {
					PlatesDeformation = new Dictionary<int, PlateCheckLocalDeformation>(),
					Plates = new Dictionary<int, PlateCheckResData>(),
					PlatesInfo = new Dictionary<int, PlateCheckResDataInfo>(),
					Bolts = new Dictionary<int, BoltCheckResData>(),
					BoltsInfo = new Dictionary<int, BoltCheckResDataInfo>(),
					BoltsAnchor = new Dictionary<int, BoltCheckResData>(),
					BoltsAnchorCompression = new Dictionary<int, BoltCheckResData>(),
					BoltsAnchorInfo = new Dictionary<int, BoltCheckResDataInfo>(),
					PreBolts = new Dictionary<int, BoltCheckResData>(),
					PreBoltsInfo = new Dictionary<int, BoltCheckResDataInfo>(),
					BoltCheckResDataTimbers = new Dictionary<int, BoltCheckResDataTimber>(),
					Welds = new Dictionary<int, WeldCheckResData>(),
					WeldsInfo = new Dictionary<int, WeldCheckResDataInfo>(),
					Summary = new Dictionary<int, SummaryCheckResData>(),
					ProjectItem = new Dictionary<int, ProjectCheckResData>(),
					Analysis = new Dictionary<int, AnalysisCheckResData>(),
					TotalCapacity = new Dictionary<int, AnalysisCheckResData>(),
					Nonconformity = new List<SummaryCheckResData>(),
					FatigueChecks = new Dictionary<int, FatigueCheckResData>(),
					FatigueSectionsChecks = new Dictionary<int, FatigueCheckResData>(),
					FatigueBoltChecks = new Dictionary<int, FatigueBoltCheckResData>(),
					FatigueAnchorChecks = new Dictionary<int, FatigueBoltCheckResData>(),
					FatigueWelds = new Dictionary<int, WeldCheckResData>(),
					WeldsDataLoadLevels = new Dictionary<int, WeldDataLoadLevel>(),
				}; 
			}
		}

	}

	/// <summary>
	/// Holds only static helpers, so it is used without creating an instance.
	/// </summary>
	public class CheckResultsDataOperation
	{
		/// <summary>
		/// Flattens the FireTemperature of every item in Plates, Bolts, Welds, BoltsAnchor,
		/// BoltsAnchorCompression and PreBolts into one list, group by group in that order, without
		/// removing duplicates. For example, two plates at 500 and one bolt at 500 give [500, 500,
		/// 500]. If any of these six collections is null the call throws, which an instance from
		/// Default avoids, and on an untouched Default instance the result is empty. Groups such as
		/// PreBoltsInfo or FatigueWelds are not read.
		/// </summary>
		public static IList<double> Temperatures(CheckResultsData checkResultsData)
		{
			// ToList gives a mutable List so the remaining groups can be appended to it with
			// AddRange.
			var temperatures = checkResultsData.Plates.Values.Select(b => b.FireTemperature).ToList();
			temperatures.AddRange(checkResultsData.Bolts.Values.Select(b => b.FireTemperature));
			temperatures.AddRange(checkResultsData.Welds.Values.Select(b => b.FireTemperature));
			temperatures.AddRange(checkResultsData.BoltsAnchor.Values.Select(b => b.FireTemperature));
			temperatures.AddRange(checkResultsData.BoltsAnchorCompression.Values.Select(b => b.FireTemperature));
			temperatures.AddRange(checkResultsData.PreBolts.Values.Select(b => b.FireTemperature));
			return temperatures;
		}
	}
}
