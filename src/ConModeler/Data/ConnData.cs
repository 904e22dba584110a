/*
 * Holds one connection's model as a serializable object: header, beams, loads, forces, force
 * percentages, operation commands, dissipative zones, temperature components, clipping boxes,
 * parameters and parameter links, each in an int-keyed dictionary, plus cost estimation results.
 * Default builds an instance whose collections are all empty. Copy turns one instance into a deep
 * copy of another by rebuilding each dictionary entry by entry through the item types' own Copy
 * methods. Cost estimation results have no Copy here, so they are cloned by a round trip through
 * DataContractSerializer.
 */
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	[System.Serializable]
	[DataContractAttribute()]
	public class ConnData
	{
		[DataMemberAttribute()]
		public int Id { get; set; }
		[DataMemberAttribute()]
		public ConnectionPlugIn.ConnectionHeaderData Header { get; set; }
		/// <summary>
		/// All dictionaries are keyed by int, and Copy keeps those keys unchanged in the target.
		/// </summary>
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.BeamData> Beams { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.LoadEffectData> Loads { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData> Forces { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData> ForcesPercentage { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.OpCommandData> OpCommands { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.DissipativeItemData> DissipativeZones { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.TemperatureData> TemperatureComponents { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.ClippingBoxData> ClippingBox { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, SyneLin.Common.Parameters.ParameterData> Parameters { get; set; }
		[DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, SyneLin.Common.Parameters.ParameterModelLink> ParamModelLinks { get; set; }
		[DataMemberAttribute()]
		public ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults CostEstimationResults { get; set; }
		
		public static ConnData Default
		{
			get
			{
				// Each read builds a new instance, so callers may mutate it freely. Id is 0, every
				// dictionary is empty, and CostEstimationResults is a new object rather than null.
				return new ConnData
				{
					Id = 0,
					Header = ConModeler.ConnectionPlugIn.ConnectionHeaderData.Default,
					Beams = new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.BeamData>(),
					OpCommands = new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.OpCommandData>(),
					DissipativeZones = new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.DissipativeItemData>(),
					TemperatureComponents =  new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.TemperatureData>(),
					Loads = new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.LoadEffectData>(),
					Forces = new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData>(),
					ForcesPercentage = new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.InternalForcesData>(),
					ClippingBox =  new System.Collections.Generic.Dictionary<int, ConModeler.ConnectionPlugIn.ClippingBoxData>(),
					Parameters = new System.Collections.Generic.Dictionary<int, SyneLin.Common.Parameters.ParameterData>(),
					ParamModelLinks = new System.Collections.Generic.Dictionary<int, SyneLin.Common.Parameters.ParameterModelLink>(),
					CostEstimationResults = new ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults()
				};
			}
		}

		/// <summary>
		/// Overwrites every member of to. A null source collection ends as an empty one in to,
		/// never null. Existing dictionaries in to are cleared and reused, so other holders of
		/// those dictionary objects see the new contents. from and to must be different instances:
		/// each target dictionary is emptied before the source is read, so copying an instance onto
		/// itself would leave it empty.
		/// </summary>
		public static void Copy(ConnData from, ConnData to)
		{
			to.Id = from.Id;
			// A new header is made even when from has none, so to.Header is never null afterwards
			// and never the same object as from.Header.
			to.Header = new ConnectionPlugIn.ConnectionHeaderData();
			if (from.Header != null)
			{
				ConnectionPlugIn.ConnectionHeaderData.Copy(from.Header, to.Header);
			}

			// Clearing keeps the dictionary object that to already owns instead of replacing it.
			// The same clear-or-create then fill pattern repeats for every collection below.
			if(to.Beams != null)
			{
				to.Beams.Clear();
			}
			else
			{
				to.Beams = new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.BeamData>();
			}
			// Each entry gets a new BeamData filled by BeamData.Copy and stored under the same
			// key. Add cannot meet a duplicate key because the target was just emptied and the
			// source keys are unique.
			if (from.Beams != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.BeamData> pair in from.Beams)
				{
					var beam = new ConnectionPlugIn.BeamData();
					ConnectionPlugIn.BeamData.Copy(pair.Value, beam);
					to.Beams.Add(pair.Key, beam);
				}
			}
			
			if(to.Loads != null)
			{
				to.Loads.Clear();
			}
			else
			{
				to.Loads = new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.LoadEffectData>();
			}
			if (from.Loads != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.LoadEffectData> pair in from.Loads)
				{
					var load = new ConnectionPlugIn.LoadEffectData();
					ConnectionPlugIn.LoadEffectData.Copy(pair.Value, load);
					to.Loads.Add(pair.Key, load);
				}
			}

			if (to.Forces != null)
			{
				to.Forces.Clear();
			}
			else
			{
				to.Forces = new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.InternalForcesData>();
			}
			if (from.Forces != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.InternalForcesData> pair in from.Forces)
				{
					var force = new ConnectionPlugIn.InternalForcesData();
					ConnectionPlugIn.InternalForcesData.Copy(pair.Value, force);
					to.Forces.Add(pair.Key, force);
				}
			}

			if (to.ForcesPercentage != null)
			{
				to.ForcesPercentage.Clear();
			}
			else
			{
				to.ForcesPercentage = new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.InternalForcesData>();
			}
			if (from.ForcesPercentage != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.InternalForcesData> pair in from.ForcesPercentage)
				{
					var force = new ConnectionPlugIn.InternalForcesData();
					ConnectionPlugIn.InternalForcesData.Copy(pair.Value, force);
					to.ForcesPercentage.Add(pair.Key, force);
				}
			}

			if (to.OpCommands != null)
			{
				to.OpCommands.Clear();
			}
			else
			{
				to.OpCommands = new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.OpCommandData>();
			}
			if (from.OpCommands != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.OpCommandData> pair in from.OpCommands)
				{
					var param = new ConnectionPlugIn.OpCommandData();
					ConnectionPlugIn.OpCommandData.Copy(pair.Value, param);
					to.OpCommands.Add(pair.Key, param);
				}
			}

			if (to.DissipativeZones != null)
			{
				to.DissipativeZones.Clear();
			}
			else
			{
				to.DissipativeZones = new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.DissipativeItemData>();
			}
			if (from.DissipativeZones != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.DissipativeItemData> pair in from.DissipativeZones)
				{
					// DissipativeItemData, TemperatureData and ClippingBoxData entries start from
					// their Default value rather than a constructor. Any member their Copy does
					// not set therefore keeps its Default value.
					var dissipative = ConnectionPlugIn.DissipativeItemData.Default;
					ConnectionPlugIn.DissipativeItemData.Copy(pair.Value, dissipative);
					to.DissipativeZones.Add(pair.Key, dissipative);
				}
			}

			if (to.TemperatureComponents != null)
			{
				to.TemperatureComponents.Clear();
			}
			else
			{
				to.TemperatureComponents =  new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.TemperatureData>();
			}
			if (from.TemperatureComponents != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConModeler.ConnectionPlugIn.TemperatureData> pair in from.TemperatureComponents)
				{
					var temperature = ConnectionPlugIn.TemperatureData.Default;
					ConnectionPlugIn.TemperatureData.Copy(pair.Value, temperature);
					to.TemperatureComponents.Add(pair.Key, temperature);
				}
			}

			if (to.ClippingBox != null)
			{
				to.ClippingBox.Clear();
			}
			else
			{
				to.ClippingBox =  new System.Collections.Generic.Dictionary<int, ConnectionPlugIn.ClippingBoxData>();
			}
			if (from.ClippingBox != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, ConnectionPlugIn.ClippingBoxData> pair in from.ClippingBox)
				{
					var temperature = ConnectionPlugIn.ClippingBoxData.Default;
					ConnectionPlugIn.ClippingBoxData.Copy(pair.Value, temperature);
					to.ClippingBox.Add(pair.Key, temperature);
				}
			}

			if (to.Parameters != null)
			{
				to.Parameters.Clear();
			}
			else
			{
				to.Parameters = new System.Collections.Generic.Dictionary<int, SyneLin.Common.Parameters.ParameterData>();
			}
			if (from.Parameters != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, SyneLin.Common.Parameters.ParameterData> pair in from.Parameters)
				{
					var param = new SyneLin.Common.Parameters.ParameterData();
					SyneLin.Common.Parameters.ParameterData.Copy(pair.Value, param);
					to.Parameters.Add(pair.Key, param);
				}
			}
			if (to.ParamModelLinks != null)
			{
				to.ParamModelLinks.Clear();
			}
			else
			{
				to.ParamModelLinks = new System.Collections.Generic.Dictionary<int, SyneLin.Common.Parameters.ParameterModelLink>();
			}
			if (from.ParamModelLinks != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<int, SyneLin.Common.Parameters.ParameterModelLink> pair in from.ParamModelLinks)
				{
					var paramLink = new SyneLin.Common.Parameters.ParameterModelLink();
					SyneLin.Common.Parameters.ParameterModelLink.Copy(pair.Value, paramLink);
					to.ParamModelLinks.Add(pair.Key, paramLink);
				}
			}

			// A missing source result gives to a new empty instance instead of null, matching
			// Default.
			to.CostEstimationResults = from.CostEstimationResults != null
				? CloneCostEstimationResults(from.CostEstimationResults)
				: new ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults();
		}

		/// <summary>
		/// Deep-clones by writing the source to a MemoryStream and reading it back, so the clone
		/// shares no objects with source. Only what DataContractSerializer writes survives, and a
		/// graph it cannot serialize makes WriteObject throw.
		/// </summary>
		private static ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults CloneCostEstimationResults(ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults source)
		{
			var serializer = new DataContractSerializer(typeof(ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults));
			using (var stream = new System.IO.MemoryStream())
			{
				serializer.WriteObject(stream, source);
				// WriteObject leaves the stream positioned at its end; without rewinding,
				// ReadObject would find no data and fail.
				stream.Position = 0;
				return (ConnectionPlugIn.DataContract.CostEstimationData.CostEstimationResults)serializer.ReadObject(stream);
			}
		}
	}
}
