/*
 * Copies one connection's data from a ConnectionDataContract into the matching connection of a
 * ConDataContract. The target connection is found by its header ConnectionID, and its header is
 * copied first. Shared materials, cross-sections and bolt assemblies are merged into the
 * destination by id. Each per-connection collection is rebuilt as a new dictionary and replaces
 * the old one.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Extensions
{

	public static class DataExtensions
	{
		public static void UpdateBy(this ConDataContract dest, ConnectionDataContract sourceData)
		{	
			// First throws InvalidOperationException when no destination connection has the
			// source's ConnectionID, so nothing in dest changes in that case.
			ConnData destConnData = dest.Connections.Values.First(ob => ob.Header.ConnectionID == sourceData.HeaderData.ConnectionID);
			
			// update header data
			ConnectionHeaderData.Copy(sourceData.HeaderData, destConnData.Header);

			// update bimsData
			foreach (var item in sourceData.Materials.Values)
			{
				// Indexer assignment adds new ids and overwrites existing ones, while entries
				// whose ids are absent from the source stay in the destination.
				dest.Material[item.Id] = (MaterialData)item.Clone();
			}

			foreach (var item in sourceData.CrossSections.Values)
			{
				dest.CrossSection[item.Id] = item.Clone();
			}

			foreach (var item in sourceData.BoltAssembly.Values)
			{
				dest.BoltAssembly[item.Id] = (BoltAssemblyData)item.Clone();
			}

			// The new dictionary is keyed by each item's Id rather than by the source key. Add
			// throws on a duplicate Id, for example two beams both with Id 3.
			var b1 = new Dictionary<int, BeamData>();
			foreach (var item in sourceData.Beams.Values)
			{
				BeamData beamData = BeamData.Default;
				BeamData.Copy(item, beamData);
				b1.Add(item.Id, beamData);
			}

			// The whole dictionary is replaced, so beams that are not in the source are dropped.
			destConnData.Beams = b1;

			var b2 = new Dictionary<int, LoadEffectData>();
			foreach (LoadEffectData item in sourceData.Loads.Values)
			{
				LoadEffectData loadData = LoadEffectData.Default;
				LoadEffectData.Copy(item, loadData);
				b2.Add(item.Id, loadData);
			}

			destConnData.Loads = b2;

			var b3 = new Dictionary<int, InternalForcesData>();
			foreach (InternalForcesData item in sourceData.Forces.Values)
			{
				InternalForcesData loadData = new InternalForcesData();
				InternalForcesData.Copy(item, loadData);
				b3.Add(item.Id, loadData);
			}
			
			destConnData.Forces = b3;

			var b5 = new Dictionary<int, InternalForcesData>();
			// The null check is on the source; when it is null the result is
			// an empty dictionary, so the property is never null afterwards.
			if (sourceData.ForcesPercentage != null)
			{
				foreach (InternalForcesData item in sourceData.ForcesPercentage.Values)
				{
					InternalForcesData loadData = new InternalForcesData();
					InternalForcesData.Copy(item, loadData);
					b5.Add(item.Id, loadData);
				}
			}
			destConnData.ForcesPercentage = b5;

			var b6 = new Dictionary<int, OpCommandData>();
			foreach (OpCommandData item in sourceData.OpCommands.Values)
			{
				OpCommandData opData = OpCommandData.Default;
				OpCommandData.Copy(item, opData);
				b6.Add(item.Id, opData);
			}

			destConnData.OpCommands = b6;

			var b7 = new Dictionary<int, DissipativeItemData>();
			foreach (DissipativeItemData item in sourceData.DissipativeZones.Values)
			{
				DissipativeItemData loadData = DissipativeItemData.Default;
				DissipativeItemData.Copy(item, loadData);
				b7.Add(item.Id, loadData);
			}

			destConnData.DissipativeZones = b7;

			var b8 = new Dictionary<int, TemperatureData>();
			// As with ForcesPercentage, a null source collection leaves an empty dictionary rather
			// than null.
			if (sourceData.TemperatureComponents != null)
			{
				foreach (TemperatureData item in sourceData.TemperatureComponents.Values)
				{
					TemperatureData loadData = TemperatureData.Default;
					TemperatureData.Copy(item, loadData);
					b8.Add(item.Id, loadData);
				}
			}
			destConnData.TemperatureComponents = b8;
			
			var b9 = new Dictionary<int, ClippingBoxData>();
			if (sourceData.ClippingBox != null)
			{
				foreach (ClippingBoxData item in sourceData.ClippingBox.Values)
				{
					ClippingBoxData clippingBox = ClippingBoxData.Default;
					ClippingBoxData.Copy(item, clippingBox);
					b9.Add(item.Id, clippingBox);
				}
			}
			// Clipping boxes follow the same null-to-empty rule and are replaced wholesale like
			// the other per-connection collections.
			destConnData.ClippingBox = b9;			
		}
	}
}
