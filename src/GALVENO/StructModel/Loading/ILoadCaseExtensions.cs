using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
	public static class ILoadCaseExtensions
	{
		/// <summary>
		/// The point loads on lines of the load case: those of a structure load case, none for a
		/// load case that holds only loads on lines and surfaces.
		/// </summary>
		public static IList<IPointLoadOnLine> GetPointLoadOnLine(this ILoadCase loadCase)
		{
			if (loadCase is IStructureLoadCase structureLoadCase)
			{
				return structureLoadCase.GetPointLoadsOnLine();
			}

			return new List<IPointLoadOnLine>();
		}
	}
}
