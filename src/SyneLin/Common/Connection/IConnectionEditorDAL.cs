namespace SyneLin.Common.Connection
{
	public interface IConnectionEditorDAL
	{
	}
}
