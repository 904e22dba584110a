namespace PrideZa.Connections.PresentationLogic.CheckTables
{
	/// <summary>
	/// Symbol of a check table column: the main symbol and its subscript.
	/// </summary>
	public class HeaderSymbol
	{
		public HeaderSymbol(string mainSymbol, string subscript)
		{
			MainSymbol = mainSymbol;
			Subscript = subscript;
		}

		public string MainSymbol { get; }

		public string Subscript { get; }
	}
}
