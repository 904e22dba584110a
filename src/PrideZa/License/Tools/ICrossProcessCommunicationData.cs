using System.Collections.Generic;

namespace PrideZa.License.Tools
{
	/// <summary>The shared data of the running processes, seen from this process.</summary>
	public interface ICrossProcessCommunicationData
	{
		/// <summary>True in the one process that does the periodic work for all.</summary>
		bool ThisProcessIsMaster { get; }

		/// <summary>Whether this process counts as one holding the seat.</summary>
		bool ThisProcessIsRegistered { get; set; }

		/// <summary>Names of the other registered processes, and how many applications they are.</summary>
		(IList<string> processNames, int applicationCount) GetOtherRegisteredProcessNamesByType();
	}
}
