/*
 * Defines an internal attribute whose constructor takes one string and keeps nothing from it.
 */
using System;

namespace PrideZa.Structure
{
	internal class AssemblyInfoAttribute : Attribute
	{
		#region Constructor
		
		public AssemblyInfoAttribute(String str)
		{}

		#endregion

	}
}
