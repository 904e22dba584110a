using PrideZa.Store.States;
using Redux;
using SyneLin.OpenModel.Message;

namespace PrideZa.Store.Actions
{
	/// <summary>Base of the actions that bring a model in from a BIM or CAD application.</summary>
	public abstract class BimAction : IAction
	{
		protected BimAction(BimImportResult result, bool isCad)
		{
			Result = result;
			IsCad = isCad;
		}

		public BimImportResult Result { get; }

		/// <summary>True when the model comes from a CAD application.</summary>
		public bool IsCad { get; }

		/// <summary>The messages of the import, null when there was no result.</summary>
		public OpenMessages Messages => Result?.Messages;
	}
}
