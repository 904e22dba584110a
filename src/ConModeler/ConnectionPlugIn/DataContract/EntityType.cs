namespace ConModeler.ConnectionPlugIn.DataContract
{
	/// <summary>
	/// Kind of a connection model entity (CMEntityInfo); no kind is named by the code yet.
	/// </summary>
	public enum EntityType
	{
	}
}
