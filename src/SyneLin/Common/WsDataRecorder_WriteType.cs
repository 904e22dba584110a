namespace SyneLin.Common
{
	/// <summary>
	/// How a set of data records is written to a data contract; handed on as a value, no code here
	/// names a particular one.
	/// </summary>
	public enum WsDataRecorder_WriteType
	{
	}
}
