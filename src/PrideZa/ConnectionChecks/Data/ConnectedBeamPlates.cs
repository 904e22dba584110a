using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PrideZa.ConnectionChecks.Data
{
	/// <summary>
	/// Data contract for connected beam and plates transaction
	/// </summary>
	[Serializable]
	[DataContract]
	public class ConnectedBeamPlates
	{
		/// <summary>
		/// Unique id of beam
		/// </summary>
		[DataMember]
		public int UniqueId { get; set; }

		/// <summary>
		/// Name of beam
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Unique id of plate
		/// </summary>
		[DataMember]
		public IList<int> PlatesUids { get; set; }
	}
}
