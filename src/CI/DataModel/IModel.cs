namespace CI.DataModel
{
	/// <summary>The model a service builds from its input and works on.</summary>
	public interface IModel
	{
	}
}
