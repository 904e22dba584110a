using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using PrideZa.ConnectionChecks.Service.PDesign;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Selection of the auto design strategy
	/// </summary>
	public interface IAutoDesignSelection
	{
		/// <summary>
		/// Picks a strategy from settings, input and the object given by GetInstanceForAutoDesign.
		/// </summary>
		IAutoDesignStrategy GetStrategy(IAutoDesignSettings autoDesignSettings, IAutoDesignInput autoDesignInput, object dataForAutoDesign);

		/// <summary>
		/// Returns the object that GetStrategy takes as its design data.
		/// </summary>
		object GetInstanceForAutoDesign(IConnectionModel connectionModel, int operationId);
	}

	/// <summary>
	/// Selection of the pre-design strategy
	/// </summary>
	public interface IPDSelection
	{
		/// <summary>
		/// dataForPreDesign is the object returned by GetInstanceForPreDesign.
		/// </summary>
		IPDStrategy GetStrategy(IPDSettings pDSettings, object dataForPreDesign);

		object GetInstanceForPreDesign(IConnectionModel connectionModel, int operationId);
	}
}
