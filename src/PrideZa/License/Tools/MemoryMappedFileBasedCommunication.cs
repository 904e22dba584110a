/*
 * Keeps a per-user list of process IDs in a named memory mapped file that processes of the same
 * Windows user share, guarded by a named mutex. WithNamedMutexAndMemoryMappedFileAsync takes the
 * mutex through WithNamedMutexAsync and opens the mapping once per process, caching it in a static
 * field. It then reads the stored IDs, drops IDs of processes that no longer exist and passes the
 * list to the caller's action. When the action returns a list, that list overwrites the mapping.
 * The stored layout is a marker, a count and that many 32-bit integers, and an all-zero mapping
 * counts as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Checks;

namespace PrideZa.License.Tools;

/// <summary>
/// Conventions to use memory mapped files for inter-process communication (IPC) between PrideZa client applications.
/// </summary>
/// <remarks>
/// To access memory mapped files one needs to use named cross-process mutex
/// to implement a kind of mutual exclusion among processes.
/// </remarks>
internal class MemoryMappedFileBasedCommunication
{
	/// <summary>
	/// Invocation delegate type for <see cref="WithNamedMutexAndMemoryMappedFileAsync(MemoryMappedViewStreamAsyncAction, bool)"/>.
	/// </summary>
	/// <param name="loadedProcessesList">The list of loaded IDs of processes using the license.</param>
	/// <returns>List of process IDs using the license which is going to write to the memory mapped file.</returns>
	internal delegate Task<List<int>> MemoryMappedViewStreamAsyncAction(List<int> loadedProcessesList);

	/// <summary>
	/// Base name of the shared mapping; GetIdeaVerifyRunningName appends the user SID, so each
	/// Windows user gets a separate mapping.
	/// </summary>
	private const string IdeaVerifyRunningName = "MemoryMappedFileBaseCommunication_v23.0.0";

	/// <summary>
	/// Prefix of every mutex name built in WithNamedMutexAsync, followed there by the caller's
	/// suffix and the user SID.
	/// </summary>
	private const string IdeaVerifyRunningMutexPrefix = "IdeaVerifyRunningMutex_v23.0.0";

	/// <summary>
	/// Base of the per-user name produced by GetIdeaLicenceChangedMsg; it is not otherwise used in
	/// this class.
	/// </summary>
	private const string IdeaLicenceChangedMsg = "IdeaLicenceChanged_v23.0.0";

	/// <summary>
	/// Marker written in front of the stored process IDs.
	/// </summary>
	private const int ProcessIdsFormatMarker = 0x31444950;

	/// <summary>
	/// Size of the memory mapped stream. It could be later more sophisticated to enlarge it.
	/// Windows granularity is usually 64 * 1024 = 65536 Bytes.
	/// https://docs.microsoft.com/en-us/windows/win32/memory/allocation-granularity.
	/// </summary>
	private static readonly long MemoryMappedStreamSize = 20 * 1024;

	private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.memfile");

	/// <summary>
	/// Opened by the first call in a process and reused by every later call; when useLock is true,
	/// access is serialized by the "File" mutex.
	/// </summary>
	private static MemoryMappedFile? memoryMappedFile = null;

	internal static string CurrentUser()
	{
		// SID string of the account running the process; it makes every shared name in this class
		// per-user.
		return WindowsIdentity.GetCurrent().User!.Value;
	}

	internal static string GetIdeaVerifyRunningName()
	{
		return IdeaVerifyRunningName + CurrentUser();
	}

	internal static string GetIdeaLicenceChangedMsg()
	{
		return IdeaLicenceChangedMsg + CurrentUser();
	}

	public static Task WithNamedMutexAsync(string mutexNameSuffix, Func<Task> action, bool useLock = true)
	{
		// Calls with the same suffix from processes of the same user contend for one mutex, while
		// other users get their own.
		string mutexName = $"{IdeaVerifyRunningMutexPrefix}_{mutexNameSuffix}_{CurrentUser()}";
		ideaLogger.LogTrace("Cross-process mutual exclusion using mutex '{MutexName}'.", mutexName);

		// Opens the mutex if another process already created it, or else creates it without taking
		// ownership; isMutexCreated only feeds the log message.
		var mutex = new System.Threading.Mutex(false, mutexName, out var isMutexCreated);

		bool mutexLocked = false;
		try
		{
			// With useLock false the action runs without mutual exclusion, and nothing is released
			// afterwards.
			if (useLock)
			{
				ideaLogger.LogDebug("Acquiring {MutexCreation} named mutex '{MutexName}'...", isMutexCreated ? "created" : "opened", mutexName);
				try
				{
					// Blocks without a timeout until no other thread or process holds the mutex.
					mutex.WaitOne();
					mutexLocked = true;
				}
				catch (AbandonedMutexException)
				{
					// Ownership is still granted when the previous owner exited without releasing,
					// so the flag is set and the mutex is released in finally.
					ideaLogger.LogDebug("Named mutex '{MutexName}' acquired as abandoned.", mutexName);
					mutexLocked = true;
				}
			}
			// The action runs on a thread-pool thread and is waited for synchronously here, so the
			// thread that acquired the mutex also releases it, as Mutex requires; the returned
			// task is already completed.
			Task.Run(async () =>
			{
				await action();
			}).WaitOnNonUiThread();
		}
		finally
		{
			// Releases only when WaitOne succeeded or returned as abandoned, because releasing a
			// mutex this thread does not own throws.
			if (mutexLocked)
			{
				ideaLogger.LogDebug("Releasing named mutex '{MutexName}'.", mutexNameSuffix);
				mutex.ReleaseMutex();
			}
		}

		return Task.CompletedTask;
	}

	/// <summary>
	/// The action receives the cleaned list and returns the list to store, or null to leave the
	/// mapping unchanged.
	/// </summary>
	public static async Task WithNamedMutexAndMemoryMappedFileAsync(MemoryMappedViewStreamAsyncAction action, bool useLock)
	{
		ideaLogger.LogTrace("WithNamedMutexAndMemoryMappedFile start.");

		await WithNamedMutexAsync("File", async () =>
		{
			string fileName = GetIdeaVerifyRunningName();
			if (memoryMappedFile == null)
			{
				ideaLogger.LogDebug("Creating memory mapped file '{FileName}'...", fileName);
				// CreateOrOpen attaches to a mapping of the same name if a process of this user
				// still holds one; otherwise it creates a zero-filled 20480-byte mapping.
				memoryMappedFile = MemoryMappedFile.CreateOrOpen(fileName, MemoryMappedStreamSize);
			}
			else
			{
				ideaLogger.LogTrace("Memory mapped file '{FileName}' has already been opened.", fileName);
			}
			ideaLogger.LogDebug("Creating view for stream...");
			using (MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream())
			{
				ideaLogger.LogTrace("Opened stream size = {Count} bytes", stream.Length);

				// only way how to check throwlessly if stream is empty
				object? obj = null;
				// A fresh mapping is all zeros and would fail the marker check, so it is
				// recognized first and yields an empty list without an exception.
				if (!StreamContainsOnlyZeros(stream))
				{
					try
					{
						ideaLogger.LogDebug("Loading data...");
						obj = ReadProcessIds(stream);
					}
					catch (Exception ex)
					{
						// Data with a wrong marker or an impossible count is logged and treated as
						// empty, so it is replaced whenever the action returns a list.
						ideaLogger.LogDebug("Load failed", ex);
					}
				}

				int[] items;
				if (obj == null)
				{
					ideaLogger.LogTrace("No data loaded, creating empty list.");
					items = Array.Empty<int>();
				}
				else
				{
					items = (int[])obj;
					ideaLogger.LogDebug("Loaded {Count} items: {@Items}", items.Length, items);
				}

				var processIdsList = new List<int>(items);

				// Stale IDs are removed before the action sees the list, so apart from the first
				// entry the action only sees processes that still exist.
				ClearTerminatedProcesses(ref processIdsList);

				ideaLogger.LogTrace("Calling action, items = {Count}...", processIdsList.Count);

				var newProcessIdsList = await action(processIdsList).ConfigureAwait(false);

				if (newProcessIdsList == null)
					ideaLogger.LogTrace("Action exited, returned null items" );
				else
					ideaLogger.LogTrace("Action exited, returned {Count} items", newProcessIdsList.Count);

				if (newProcessIdsList != null)
				{
					ideaLogger.LogDebug("Storing {Count} items: {@Items}", newProcessIdsList.Count, newProcessIdsList);
					int[] newItems = newProcessIdsList.ToArray();

					ideaLogger.LogTrace("Storing data, stream size = {Size}, buffer size = {BufferSize}...", stream.Length, MemoryMappedStreamSize);

					// zero the memory mapped file 
					stream.Seek(0, SeekOrigin.Begin);
					// Clears the whole view before writing, so bytes from a longer previous list
					// do not remain after a shorter new one.
					stream.Write(new byte[MemoryMappedStreamSize], 0, (int)stream.Length);

					ideaLogger.LogDebug("Serializing data...");
					stream.Seek(0, SeekOrigin.Begin);
					// Example: IDs [100, 200] are written as marker, 2, 100 and 200, which is 16
					// bytes, and the next log reports position 16.
					WriteProcessIds(stream, newItems);

					ideaLogger.LogDebug("Stored {Count} byte(s).", stream.Position);

					stream.Flush();
				}
			}
		}, useLock).ConfigureAwait(false);

		ideaLogger.LogTrace("WithNamedMutexAndMemoryMappedFile end.");
	}

	private static int[] ReadProcessIds(Stream stream)
	{
		using var reader = new BinaryReader(stream, Encoding.UTF8, leaveOpen: true);

		// Reading starts at the view's current position, which is 0 here because
		// StreamContainsOnlyZeros rewinds before returning.
		if (reader.ReadInt32() != ProcessIdsFormatMarker)
			throw new InvalidDataException("Unknown format of the stored process ids.");

		int count = reader.ReadInt32();
		// The count must fit in the bytes left in the view; with a 20480-byte view, 8 header bytes
		// leave room for at most 5118 IDs, and a negative or larger count is rejected before
		// allocating.
		if (count < 0 || count > (stream.Length - stream.Position) / sizeof(int))
			throw new InvalidDataException("Invalid count of the stored process ids.");

		var processIds = new int[count];
		for (int i = 0; i < count; i++)
			processIds[i] = reader.ReadInt32();

		return processIds;
	}

	private static void WriteProcessIds(Stream stream, int[] processIds)
	{
		using var writer = new BinaryWriter(stream, Encoding.UTF8, leaveOpen: true);

		// The layout mirrors ReadProcessIds: marker, count, then each ID as a little-endian 32-bit
		// integer.
		writer.Write(ProcessIdsFormatMarker);
		writer.Write(processIds.Length);
		foreach (int processId in processIds)
			writer.Write(processId);

		writer.Flush();
	}

	private static void ClearTerminatedProcesses(ref List<int> processIdsList)
	{
		int currentProcessId = Process.GetCurrentProcess().Id;
		var processIdsToRemove = new List<int>();
		bool isFirst = true;
		foreach (int processId in processIdsList)
		{
			// Index 0 is never checked or removed, whatever its value.
			if (isFirst)
			{
				// first in the list is Monitor/Client -> can be skipped.
				isFirst = false;
				continue;
			}

			// The current process is running by definition, so it is not looked up.
			if (processId != currentProcessId)
			{
				// GetProcessById throws when no process has that ID; any exception here marks the
				// ID as terminated.
				try
				{
					ideaLogger.LogTrace("Checking the process with pid {ProcessId}...", processId);

					using Process process = Process.GetProcessById(processId);
				}
				catch (Exception ex)
				{
					ideaLogger.LogTrace("Process check failed", ex);

					ideaLogger.LogDebug("Process with id {ProcessId} has already terminated.", processId);

					processIdsToRemove.Add(processId);
				}
			}
		}

		// Removal happens after the loop because changing a List during foreach throws.
		foreach (int processId in processIdsToRemove)
		{
			ideaLogger.LogDebug("Removing the already terminated process with id {ProcessId}.", processId);
			processIdsList.Remove(processId);
		}
	}

	/// <summary>
	/// Scans byte by byte from the current position to the end and restores the position in both
	/// outcomes; for an all-zero mapping this reads all 20480 bytes.
	/// </summary>
	private static bool StreamContainsOnlyZeros(Stream stream)
	{
		long originalPosition = stream.Position;

		for (int by = stream.ReadByte(); by != -1; by = stream.ReadByte())
		{
			if (by != 0)
			{
				ideaLogger.LogTrace("Byte {Value} at offset {Offset}, ContainsOnlyZeros returning false.", by, stream.Position - originalPosition);
				stream.Seek(originalPosition, SeekOrigin.Begin);
				return false;
			}
		}

		ideaLogger.LogTrace("End of stream at offset {Offset}, ContainsOnlyZeros returning true.", stream.Position - originalPosition);

		stream.Seek(originalPosition, SeekOrigin.Begin);
		return true;
	}
}
