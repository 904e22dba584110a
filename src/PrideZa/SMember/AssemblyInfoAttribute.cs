using System;

namespace PrideZa.SMember
{
	/// <summary>
	/// Marker attribute; its constructor ignores the string it is given.
	/// </summary>
	class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str) { }
	}
}
