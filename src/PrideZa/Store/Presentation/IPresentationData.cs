using CI.DataModel;

namespace PrideZa.Store.Presentation
{
	/// <summary>
	/// What the tasks building the 3D scene of the connection project read: the storage of the
	/// project's model (its design members, connection points, ...).
	/// </summary>
	public interface IPresentationData
	{
		/// <summary>The storage of the model shown; null while no model is open.</summary>
		IContainerStorage GetContainerStorage();
	}
}
