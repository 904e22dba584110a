using GALVENO.StructModel.CodeEditions;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The part of a connection header that depends on its design code: the editions of the codes
	/// the connection is checked by.
	/// </summary>
	public class ConnectionHeaderDataCodeBase
	{
		public ConnectionHeaderDataCodeBase(CodeEditionData codeEditionData)
		{
			CodeEditionData = codeEditionData;
		}

		public CodeEditionData CodeEditionData { get; }

		/// <summary>
		/// Name of the steel code edition; empty when there is none.
		/// </summary>
		public string GetCodeEditionName()
		{
			return CodeEditionData?.SteelEdition?.Name ?? string.Empty;
		}
	}
}
