using SyneLin.OpenModel.Message;

namespace PrideZa.Store.States
{
	/// <summary>What an import of a model from a BIM or CAD application gave: the messages it wrote.</summary>
	public class BimImportResult
	{
		public OpenMessages Messages { get; set; }
	}
}
