/*
 * Builds cross sections for circular, rectangular and angled parametric profiles. All three
 * builders follow the same path: create a section, stamp it with the next value of the shared
 * nextParameterId counter, attach the material and profile item, then read numbered parameters
 * from paramProfile by index. Each read value is scaled by 0.001 and passed to
 * DefaultHolder109.Execute. Height and thickness also go back to the caller through the ref
 * arguments.
 */
using System.Collections;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using Singletons;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Subtype value that selects the five-parameter, single-thickness branch in the circular
		/// builder; every other circular subtype takes the seven-parameter branch.
		/// </summary>
		private const int BasicCircularSubType = 22001;

		/// <summary>
		/// Two parameter layouts are handled, chosen by subType. The caller receives height and
		/// thickness even though the section is returned as well.
		/// </summary>
		private CrossSection BuildCircularCrossSection(LibraryProfileItem profileItem, Hashtable parameters, Material material, ParametricProfileItem paramProfile, ProfileItem.ProfileItemSubTypeEnum subType, ref double thickness, ref double height)
		{
			//prepare parameter
			var crossSection = SingletonHolder0534.Execute();
			// The post-increment passes the current counter value and then advances the field, so
			// sections built one after another by any of the three builders get distinct values,
			// for example 5, then 6.
			SignalBravo.Invoke(crossSection, nextParameterId++);
			InstanceHolder080.Invoke(crossSection, SingletonHolder0303.Execute(material));
			InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));
			var section = crossSection;
			// The enum is cast to int so it can be compared against the numeric constant.
			if ((int)subType == BasicCircularSubType)
			{
				// The as cast gives null instead of throwing when the item at an index is not a
				// ProfileItemParameter.
				var parameter0 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 0) as ProfileItemParameter;
				var parameter1 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 1) as ProfileItemParameter;
				var parameter2 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 2) as ProfileItemParameter;
				var parameter3 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 3) as ProfileItemParameter;
				var parameter4 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 4) as ProfileItemParameter;
				// Index 0 is the height and index 3 the only thickness; for example, a stored 300
				// becomes 0.3.
				height = InstanceHolder43.Invoke(parameter0) * 0.001;
				var firstDimension = InstanceHolder43.Invoke(parameter1) * 0.001;
				var secondDimension = InstanceHolder43.Invoke(parameter2) * 0.001;
				thickness = InstanceHolder43.Invoke(parameter3) * 0.001;
				InstanceHolder43.Invoke(parameter4);
				// The argument order is height, thickness, first dimension, second dimension,
				// which differs from the order the indices are read, so keep the mapping when
				// editing.
				DefaultHolder109.Execute(section, height, thickness, firstDimension, secondDimension);
			}
			else
			{
				// This layout reads indices 0 to 6 and has two thickness values, at indices 3 and
				// 5.
				var parameter0 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 0) as ProfileItemParameter;
				var parameter1 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 1) as ProfileItemParameter;
				var parameter2 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 2) as ProfileItemParameter;
				var parameter3 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 3) as ProfileItemParameter;
				var parameter4 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 4) as ProfileItemParameter;
				var parameter5 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 5) as ProfileItemParameter;
				var parameter6 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 6) as ProfileItemParameter;
				height = InstanceHolder43.Invoke(parameter0) * 0.001;
				var firstDimension = InstanceHolder43.Invoke(parameter1) * 0.001;
				var secondDimension = InstanceHolder43.Invoke(parameter2) * 0.001;
				var firstThickness = InstanceHolder43.Invoke(parameter3) * 0.001;
				InstanceHolder43.Invoke(parameter4);
				var secondThickness = InstanceHolder43.Invoke(parameter5) * 0.001;
				InstanceHolder43.Invoke(parameter6);
				// The two thicknesses are combined into the single thickness handed to the section
				// and returned to the caller, with the second thickness passed first.
				thickness = AngleCalculator.Execute(secondThickness, firstThickness);
				DefaultHolder109.Execute(section, height, thickness, firstDimension, secondDimension);
			}
			return section;
		}

		/// <summary>
		/// Reads indices 0 to 8. Only indices 0 to 3 feed the section, and subType does not change
		/// the layout.
		/// </summary>
		private CrossSection BuildRectangularCrossSection(LibraryProfileItem profileItem, Hashtable parameters, Material material, ParametricProfileItem paramProfile, ProfileItem.ProfileItemSubTypeEnum subType, ref double thickness, ref double height)
		{
			//prepare parameter
			var crossSection = SingletonHolder0534.Execute();
			SignalBravo.Invoke(crossSection, nextParameterId++);
			InstanceHolder080.Invoke(crossSection, SingletonHolder0303.Execute(material));
			InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));
			var parameter0 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 0) as ProfileItemParameter;
			var parameter1 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 1) as ProfileItemParameter;
			var parameter2 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 2) as ProfileItemParameter;
			var parameter3 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 3) as ProfileItemParameter;
			var parameter4 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 4) as ProfileItemParameter;
			var parameter5 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 5) as ProfileItemParameter;
			var parameter6 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 6) as ProfileItemParameter;
			var parameter7 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 7) as ProfileItemParameter;
			var parameter8 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 8) as ProfileItemParameter;
			// Height comes from index 0, the two dimensions from indices 1 and 2, and the
			// thickness directly from index 3.
			height = InstanceHolder43.Invoke(parameter0) * 0.001;
			var firstDimension = InstanceHolder43.Invoke(parameter1) * 0.001;
			var secondDimension = InstanceHolder43.Invoke(parameter2) * 0.001;
			thickness = InstanceHolder43.Invoke(parameter3) * 0.001;
			InstanceHolder43.Invoke(parameter4);
			InstanceHolder43.Invoke(parameter5);
			InstanceHolder43.Invoke(parameter6);
			InstanceHolder43.Invoke(parameter7);
			InstanceHolder43.Invoke(parameter8);
			// Uses the same argument order as the circular builder.
			DefaultHolder109.Execute(crossSection, height, thickness, firstDimension, secondDimension);
			return crossSection;
		}

		/// <summary>
		/// Reads indices 0 to 9, with two separate thickness values at indices 3 and 4.
		/// </summary>
		private CrossSection BuildAngledCrossSection(LibraryProfileItem profileItem, Hashtable parameters, Material material, ParametricProfileItem paramProfile, ProfileItem.ProfileItemSubTypeEnum subType, ref double thickness, ref double height)
		{
			//prepare parameter
			var crossSection = SingletonHolder0534.Execute();
			SignalBravo.Invoke(crossSection, nextParameterId++);
			InstanceHolder080.Invoke(crossSection, SingletonHolder0303.Execute(material));
			InstanceHolder62.Invoke(crossSection, SignalYankee.Invoke(profileItem));
			var parameter0 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 0) as ProfileItemParameter;
			var parameter1 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 1) as ProfileItemParameter;
			var parameter2 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 2) as ProfileItemParameter;
			var parameter3 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 3) as ProfileItemParameter;
			var parameter4 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 4) as ProfileItemParameter;
			var parameter5 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 5) as ProfileItemParameter;
			var parameter6 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 6) as ProfileItemParameter;
			var parameter7 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 7) as ProfileItemParameter;
			var parameter8 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 8) as ProfileItemParameter;
			var parameter9 = SentinelAlpha.Invoke(Sentinel62.Invoke(paramProfile), 9) as ProfileItemParameter;
			// Every value that is kept is scaled by 0.001 before use, the same as in the other
			// builders.
			height = InstanceHolder43.Invoke(parameter0) * 0.001;
			var firstDimension = InstanceHolder43.Invoke(parameter1) * 0.001;
			var secondDimension = InstanceHolder43.Invoke(parameter2) * 0.001;
			var firstThickness = InstanceHolder43.Invoke(parameter3) * 0.001;
			var secondThickness = InstanceHolder43.Invoke(parameter4) * 0.001;
			InstanceHolder43.Invoke(parameter5);
			InstanceHolder43.Invoke(parameter6);
			InstanceHolder43.Invoke(parameter7);
			InstanceHolder43.Invoke(parameter8);
			InstanceHolder43.Invoke(parameter9);
			// As in the circular builder's second branch, the second thickness is passed first;
			// the result is both written to the ref thickness and given to the section.
			thickness = AngleCalculator.Execute(secondThickness, firstThickness);
			DefaultHolder109.Execute(crossSection, height, thickness, firstDimension, secondDimension);
			return crossSection;
		}
	}
}
