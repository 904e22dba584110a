using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A load effect acting on the connection: the Ids of its internal forces.
	/// </summary>
	[DataContract]
	public class LoadEffectData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public ePurpose Purpose { get; set; }

		/// <summary>
		/// Ids of the internal forces (InternalForcesData) of the load effect.
		/// </summary>
		[DataMember]
		public List<int> InternalForces { get; set; } = new List<int>();

		/// <summary>
		/// False for a load effect left out of the calculation and the report; true when data
		/// without the flag is read.
		/// </summary>
		[DataMember]
		public bool IsActive { get; set; } = true;

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context) => IsActive = true;

		/// <summary>
		/// A new, empty load effect on every read.
		/// </summary>
		public static LoadEffectData Default => new LoadEffectData { Name = string.Empty, Description = string.Empty };

		/// <summary>
		/// Copies the values of <paramref name="from"/> into <paramref name="to"/>; the list of force
		/// Ids is copied, not shared.
		/// </summary>
		public static void Copy(LoadEffectData from, LoadEffectData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.Description = from.Description;
			to.Purpose = from.Purpose;
			to.IsActive = from.IsActive;
			to.InternalForces = from.InternalForces == null ? new List<int>() : new List<int>(from.InternalForces);
		}
	}
}
