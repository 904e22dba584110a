using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Setup of the geometry task of a connection, kept by the plug-in connection data's undo/redo
	/// client (GeometrySetupDataWr).
	/// </summary>
	[DataContract]
	public class GeometrySetupData
	{
	}
}
