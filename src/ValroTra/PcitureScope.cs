/*
 * Exports connection points as connection XML, either as one file per connection or merged into a
 * single file. Each connection's stored project content is checked out to a temporary location and
 * its modeler data is loaded into a contract. Update then renames the first connection header and
 * runs the StoreToken transformations on the contract in place, and ProjectServices.SaveWsFiles
 * writes the result. One library repository serves a whole export call and is disposed when the
 * call ends.
 */
using GALVENO.StructModel.Structure;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using PrideZa.Diagnostics;
using PrideZa.PluginSystem.PluginEntity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideZa.Services;

namespace ValroTra
{
	class PcitureScope : IConnectionExportService
	{
		readonly PrideZa.ILibEntityReposFactory libEntityReposFactory;
		/// <summary>
		/// Declared as ImageSettings but holds a StoreToken, which performs the in-place contract
		/// fixes applied by Update.
		/// </summary>
		readonly ImageSettings settings = new StoreToken();

		public PcitureScope(PrideZa.ILibEntityReposFactory libEntityReposFactory)
		{
			this.libEntityReposFactory = libEntityReposFactory;
		}

		static readonly IIdeaLogger log = LoggerFactory.GetLogger("80533", LoggerCreationOptions.None);

		/// <summary>
		/// Each connection is read, updated and saved on its own, so every output file holds one
		/// connection.
		/// </summary>
		public void Export(IEnumerable<IConnectionPoint> connections, string outputDirectory, SyneLin.IIdeaProject project, CI.DataModel.IContainerStorage storage)
		{
			if (string.IsNullOrEmpty(outputDirectory))
				throw new ArgumentException("Argument outputDirectory is null or empty.", nameof(outputDirectory));

			log.Info("Exporting to output directory");

			// The using declaration keeps the repository alive for the whole loop and disposes it
			// when Export returns.
			using var libEnti = GetLibEntityRepository(storage, project.ProjectInfo.CountryCode);

			var modelInfo = project.ProjectLocation;
			foreach (var conn in connections)
			{
				var (filePath, contract) = ReadConDataDefinition(modelInfo, conn);

				Update(conn, contract, libEnti);

				var name = conn.Name + ".xml";
				// Names containing characters the file system rejects fall back to the connection
				// Id. For example, a connection named "A/B" with Id 7 is written as
				// Connection_7.xml.
				if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				{
					name = $"Connection_{conn.Id}" + ".xml";
				}

				var outputPath = Path.Combine(outputDirectory, name);

				ExecuteExports(contract, filePath, outputPath);
			}
		}

		/// <summary>
		/// Merges all connections into the first connection's contract and writes that contract
		/// once to outputPath.
		/// </summary>
		public void SingleFileExport(IEnumerable<IConnectionPoint> connections, string outputPath, SyneLin.IIdeaProject project, CI.DataModel.IContainerStorage storage)
		{
			if (string.IsNullOrEmpty(outputPath))
				throw new ArgumentException("Argument outputPath is null or empty.", nameof(outputPath));

			log.Info("Exporting to output directory");

			// An empty sequence writes nothing and opens no repository.
			if (connections.Any())
			{
				using var libEnti = GetLibEntityRepository(storage, project.ProjectInfo.CountryCode);

				var modelInfo = project.ProjectLocation;
				var connFirst = connections.First();
				var (filePath, contract) = ReadConDataDefinition(modelInfo, connFirst);

				Update(connFirst, contract, libEnti);

				// Starts numbering after the first contract's highest key, or at 0 if it has none.
				// For example, keys {1, 2} give i = 2, so the next merged connection gets key 3
				// and Add cannot hit an existing key.
				int i = contract.Connections.Keys.DefaultIfEmpty(0).Max();
				foreach (var conn in connections.Skip(1))
				{
					var (_, contractX) = ReadConDataDefinition(modelInfo, conn);

					Update(conn, contractX, libEnti);

					foreach (var item in contractX.Connections.Values)
					{
						contract.Connections.Add(++i, item);
					}
				}

				// The temporary path of the first connection is the only one passed on for saving.
				ExecuteExports(contract, filePath, outputPath);
			}
		}

		/// <summary>
		/// Returns the temporary checkout path together with the loaded contract, because
		/// SaveWsFiles needs both.
		/// </summary>
		private static (string, ConModeler.Data.ConDataContract) ReadConDataDefinition(PrideZa.ProjectLocationInfo modelInfo, IConnectionPoint childVariable)
		{
			var sourceContent = PrideZa.Public.ProjectContentOnDisc.FromExistingFile(modelInfo.ProjectLocation(childVariable));
			// A random file name under the temp directory gives each read its own checkout
			// location.
			var filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			var contentOnDisk = PrideZa.Public.ProjectContentOnDisc.FromExistingFile(filePath);
			contentOnDisk.CheckOut(sourceContent);

			// The stream is disposed when the method returns, so ConvertLoadConModel has to finish
			// reading before the contract is returned.
			using var stream = contentOnDisk.GetFileStream(Path.Combine(CI.Common.DefaultFileNames.ModelerDataDirectory, CI.Common.DefaultFileNames.ConnectionWsData));
			var contractX = MainWindow.ConvertLoadConModel(stream);
			return (filePath, contractX);
		}

		private static void ExecuteExports(ConModeler.Data.ConDataContract contract, string filePath, string outputPath)
		{
			log.Info($"Exporting to output: {Path.Combine(outputPath)}");
			ProjectServices.SaveWsFiles(contract, filePath, outputPath, true, "", null);
		}

		private PrideZa.ILibEntityRepository GetLibEntityRepository(CI.DataModel.IContainerStorage container, CI.CountryCode countryCode) => libEntityReposFactory.CreateLibEntityRepository(string.Empty, container, countryCode);

		/// <summary>
		/// Mutates the contract in place and applies the transformations in a fixed sequence, with
		/// member identifiers renumbered after placement is converted.
		/// </summary>
		private void Update(IConnectionPoint connPoint, ConModeler.Data.ConDataContract contract, PrideZa.ILibEntityRepository libEntityRepository)
		{
			// Only the first connection's header takes the connection point's name. A missing
			// header skips the rename but not the later steps.
			var connData = contract.Connections?.Values.FirstOrDefault();
			if (connData?.Header != null)
			{
				connData.Header.Name = connPoint.Name;
			}

			settings.IncludeSharedLibrary(libEntityRepository, contract);
			settings.TransformMembers(contract, PlacementDefinitionType.Modeler);
			settings.FixMembersIdentifiers(contract);
			settings.TransformStiffeningMembers(contract);
			settings.TransformStiffeningPlates(contract);
			settings.TransformNegativeVolumes(contract);
		}
	}

	/// <summary>
	/// Rewrites a loaded connection contract: it attaches library data, converts placements,
	/// renumbers high member identifiers and reverses plate, stiffening-member and negative-volume
	/// commands.
	/// </summary>
	class StoreToken : ImageSettings
	{
		public void FixMembersIdentifiers(ConModeler.Data.ConDataContract contract)
		{
			// Materialized once so MaxMemberKey sees every member, including identifiers changed
			// earlier in the loop.
			var beamData = GetMembers(contract).ToArray();

			// Only members whose Id is at least 32750 are renumbered.
			var members = beamData.Where(item => item.Id >= 32750)?.ToArray();
			if (members?.Length > 0)
			{
				foreach (var member in members)
				{
					// Each reassignment is visible to the next lookup. For example, Ids {1, 40000,
					// 40001} become {1, 2, 3}.
					member.Id = MaxMemberKey(beamData);
				}
			}
		}

		// Includes library to XML. Necessary due to that exported members can have other ID number from Checkbot libraries or a default identifier number if InCheckbot option is not checked
		public void IncludeSharedLibrary(PrideZa.ILibEntityRepository libEntityRepository, ConModeler.Data.ConDataContract contract)
		{
			// Library data is copied only from a WsLibEntityRepository. Any other repository
			// leaves the contract's library fields unchanged.
			if (libEntityRepository is SyneLin.WsLibCssService.LibraryEntities.WsLibEntityRepository cssService)
			{
				contract.SSLibraryData = cssService.SubLibraryData;
				contract.CrossSection = cssService.CrossSectionLibraryData;
				contract.Material = cssService.MaterialsLibraryData;
			}
		}

		// Transformation changes data regarding to users selected transformation. Checkbot library has member data regarding to the final CBD transformation, but plugin data need member data regarding to original CBD file.
		public void TransformMembers(ConModeler.Data.ConDataContract contract, PlacementDefinitionType transformationTarget)
		{
			var members = GetMembers(contract);
			foreach (var member in members)
			{
				// The target is checked per member, so an unsupported target throws only when at
				// least one member exists.
				if (transformationTarget == PlacementDefinitionType.Modeler)
				{
					member.Placement.NormalPlacementDefinition();
				}
				else if (transformationTarget == PlacementDefinitionType.Flat)
				{
					member.Placement.FlatPlacementDefinition();
				}
				else
				{
					throw new ArgumentOutOfRangeException(nameof(transformationTarget));
				}
			}
		}

		// Transformation changes data regarding to users selected transformation. Checkbot library has member data regarding to the final CBD transformation, but plugin data need member data regarding to original CBD file.
		public void TransformStiffeningMembers(ConModeler.Data.ConDataContract contract)
		{
			var members = GetAddedMembers(contract);
			foreach (var member in members)
			{
				member.Command.TransformBack();
			}
		}

		// Transformation changes data regarding to users selected transformation. Checkbot library has plate data regarding to the final CBD transformation, but plugin data need plate data regarding to original CBD file.
		public void TransformStiffeningPlates(ConModeler.Data.ConDataContract contract)
		{
			var plates = GetPlates(contract);
			foreach (var plate in plates)
			{
				plate.Command.TransformBack(0);
			}
		}

		public void TransformNegativeVolumes(ConModeler.Data.ConDataContract contract)
		{
			var plates = GetNegativeVolumes(contract);
			foreach (var plate in plates)
			{
				plate.Command.WorkaroundNegativeVolume();
			}
		}

		private static IEnumerable<ConModeler.ConnectionPlugIn.BeamData> GetMembers(ConModeler.Data.ConDataContract contract) => contract.Connections.Values.SelectMany(conn => conn.Beams.Values);

		/// <summary>
		/// Collects the commands with the given CommandId from every connection in the contract.
		/// </summary>
		private static IEnumerable<ConModeler.ConnectionPlugIn.OpCommandData> GetOperations(ConModeler.Data.ConDataContract contract, Guid operationGuid) => contract.Connections.Values.SelectMany(conn => conn.OpCommands.Values.Where(op => op.CommandId == operationGuid));

		private static IEnumerable<ConModeler.ConnectionPlugIn.OpCommandData> GetAddedMembers(ConModeler.Data.ConDataContract contract) => GetOperations(contract, SyneLin.Connections.ConnectionCmdTypes.AddedMemberCommandGuid);

		private static IEnumerable<ConModeler.ConnectionPlugIn.OpCommandData> GetPlates(ConModeler.Data.ConDataContract contract) => GetOperations(contract, SyneLin.Connections.ConnectionCmdTypes.GeneralPlateCommandGuid);

		private static IEnumerable<ConModeler.ConnectionPlugIn.OpCommandData> GetNegativeVolumes(ConModeler.Data.ConDataContract contract) => GetOperations(contract, SyneLin.Connections.ConnectionCmdTypes.NegativeVolumeCommandGuid);

		/// <summary>
		/// Returns the smallest positive Id not yet used, not the maximum. For example, Ids {1, 2,
		/// 4} give 3, and an empty collection gives 1.
		/// </summary>
		internal static int MaxMemberKey(ICollection<ConModeler.ConnectionPlugIn.BeamData> members)
		{
			var i = 1;
			while (members.Any(member => member.Id == i))
				i++;
			return i;
		}
	}
}
