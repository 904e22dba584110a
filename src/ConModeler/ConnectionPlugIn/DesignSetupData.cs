using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Setup of the design task of a connection, kept by the builder's undo/redo client
	/// (DesignSetupDataWr).
	/// </summary>
	[DataContract]
	public class DesignSetupData
	{
	}
}
