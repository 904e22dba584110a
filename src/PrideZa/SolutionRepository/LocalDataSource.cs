/*
 * Serves design sets, design items and PNG pictures from one local folder. The constructor reads
 * the two JSON files and indexes the folder's top-level PNG names once. Snapshot requests reuse
 * that state and never re-read the JSON. Pictures are read from disk on each request. The batch
 * loader calls the single-picture loader for each distinct id and leaves out the ones that fail or
 * are empty.
 */
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using System.Text;
using System.Collections;
using System.Linq;
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	public class LocalDataSource : ILocalDataSource
	{
		private const string designSetsJsonFileName = "data-sets.json";
		private const string designItemsJsonFileName = "data-items.json";

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.ideastorage");

		private string ideaDSFolderPath;

		private string designItemsFileName;

		private string designSetsFileName;

		private JsonSerializer serializer;

		/// <summary>
		/// Holds file names without the ".png" extension, compared case-sensitively against Guid
		/// strings.
		/// </summary>
		private HashSet<string> knownPictures = new HashSet<string>();

		private DataSnapshot dataSnapshot;

		public LocalDataSource(string ideaDSFolderPath, params JsonConverter[] converters)
		{
			ideaLogger.LogDebug("Create IdeaConDesignDataSource ideaDSFolderPath = '" + ideaDSFolderPath + "'");

			this.ideaDSFolderPath = ideaDSFolderPath;
			List<ConDesignSet> designSets = null;
			List<ConDesignItem> designItems = null;

			serializer = new JsonSerializer();

			designItemsFileName = Path.Combine(ideaDSFolderPath, designItemsJsonFileName);
			designSetsFileName = Path.Combine(ideaDSFolderPath, designSetsJsonFileName);

			// Both files must exist for either one to be read; if only the sets file is present,
			// both lists end up empty.
			if (File.Exists(designSetsFileName))
			{
				if (File.Exists(designItemsFileName))
				{
					ideaLogger.LogDebug("Loading design sets from '" + designSetsFileName + "'...");
					using (FileStream stream = new FileStream(designSetsFileName, FileMode.Open, FileAccess.Read))
					{
						designSets = ReadFromStream<List<ConDesignSet>>(stream);
					}

					ideaLogger.LogDebug("Loading design items from '" + designItemsFileName + "'...");
					using (FileStream itemsStream = new FileStream(designItemsFileName, FileMode.Open, FileAccess.Read))
					{
						// Only the design items are deserialized with the caller's converters; the
						// sets use default settings.
						designItems = ReadFromStream<List<ConDesignItem>>(itemsStream, converters);
					}
				}
				else
				{
					ideaLogger.LogDebug("Design items were not loadeded, the file '" + designItemsFileName + "' was not found.");
				}
			}
			else
			{
				ideaLogger.LogDebug("Design sets were not loadeded, the file '" + designSetsFileName + "' was not found.");
			}

			// A missing file leaves its list null, and an empty list is substituted so the
			// snapshot's Count calls do not throw.
			if (designSets == null)
			{
				designSets = new List<ConDesignSet>();
			}

			if (designItems == null)
			{
				designItems = new List<ConDesignItem>();
			}

			try
			{
				foreach (string file in Directory.EnumerateFiles(ideaDSFolderPath, "*.png", SearchOption.TopDirectoryOnly))
				{
					// Cuts off the folder prefix, its separator and ".png": with folder "C:\d"
					// (length 4) and file "C:\d\x.png" (length 10), Substring(5, 10 - 4 - 5 = 1)
					// gives "x". This relies on the folder path having no trailing separator.
					string pictureId = file.Substring(ideaDSFolderPath.Length + 1, file.Length - ideaDSFolderPath.Length - 5);
					knownPictures.Add(pictureId);
					ideaLogger.LogTrace("Picture '" + pictureId + "' is available in the IDEA data set.");
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning("Getting of the available picture files failed", ex);
			}

			dataSnapshot = new DataSnapshot(designSets, designItems);
		}

		public Task<IConDesignDataSnapshot> GetDataSnapshotAsync(bool refreshData)
		{
			ideaLogger.LogDebug($"Returning data snapshot for the IDEA set. refreshData = {refreshData} (ignored).");
			// refreshData has no effect; every call returns the same snapshot object built by the
			// constructor.
			return Task.Run(() => (IConDesignDataSnapshot)dataSnapshot);
		}

		/// <summary>
		/// Existence is checked on disk at call time, not against knownPictures, so a file added
		/// after construction still loads. A missing file throws directly from this call, not
		/// through the returned task.
		/// </summary>
		public Task<byte[]> GetPictureFromPredefinedSetAsync(Guid pictureId)
		{
			string picturePath = Path.Combine(ideaDSFolderPath, $"{pictureId}.png");
			if (File.Exists(picturePath))
			{
				ideaLogger.LogDebug($"Loading of picture with id '{pictureId}' from file '{picturePath}'...");
				byte[] pictureBytes = File.ReadAllBytes(picturePath);
				ideaLogger.LogTrace($"Loaded {pictureBytes.Length} bytes from file '{picturePath}'.");
				return Task.FromResult(pictureBytes);
			}

			throw new FileNotFoundException("File '" + picturePath + "' was not found.");
		}

		public async Task<IDictionary<Guid, byte[]>> GetPicturesFromPredefinedSetAsync(IEnumerable<Guid> pictureIds, CancellationToken cancellationToken)
		{
			if (pictureIds == null)
				throw new ArgumentNullException(nameof(pictureIds));

			// Removing duplicate ids means each picture is read once and each key is written once.
			List<Guid> ids = pictureIds.Distinct().ToList();
			ideaLogger.LogDebug($"Loading {ids.Count} predefined pictures (batch).", (Action<IIdeaAttachmentAppender>)null);
			ConcurrentDictionary<Guid, byte[]> results = new ConcurrentDictionary<Guid, byte[]>();
			// An empty request returns an empty dictionary without touching the disk.
			if (ids.Count == 0)
			{
				return results;
			}

			// The single loader reads synchronously and returns a completed task, so each lambda
			// runs to its end while ToList builds the list. The files are therefore read one after
			// another on the calling thread.
			await Task.WhenAll(ids.Select(async delegate (Guid id)
			{
				try
				{
					// The FileNotFoundException for a missing file is raised inside this try, so
					// that picture is logged and left out instead of failing the whole batch.
					byte[] pictureBytes = await GetPictureFromPredefinedSetAsync(id).ConfigureAwait(false);
					// A zero-length file is treated as no data and is left out of the result.
					if (pictureBytes != null && pictureBytes.Length != 0)
					{
						results[id] = pictureBytes;
					}
					else
					{
						ideaLogger.LogInformation($"Predefined picture {id} returned no data.", (Action<IIdeaAttachmentAppender>)null);
					}
				}
				catch (Exception ex)
				{
					ideaLogger.LogError($"Failed to load predefined picture {id}.", ex, (Action<IIdeaAttachmentAppender>)null);
				}
			}).ToList()).ConfigureAwait(false);

			ideaLogger.LogDebug($"Predefined batch finished. Retrieved {results.Count} / {ids.Count} pictures.");
			return results;
		}

		private T ReadFromStream<T>(Stream stream, params JsonConverter[] converters)
		{
			// Rewinding to the start ensures the whole file is deserialized.
			stream.Seek(0L, SeekOrigin.Begin);
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				return JsonConvert.DeserializeObject<T>(reader.ReadToEnd(), converters);
			}
		}

		public bool CanGetPictureFromPredefienedSet(Guid pictureId)
		{
			// Guid.ToString gives the lower-case hyphenated form, so only PNG files named exactly
			// that way are reported as available.
			return knownPictures.Contains(pictureId.ToString());
		}

		/// <summary>
		/// Keeps the constructor's lists and returns the same list objects on every access, logging
		/// their counts. A change a caller makes to these lists is seen by every later caller.
		/// </summary>
		private class DataSnapshot : IConDesignDataSnapshot
		{
			private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.ideastorage.datasnapshot");

			private List<ConDesignSet> designSets;

			private List<ConDesignItem> designItems;

			public IList<ConDesignSet> DesignSets
			{
				get
				{
					ideaLogger.LogTrace($"Returning {designSets.Count} design sets from the IDEA data set data snapshot.");
					return designSets;
				}
			}

			public IList<ConDesignItem> DesignItems
			{
				get
				{
					ideaLogger.LogTrace($"Returning {designItems.Count} design items from the IDEA data set data snapshot.");
					return designItems;
				}
			}

			public DataSnapshot(List<ConDesignSet> designSets, List<ConDesignItem> designItems)
			{
				this.designSets = designSets;
				this.designItems = designItems;
				// Reading DesignItems through the property here also writes that property's trace
				// message.
				ideaLogger.LogTrace("Created data snapshot for the IDEA set data source with {SetsCount} design sets and {ItemsCount} design items.", designSets.Count, DesignItems.Count);
			}
		}
	}
}
