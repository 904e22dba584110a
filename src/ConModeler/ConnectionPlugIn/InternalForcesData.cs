using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Internal forces at the begin or end of one member of the connection in one load effect.
	/// </summary>
	[DataContract]
	public class InternalForcesData
	{
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Id of the load effect the forces belong to.
		/// </summary>
		[DataMember]
		public int LoadId { get; set; }

		/// <summary>
		/// Id of the member the forces act on.
		/// </summary>
		[DataMember]
		public int BeamId { get; set; }

		/// <summary>
		/// Whether the forces act at the begin of the member, else at its end.
		/// </summary>
		[DataMember]
		public bool IsBegin { get; set; }

		[DataMember]
		public double N { get; set; }

		[DataMember]
		public double Vy { get; set; }

		[DataMember]
		public double Vz { get; set; }

		[DataMember]
		public double Mx { get; set; }

		[DataMember]
		public double My { get; set; }

		[DataMember]
		public double Mz { get; set; }

		public static void Copy(InternalForcesData from, InternalForcesData to)
		{
			to.Id = from.Id;
			to.LoadId = from.LoadId;
			to.BeamId = from.BeamId;
			to.IsBegin = from.IsBegin;
			to.N = from.N;
			to.Vy = from.Vy;
			to.Vz = from.Vz;
			to.Mx = from.Mx;
			to.My = from.My;
			to.Mz = from.Mz;
		}
	}
}
