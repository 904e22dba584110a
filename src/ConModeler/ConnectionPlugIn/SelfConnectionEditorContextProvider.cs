/*
 * Holds a connection data contract, a connection model and a rounding preference, and acts as both
 * the context provider and the context itself, so the provider hands out this same instance.
 * Whatever DataWs or ConnectionModel are set to later is seen by every holder of that context.
 * Rounding is fixed at construction and defaults to e2.
 */
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;

using CI.ApplicationSettings.PreDesign;

namespace ConModeler.ConnectionPlugIn
{
	/*
	 *	Class implementing IConnectionEditorContext members: DataWs, ConnectionModel and Rounding
	 */
	public class SelfConnectionEditorContextProvider : IConnectionEditorContextProvider, IConnectionEditorContext
	{
		private ConnectionDataContract myData;

		private IConnectionModel myModel;

		private PreferredRounding myRounding;

		public SelfConnectionEditorContextProvider(ConnectionDataContract wsData, IConnectionModel model, PreferredRounding rounding = PreferredRounding.e2)
		{
			myData = wsData;
			myModel = model;
			myRounding = rounding;
		}

		/// <summary>
		/// Explicit interface implementation, so ActualContext is reachable only through an
		/// IConnectionEditorContextProvider reference, never on the class type itself.
		/// </summary>
		IConnectionEditorContext IConnectionEditorContextProvider.ActualContext { get { return this; } }

		public ConnectionDataContract DataWs
		{
			get { return myData; }
			set { myData = value; }
		}

		public IConnectionModel ConnectionModel
		{
			get { return myModel; }
			set { myModel = value; }
		}

		public PreferredRounding Rounding { get { return myRounding; } }
	}
}
