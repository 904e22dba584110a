using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// An operation of the connection: which command made it and whether it is applied.
	/// </summary>
	[DataContract]
	public class OpCommandData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Id of the command the operation runs.
		/// </summary>
		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public bool IsActive { get; set; }

		/// <summary>
		/// Whether the operation came in with an imported model.
		/// </summary>
		[DataMember]
		public bool Imported { get; set; }

		/// <summary>
		/// Parameters of the operation, as the library command of <see cref="CommandId"/> stores them.
		/// </summary>
		[DataMember]
		public SyneLin.WsLib.LibItemData Data { get; set; }

		/// <summary>
		/// A new, active operation on every read.
		/// </summary>
		public static OpCommandData Default => new OpCommandData { Name = string.Empty, IsActive = true };

		public static void Copy(OpCommandData from, OpCommandData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.CommandId = from.CommandId;
			to.IsActive = from.IsActive;
			to.Imported = from.Imported;
			to.Data = from.Data?.Clone();
		}
	}
}
