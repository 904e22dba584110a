using System;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// Model item part of the bolted plate view: it is identified and named by its plate.
	/// </summary>
	public partial class BoltedPlateVM
	{
		public Guid ContainerID => Guid.Empty;

		public int Id
		{
			get => BoltedPlate.Id;
			set => BoltedPlate.Id = value;
		}

		public string Name
		{
			get => BoltedPlate.Name;
			set => BoltedPlate.Name = value;
		}

		public void Modify() { }

		public void NotifyAllChanges() { }

		/// <summary>Orders the plates by their Id.</summary>
		public int CompareTo(object obj) => obj is BoltedPlateVM other ? Id.CompareTo(other.Id) : 1;
	}
}
