namespace SyneLin.Connections.Tools
{
	public interface IComponentWeld
	{
		bool IsHidden();

		double SizeColdLength();
	}
}
