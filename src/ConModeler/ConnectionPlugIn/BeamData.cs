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

		[DataMember]
		public bool IsActive { get; set; }

		/// <summary>The same flag as <see cref="IsActive"/>, inverted.</summary>
		public bool Deactive { get => !IsActive; set => IsActive = !value; }

		/// <summary>
		/// A new, active member on every read.
		/// </summary>
		public static BeamData Default => new BeamData { Name = string.Empty, IsActive = true };

		public static void Copy(BeamData from, BeamData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.IsActive = from.IsActive;
		}
	}
}
