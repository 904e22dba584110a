using System.Windows;
using PrideZa.Diagnostics;

namespace StructuralModelTools
{
	/// <summary>
	/// XmlLine
	/// </summary>
	public struct XmlLine
	{
		/// <summary>
		/// IdeLine
		/// </summary>
		public int IdeLine;
		/// <summary>
		/// IdeStartNode
		/// </summary>
		public int IdeStartNode;
		/// <summary>
		/// LineType
		/// </summary>
		public int LineType;
	}

	/// <summary>
	/// Local or principle
	/// </summary>
	public enum LocalPrinciple
	{
		/// <summary>
		/// Local
		/// </summary>
		local,
		/// <summary>
		/// principle
		/// </summary>
		principle
	};
}
