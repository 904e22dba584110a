using System;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// A load case with the age of the concrete at which it acts; a new one takes the age that its
	/// load case type gives.
	/// </summary>
	[Obsolete]
	public class LoadCaseAge : ILoadCaseAge
	{
		public LoadCaseAge(ILoadCase loadCase)
		{
			LoadCase = loadCase;
			SetAgeByType();
		}

		public ILoadCase LoadCase { get; set; }

		public TimeAxisAge Age { get; set; }

		/// <summary>Permanent loads and construction weights act from tg0, the other loads from tq.</summary>
		public void SetAgeByType()
		{
			switch (LoadCase.LoadType)
			{
				case LoadCaseType.Permanent:
				case LoadCaseType.WeightsForConstruction:
					Age = TimeAxisAge.tg0;
					break;
				default:
					Age = TimeAxisAge.tq;
					break;
			}
		}
	}
}
