using PrideZa.SMemberModel;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// The state of the member design store. Its parts are replaced, never changed in place, by the
	/// reducers.
	/// </summary>
	public class SMemberState
	{
		/// <summary>The storage of the structure model.</summary>
		public ContainerStorageImmutable StructureStorage { get; set; }

		/// <summary>The results of the structure model; null while it is not solved.</summary>
		public PrideZa.Structure.Results.Results Results { get; set; }
	}
}
