using System;

namespace StructuralModelTools
{
	/// <summary>The hooks of a rebar can't be made: no base vector fits the bar's direction.</summary>
	[Serializable]
	public class HooksCannotBeCreatedException : Exception
	{
		public HooksCannotBeCreatedException()
		{
		}
	}
}
