/*
 * Builds the rows and text lines that describe a reinforced section's bars for result output.
 * BuildBarEntries walks the longitudinal bar groups, keeps bars that pass HasSectionComponent
 * against the model's component list, and merges bars that SectionPairMatchVerifier matches into
 * one row with a summed count. Bars whose material is prestressing steel get a TendonResultEntry
 * carrying its prestress values. BuildStirrupLabels and BuildLoopedBarLabels turn shear
 * reinforcement into text lines, starting with a header line, and return null when no bar produced
 * a line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GALVENO.Common.Math;
using GALVENO.Common.Math.Geometry;
using GALVENO.Concrete;

using GALVENO.Concrete.ReinforcedSect;
using CI.Presenter.SceneDraw2D.ShapeModelObject;

using CI.Geometry2D;
using GALVENO.StructModel.SectionModel;
using GALVENO.StructModel.ReinforcedSectModel;
using GALVENO.StructModel.Libraries.Material;

using GALVENO.UI.Services.Concrete.ReinforcedSection;

using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ReinforcedSection;

using GALVENO.Concrete.Results;
using GALVENO.Concrete.Results.ReinfSectResults;

using GALVENO.UI.Services.Concrete.Results;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;

using GALVENO.Services.Concrete.Results;
using CI.Common.UnitConverters;

using GALVENO.Services.Results;

using App;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static partial class ReinfSectionModelPresenter
	{
		private static IList<ResultEntry> BuildBarEntries(IReinforcedSectModel refSectModel, IReinforcedSection reinfSection, IList<IReinfBarsGroupBase> longBarsGroups, SetupPresenter setuplLangPresented)
		{
			// When this flag is false, both centre coordinates are stored as 0. Note that the
			// centre's Y is passed before X in both constructors below.
			bool IsSigmPor = ProductSetup.IsSigmPorFor(setuplLangPresented);

			IList<ResultEntry> tedonsOutData = new List<ResultEntry>();

			foreach (IReinfBarsGroupBase reinfGroup in longBarsGroups)
			{
				foreach (IReinfBarBase barBase in reinfGroup.BarsList())
				{
					// A new matcher per bar: its Entry holds the candidate row that IsSameSection
					// compares against rows already collected.
					SectionPairMatchVerifier matcher = new SectionPairMatchVerifier();
					if (HasSectionComponent(barBase, refSectModel))
					{
						// Default row with count 1. It is replaced below when the bar's material
						// carries prestress data.
						matcher.Entry = new ResultEntry(
																barBase.BarArea(),
																barBase.MaterForBarRef().Name(), 1,
																IsSigmPor ? barBase.GetCentreBar().Y : 0,
																IsSigmPor ? barBase.GetCentreBar().X : 0);

						double sigm_prestres = 0;
						double sigm_prestres_pot = 0;
						// Only a material that is IMatPrestressSteel returns true, so only such
						// bars become tendon rows.
						if (TryGetPrestressValues(barBase.MaterForBarRef(), out sigm_prestres_pot, out sigm_prestres))
						{
							TendonResultEntry tendonRow = new TendonResultEntry(
																barBase.BarArea(),
																barBase.MaterForBarRef().Name(), 1,
																IsSigmPor ? barBase.GetCentreBar().Y : 0,
																IsSigmPor ? barBase.GetCentreBar().X : 0);

							ITendonBar tendonBar = barBase as ITendonBar;
							// A tendon bar that uses strands counts as its strand number, e.g. 7
							// strands gives Count 7. Any other bar counts as 1.
							tendonRow.Count = (tendonBar != null && tendonBar.UseNumberOfStrands) ? tendonBar.NumberOfStrands : 1;
							tendonRow.SigmPrestresPot = sigm_prestres_pot;
							tendonRow.SigmPrestres = sigm_prestres;
							matcher.Entry = tendonRow;
						}

						// Merging keeps the first matching row and only adds counts: two matching
						// single bars give one row with Count 2. The later bar's prestress values
						// are not copied into the kept row.
						ResultEntry existingRow = tedonsOutData.FirstOrDefault(matcher.IsSameSection);
						if (existingRow == null)
						{
							tedonsOutData.Add(matcher.Entry);
						}
						else
						{
							existingRow.Count = existingRow.Count + matcher.Entry.Count;
						}
					}
				}
			}

			return tedonsOutData;
		}

		/// <summary>
		/// Both outputs are set to 0 first, so a caller reading them after a false result gets
		/// zeros rather than stale values.
		/// </summary>
		private static bool TryGetPrestressValues(IMaterial tendonMatRef, out double sigm_prestres_pot, out double sigm_prestres)
		{
			sigm_prestres = 0;
			sigm_prestres_pot = 0;
			if(tendonMatRef is IMatPrestressSteel)
			{
				sigm_prestres = (tendonMatRef as IMatPrestressSteel).Sigm0;
				sigm_prestres_pot = (tendonMatRef as IMatPrestressSteel).Sigm0Pot;
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when at least one model component passes IsBarOfKind for this bar and the given
		/// attribute. An empty component list gives false.
		/// </summary>
		private static bool HasCssComponentMatch(IReinfBarBase reinfBar, IReinforcedSectModel refSectModel, CssCompModelAttribute conditionAtribute)
		{
			BarKindMatchFilter filter = new BarKindMatchFilter();
			filter.kind = conditionAtribute;
			filter.bar = reinfBar;
			return refSectModel.ComponentsList().Any(filter.IsBarOfKind);
		}

		/// <summary>
		/// True when any model component passes IsKind4Bar for this bar. BuildBarEntries uses this
		/// to skip bars with no matching component.
		/// </summary>
		private static bool HasSectionComponent(IReinfBarBase reinfBar, IReinforcedSectModel refSectModel)
		{
			Kind4BarFilter filter = new Kind4BarFilter();
			filter.bar = reinfBar;
			return refSectModel.ComponentsList().Any(filter.IsKind4Bar);
		}

		private static bool HasBarAttributeComponent(IReinfBarBase reinfBar, IReinforcedSectModel refSectModel)
		{
			Kind16BarFilter filter = new Kind16BarFilter();
			filter.bar = reinfBar;
			return refSectModel.ComponentsList().Any(filter.IsKind16Bar);
		}

		private static IList<string> BuildStirrupLabels(IReinforcedSectModel refSectModel, IReinforcedSection reinfSection, SetupPresenter setuplLangPresented)
		{
			// Returns null when the section is missing, has no stirrups, the model is missing, or
			// no component passes the selector. The null checks come before the members they
			// guard.
			if (reinfSection == null || reinfSection.ShearReinforcement.Stirrups.Count < 1 || refSectModel == null || !refSectModel.ComponentsList().Any(SelectorCache.Selectors.IsAttributeKindEight))
			{
				return null;
			}

			// When this is non-null, each stirrup line leaves out its own material name. When it
			// is null, the name is inserted between strings 572 and 577.
			IMatReinforcement shearReinfMatRef = GetTendonMatRef(refSectModel);

			string txt1 = ConcreteResourceText.Stirrups + StringTable.Get(598);

			IList<string> stirrupsData = new List<string>();
			// The header is added first, so the list always holds it before any stirrup lines.
			AddWrappedLines(txt1, ref stirrupsData);

			PLConverter diameterConverter = PLConverter.centimetreConverter;
			PLConverter stepConverter = PLConverter.centimetreConverter;

			bool result = false;
			foreach (IOneStirrup reinfBar in reinfSection.ShearReinforcement.Stirrups)
			{
				if (HasStirrupComponent(reinfBar, refSectModel))
				{
					IMatReinforcement mat = reinfBar.MaterForBarRef();
					// Stirrups without a material are skipped and add no line.
					if (mat != null)
					{
						string txt = char.ConvertFromUtf32(248) + (string)diameterConverter.Convert(reinfBar.Diameter, typeof(double), null, null);
						if (shearReinfMatRef == null)
						{
							txt = txt + StringTable.Get(572) + mat.Name() + StringTable.Get(577);
						}

						// The step is converted twice. The second conversion passes
						// StringTable.Get(69) as the converter parameter, so the two pieces can be
						// formatted differently.
						txt = String.Join(string.Empty, txt, StringTable.Get(551), (string)stepConverter.Convert(reinfBar.Step, typeof(double), null, null),
										StringTable.Get(447), (string)stepConverter.Convert(reinfBar.Step, typeof(double), StringTable.Get(69), null));

						AddWrappedLines(txt, ref stirrupsData);

						result = true;						

					}
				}
			}

            // A list that holds only the header is not returned: null signals that no stirrup
            // qualified.
            if (!result)
            {
                return null;
            }

			return stirrupsData;
		}


		private static IList<string> BuildLoopedBarLabels(IReinforcedSectModel refSectModel, IReinforcedSection reinfSection, SetupPresenter setuplLangPresented)
		{
			// Same guard as for stirrups, but it checks the looped bars and uses a different
			// selector.
			if (reinfSection == null || reinfSection.ShearReinforcement.LoopedBars.Count < 1 || refSectModel == null || !refSectModel.ComponentsList().Any(SelectorCache.Selectors.IsAttributeKindEightAlt))
			{
				return null;
			}

			IMatReinforcement shearReinfMatRef = GetTendonMatRef(refSectModel);

			string txt1 = ConcreteResourceText.LoopedBars + StringTable.Get(598);

			IList<string> stirrupsData = new List<string>();
			AddWrappedLines(txt1, ref stirrupsData);

			PLConverter diameterConverter = PLConverter.centimetreConverter;
			PLConverter stepConverter = PLConverter.centimetreConverter;
			CoeffConverter legsConverter = CoeffConverter.defaultConverter;

			bool result = false;
			foreach (IShearLoopedBars reinfBars in reinfSection.ShearReinforcement.LoopedBars)
			{
				// legsCount counts the matching loops in this group. legsPerBar ends up as the
				// NumberOfLegs of the last matching loop, or stays 1.
				int legsCount = 0;
				double legsPerBar = 1;
				foreach (IOneLoopedBar reinfBar in reinfBars.GetLoopeArray())
                {
					if (HasLoopedBarComponent(reinfBar, refSectModel))
					{
						legsCount++; 
						legsPerBar = reinfBar.NumberOfLegs;
					}			
				}
				if (legsCount > 0)
				{
					// The material comes from the group, not from each loop, so one name describes
					// the whole line.
					IMatReinforcement mat = reinfBars.MaterForBarRef();
					if (mat != null)
					{
						// The leading number is loops times legs, e.g. 3 matching loops of 2 legs
						// each print 6.
						string txt = (string)legsConverter.Convert(legsCount * legsPerBar, typeof(double), null, null);
						txt = txt + char.ConvertFromUtf32(248) + (string)diameterConverter.Convert(reinfBars.Diameter, typeof(double), null, null);
						if (shearReinfMatRef == null)
						{
							txt = txt + StringTable.Get(572) + mat.Name() + StringTable.Get(577);
						}

						txt = String.Join(string.Empty, txt, StringTable.Get(551), (string)stepConverter.Convert(reinfBars.Step, typeof(double), null, null),
										StringTable.Get(447), (string)stepConverter.Convert(reinfBars.Step, typeof(double), StringTable.Get(69), null));

						AddWrappedLines(txt, ref stirrupsData);

						result = true;						

					}
				}
			}

            // As with stirrups, a header-only result becomes null.
            if (!result)
            {
                return null;
            }

			return stirrupsData;
		}

		/// <summary>
		/// True when any model component passes IsStirrupKind8 for this stirrup. An empty component
		/// list gives false.
		/// </summary>
		private static bool HasStirrupComponent(IOneStirrup stirrup, IReinforcedSectModel refSectModel)
		{
			StirrupKind8Filter filter = new StirrupKind8Filter();
			filter.stirrup = stirrup;
			return refSectModel.ComponentsList().Any(filter.IsStirrupKind8);
		}
	}
}
