using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A member entering the connection.
	/// </summary>
	[DataContract]
	public class BeamData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>The flag the callers set and read; false (a new or read member) is active.</summary>
		[DataMember]
		public bool Deactive { get; set; }

		/// <summary>
		/// Id of the command that makes the member.
		/// </summary>
		[DataMember]
		public Guid CommandId { get; set; }

		/// <summary>
		/// Parameters of the member, as the library command of <see cref="CommandId"/> stores them.
		/// </summary>
		[DataMember]
		public SyneLin.WsLib.LibItemData Data { get; set; }

		/// <summary>
		/// Whether the member is the bearing member of the connection.
		/// </summary>
		[DataMember]
		public bool IsBearing { get; set; }

		/// <summary>The same flag as <see cref="Deactive"/>, inverted.</summary>
		public bool IsActive { get => !Deactive; set => Deactive = !value; }

		/// <summary>
		/// A new, active member on every read.
		/// </summary>
		public static BeamData Default => new BeamData { Name = string.Empty, IsActive = true };

		public static void Copy(BeamData from, BeamData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.IsActive = from.IsActive;
			to.CommandId = from.CommandId;
			to.Data = from.Data?.Clone();
			to.IsBearing = from.IsBearing;
		}
	}
}
