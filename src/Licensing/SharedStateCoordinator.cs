using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing
{
	/// <summary>
	/// Provides functionality for storing and restoring information about Licenced processes that are launched on the machine.
	/// It stores and restores PIDs of the processes.
	/// The information is stored in a memory mapped file shared between processes.
	/// <remarks>
	/// <para>
	/// SharedStateCoordinator uses a memory mapped file and named mutexes to implement process data storing.
	/// BinaryFormatter is used to serialize and restore data from bytes.
	/// </para>
	/// <para>
	/// SharedStateCoordinator has to know if process still exists on the system. In case process does not exist it will remove it from the list.
	/// </para>
	/// </remarks>
	/// </summary>
	internal class SharedStateCoordinator
	{
		private static readonly IIdeaLogger Logger = LoggerProvider.Init(typeof(SharedStateCoordinator), LoggerCreationOptions.CentralLoggerRegisterOnError);

		private const string MmfMutexName = "MemoryMappedFileBaseCommunication_v23.0.0";
		private const string ProcessesMmfMutexName = "IdeaVerifyRunningMutex_v23.0.0";
		private const string MmfName = "IdeaLicenceChanged_v23.0.0";
		/// <summary>
		/// 2 * 10 * 1024 = 20480 bytes; the serialized int[] has to fit in this space.
		/// </summary>
		private static readonly long MmfSize = 20480;    // in bytes - 2 * 10 * 1024

		private static MemoryMappedFile mmf = null;

		#region Names and locking

		/// <summary>
		/// Returns a key of the current user, which is used to name the mutexes and the memory mapped file.
		/// </summary>
		/// <returns></returns>
		internal static string GetInstanceKey()
		{
			return WindowsIdentity.GetCurrent().User.Value;
		}

		internal static string GetCommunicationChannelName()
		{
			return $"Global\\{IdeaNames.MmfSharedProcesses}_{GetInstanceKey()}";
		}

		internal static string GetLicenceChangedEventName()
		{
			return $"Global\\{IdeaNames.MmfSharedProcesses}_{GetInstanceKey()}";
		}

		/// <summary>
		/// Executes the provided asynchronous action within a mutex lock to ensure thread safety.
		/// </summary>
		/// <param name="processMutexName">The name of the mutex to be used for synchronization.</param>
		/// <param name="action">The asynchronous action to be executed within the mutex lock.</param>
		/// <param name="useMutex">A boolean value indicating whether to wait for the mutex or not.</param>
		/// <returns>Awaitable task</returns>
		/// <remarks>
		/// <para>
		/// The method creates or opens a mutex with the provided name and, if requested, waits for it without a timeout.
		/// If the mutex is abandoned, it logs a message and treats the mutex as acquired.
		/// Finally, it executes the provided asynchronous action and waits for it to finish before the mutex is released.
		/// </para>
		/// </remarks>
		public static Task RunExclusiveAsync(string processMutexName, Func<Task> action, bool useMutex = true)
		{
			// The mutex name includes the user SID and has no Global prefix, so it only serializes
			// callers in the same session and for the same user, while the mapping name is global.
			string mutexFullName = $@"MutexedAction_{processMutexName}_{SharedStateCoordinator.GetInstanceKey()}";

			Logger.Dbg("MutexedAction GlobalOne_{0}", mutexFullName);

			Mutex m = new Mutex(false, mutexFullName, out bool mutExists);
			bool mutexCreated = false;
			try
			{
				if (useMutex)
				{
					Logger.Info("m.WaitOne... {0} mutex_{1}", mutExists ? "created" : "opened", mutexFullName);
					try
					{
						// WaitOne has no timeout, so if another holder never releases, this call
						// blocks indefinitely.
						mutexCreated = m.WaitOne();
					}
					catch (AbandonedMutexException)
					{
						Logger.Info("MutexedAction is abandonment {0}", mutexFullName);
						// If an owner exited while holding the mutex, the wait still grants
						// ownership, and the shared view may have been left half-written.
						mutexCreated = true;
					}
				}

				// The action runs on the pool and is waited on synchronously, so the mutex is
				// released by the thread that acquired it, which ReleaseMutex requires. Exceptions
				// arrive wrapped in an AggregateException.
				Task.Run(async () => await action()).Wait();
			}
			finally
			{
				if (mutexCreated)
				{
					Logger.Info("m.ReleaseMutex... mutex_{0}", processMutexName);
					m.ReleaseMutex();
				}
			}

			// All the work is already finished here, so the returned task is always complete.
			return Task.CompletedTask;
		}

		#endregion

		#region Shared processes Mutex Mmf handling

		/// <summary>
		/// Updates expired processes by removing processes that are not running from the provided list of loaded processes.
		/// </summary>
		/// <param name="loadedProcessesList">A list of integers representing the process IDs currently loaded.</param>
		/// <remarks>
		/// <para>
		/// The first process in the list and the current process are not checked.
		/// Every other process that cannot be found by its id is removed from the list.
		/// </para>
		/// </remarks>
		private static void UpdateExpiredProcesses(ref List<int> loadedProcessesList)
		{
			// The first entry is skipped below, so the first PID in the list is never checked or
			// removed, whatever process it belongs to.
			int currentProcId = Process.GetCurrentProcess().Id;
			List<int> removeItemsList = new List<int>();
			bool startedWithoutDebugger = true;
			foreach (int procId in loadedProcessesList)
			{
				if (startedWithoutDebugger == true)
				{
					startedWithoutDebugger = false;
					continue;
				}

				if (procId != currentProcId)
				{
					try
					{
						Logger.Dbg("Getting process by id {0}", procId);
						using (Process p = Process.GetProcessById(procId))
						{
							// Throws when the process does not exist
						}
					}
					catch (Exception e)
					{
						Logger.Error(e, "No process with this Id.");
						Logger.Info("Add process to remove from the list {0}", procId);
						removeItemsList.Add(procId);
					}
				}
			}

			foreach (int procId in removeItemsList)
			{
				Logger.Info("Remove process {0} from the list", procId);
				loadedProcessesList.Remove(procId);
			}
		}

		internal delegate Task<List<int>> LoadProcessesDelegate(List<int> loadedProcessesList);

		public static async Task StartExclusiveOperationAsync(LoadProcessesDelegate loader, bool useMutex)
		{
			Logger.Warning("Set loaded processes started");

			await RunExclusiveAsync(MmfMutexName, async () =>
			{
				string mmfName = GetCommunicationChannelName();
				if (mmf == null)
				{
					Logger.Info("Open memory mapped file {0}", mmfName);
					// The mapping is cached for the life of the process, and its size is fixed by
					// whichever process creates it first.
					mmf = MemoryMappedFile.CreateOrOpen(mmfName, MmfSize);
				}
				else
				{
					Logger.Dbg("The memory mapped file {0} already open", mmfName);
				}

				Logger.Dbg("Create MemoryMappedViewStream and BinaryFormatter");
				using (MemoryMappedViewStream mmfStream = mmf.CreateViewStream())
				{
					Logger.Dbg("Memory mapped view stream length {0}", mmfStream.Length);

					// BindToType always throws, so any payload naming a type that needs binding
					// fails to deserialize; a bare int[] is read without binding, and a failure
					// leaves res null and the list empty.
					BinaryFormatter formatter = new BinaryFormatter { Binder = new PrimitiveArrayOnlyBinder() };

					int[] loadedProcesses;
					object res = null;

					// A new mapping is all zeros, and Deserialize on zeros throws, so an all-zero
					// view is read as an empty PID list instead.
					if (!IsEmpty(mmfStream))
					{
						try
						{
							Logger.Dbg("Deserialize processes from memory mapped file");
							res = formatter.Deserialize(mmfStream);
						}
						catch (Exception ioException)
						{
							Logger.Error(ioException, "Source of IOException = {source}");
						}
					}

					if (res == null)
					{
						Logger.Warning("No object from deserializer");
						loadedProcesses = Array.Empty<int>();
					}
					else
					{
						// Anything other than an int[] that still deserializes would throw an
						// InvalidCastException here, outside the catch above.
						loadedProcesses = (int[])res;
						Logger.Info("Processes from memory mapped file contains {pidsCount} records, are {pids}.", loadedProcesses.Length, loadedProcesses);
					}

					List<int> loadedPidsList = new List<int>(loadedProcesses);
					UpdateExpiredProcesses(ref loadedPidsList); // Removes processes that are no longer running

					Logger.Dbg("{proceseses}", loadedPidsList.Count);

					// The loader receives the pruned list and owns the result; returning null
					// leaves the shared file unchanged, and any list, even an empty one, replaces
					// it completely.
					List<int> changedPidsList = await loader(loadedPidsList).ConfigureAwait(false);

					if (changedPidsList == null)
					{
						Logger.Warning("Callback returned no processes");
					}
					else
					{
						Logger.Dbg("Callback returned {0} processes", changedPidsList.Count);
					}

					if (changedPidsList != null)
					{
						Logger.Info("Changed processes contain {pidsCount} records, are {pids}.", changedPidsList.Count, changedPidsList);

						int[] arrPidsToSend = changedPidsList.ToArray();
						Logger.Dbg("Clear memory mapped file {mmfName}, it has {size} bytes.", mmfStream.Length, MmfSize);
						// A freshly opened view keeps the bytes of any earlier, longer payload, so
						// the whole view is zeroed before writing; otherwise IsEmpty and
						// Deserialize would see leftover data past the new array.
						mmfStream.Seek(0, SeekOrigin.Begin); //MemoryMappedFile does not clear file with first write 
						// The zero buffer holds MmfSize bytes, but the count is the view length,
						// which can be larger because views round up to the page size; in that
						// case Write throws.
						mmfStream.Write(new byte[MmfSize], 0, (int)mmfStream.Length);
						Logger.Dbg("Clear done.");

						mmfStream.Seek(0, SeekOrigin.Begin);

						formatter.Serialize(mmfStream, arrPidsToSend);
						Logger.Info("Serialized with BinaryFormatter, stream position {0}", mmfStream.Position);
						mmfStream.Close();
					}

					formatter = null;
				}
			}, useMutex).ConfigureAwait(false);

			Logger.Warning("Set loaded processes finished");
		}

		/// <summary>
		/// Allows only primitive arrays, which are read without type binding, to be deserialized.
		/// </summary>
		private sealed class PrimitiveArrayOnlyBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				throw new SerializationException($"Unexpected type {typeName} in shared processes data.");
			}
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Scans forward until it finds a non-zero byte or reaches the end, then rewinds to the
		/// starting position, so the caller can read from the same place. On a fully zeroed view
		/// every byte is read, which for 20480 bytes means about 20K reads.
		/// </summary>
		private static bool IsEmpty(Stream s)
		{
			long originalPosition = s.Position;
			while (true)
			{
				int return_value = s.ReadByte();
				if (return_value == -1)
				{
					Logger.Dbg("IsEmpty true, will return to the postion {0}", s.Position - originalPosition);
					s.Seek(originalPosition, SeekOrigin.Begin);
					return true;
				}

				if (return_value != 0)
				{
					Logger.Dbg("IsEmpty false, read value {0}, will return to the postion {1}", return_value, s.Position - originalPosition);
					s.Seek(originalPosition, SeekOrigin.Begin);
					return false;
				}
			}
		}

		#endregion
	}
}
