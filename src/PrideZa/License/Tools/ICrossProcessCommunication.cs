using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>Coordinates the licence work of the programs running for the same user.</summary>
	public interface ICrossProcessCommunication
	{
		/// <summary>Runs <paramref name="action"/> with the shared data of the running processes, locked across processes when <paramref name="useLock"/>.</summary>
		Task CommunicateAsync(Func<ICrossProcessCommunicationData, Task> action, bool useLock = true);

		/// <summary>Runs <paramref name="action"/> while holding the seat mutex shared by the processes, when <paramref name="useLock"/>.</summary>
		Task WithSeatMutexAsync(Func<Task> action, bool useLock = true);

		/// <summary>Runs <paramref name="action"/> while holding the sign-in mutex shared by the processes; <paramref name="reportUnauthorized"/> tells the other processes when it fails for an unauthorized user.</summary>
		Task WithAuthMutexAsync(Func<Task> action, bool reportUnauthorized = false);

		/// <summary>Tells the other processes that the licence changed.</summary>
		void SendLicenseChangedBroadCast();
	}
}
