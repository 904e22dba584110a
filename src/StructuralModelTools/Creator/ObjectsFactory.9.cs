/*
 * Turns cross-section parameter records into cross sections through a CssFactory, and keeps
 * per-instance registries of type-keyed callbacks. Most cross-section converters try a subtype
 * name from the OpenModel first and fall back to explicit dimensions read from numbered double
 * slots. Mirror flags come from two boolean slots and default to false when absent. The material
 * converters cast the incoming object to one material class and report whether its received
 * parameters updated. Callbacks enter the three dictionaries through the protected Add methods,
 * one entry per Type.
 */
using CI.BasicTypes;
using CI.Common;
using CI.Derivation;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading.Conditions;
using CI.Loading.Infos;
using CI.Loading.Loads;
using CI.Loading.VaryingLoad;
using CI.ReinforcedSection;
using CI.ReinforcedSection.Configuration;
using CI.ReinforcedSection.Material;
using CI.ReinforcedSection.Reinforcement;
using GALVENO.StructModel;
using GALVENO.StructModel.BasicOperations;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Helpers;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loads;
using GALVENO.StructModel.Openings;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using CI.StructuralElements.Config;
using CI.StructuralElements.Connection;
using CI.StructuralElements.Connection.Node;
using CI.StructuralElements.Params;
using CI.StructuralElements.Weld;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using LanguageExt;
using LanguageExt.UnsafeValueAccess;
using StructuralModelTools.Creator.AssignCreator.Support;
using StructuralModelTools.Creator.AssignCreator.Support.Internal;
using StructuralModelTools.Creator.Common;
using System;
using System.Collections.Generic;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Per-instance map from a Type to its creator callback; keyed by Type equality, so a
		/// derived type needs its own entry.
		/// </summary>
		private readonly IDictionary<Type, UserCreatorFunc> userCreators = new Dictionary<Type, UserCreatorFunc>();

		/// <summary>
		/// Per-instance map from a Type to its conversion callback; a Dictionary holds one callback
		/// per Type.
		/// </summary>
		private readonly IDictionary<Type, UserConversionFunc> userConversions = new Dictionary<Type, UserConversionFunc>();

		/// <summary>
		/// Per-instance map from a Type to its data-check callback, filled through AddCheckData.
		/// </summary>
		private readonly IDictionary<Type, CheckDataFunc> checkData = new Dictionary<Type, CheckDataFunc>();

		/// <summary>
		/// Builds a Box2I section either from a named subtype plus the double_12 value, or from
		/// seven dimension slots when no name is found.
		/// </summary>
		private static ICrossSection ConvertBox2I(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			string subtypeName;
			// A successful name lookup wins and the dimension slots are not read at all.
			if (openObj1.GetParameterString(openModel, out subtypeName))
			{
				return myCssFactory.CreateBox2I(material, subtypeName, openObj1.GetParameterDouble(CrossSectionParameter.double_12), System.Guid.Empty, GetMirrorY(openObj1));
			}
			double parameterDouble = openObj1.GetParameterDouble(CrossSectionParameter.double_1);
			double parameterDouble2 = openObj1.GetParameterDouble(CrossSectionParameter.double_2);
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_10);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_3);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_4);
			double parameterDouble6 = openObj1.GetParameterDouble(CrossSectionParameter.double_5);
			double parameterDouble7 = openObj1.GetParameterDouble(CrossSectionParameter.double_18);
			// Arguments are passed in a different order from the reads: double_2 goes before
			// double_1, and double_5 before double_4. Reordering the locals changes the geometry.
			return myCssFactory.CreateBox2I(parameterDouble2, parameterDouble, parameterDouble3, parameterDouble4, parameterDouble6, parameterDouble5, parameterDouble7, material, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Reads seven dimension slots and the only-number flag, and always builds from dimensions.
		/// No subtype-name path exists here.
		/// </summary>
		private static ICrossSection ConvertBoxWeb(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double parameterDouble = openObj1.GetParameterDouble(CrossSectionParameter.double_11);
			double parameterDouble2 = openObj1.GetParameterDouble(CrossSectionParameter.double_7);
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_37);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_8);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_9);
			double parameterDouble6 = openObj1.GetParameterDouble(CrossSectionParameter.double_57);
			double parameterDouble7 = openObj1.GetParameterDouble(CrossSectionParameter.double_10);
			bool isOnlyNumber = openObj1.GetIsOnlyNumber();
			// Factory order is double_9, double_8, double_7, double_11, double_37, double_10,
			// double_57, then isOnlyNumber and the Y mirror flag.
			return myCssFactory.CreateBoxWeb(material, parameterDouble5, parameterDouble4, parameterDouble2, parameterDouble, parameterDouble3, parameterDouble7, parameterDouble6, isOnlyNumber, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Builds a box-flange section from dimensions only. The factory order is double_9,
		/// double_8, double_7, double_11, double_37, double_10, double_22.
		/// </summary>
		private static ICrossSection ConvertBoxFl(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double parameterDouble = openObj1.GetParameterDouble(CrossSectionParameter.double_9);
			double parameterDouble2 = openObj1.GetParameterDouble(CrossSectionParameter.double_7);
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_37);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_22);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_10);
			double parameterDouble6 = openObj1.GetParameterDouble(CrossSectionParameter.double_8);
			double parameterDouble7 = openObj1.GetParameterDouble(CrossSectionParameter.double_11);
			return myCssFactory.CreateBoxFlange(material, parameterDouble, parameterDouble6, parameterDouble2, parameterDouble7, parameterDouble3, parameterDouble5, parameterDouble4, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Builds a parallel-flange U section from seven dimension slots, double_13 to double_20,
		/// and uses the Z mirror flag rather than the Y one used by the box converters.
		/// </summary>
		private static ICrossSection ConvertRolledUPar(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			double parameterDouble = openObj1.GetParameterDouble(CrossSectionParameter.double_13);
			double parameterDouble2 = openObj1.GetParameterDouble(CrossSectionParameter.double_19);
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_14);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_15);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_16);
			double parameterDouble6 = openObj1.GetParameterDouble(CrossSectionParameter.double_17);
			double parameterDouble7 = openObj1.GetParameterDouble(CrossSectionParameter.double_20);
			bool mirrorZ = GetMirrorZ(openObj1);
			// The trailing -1 is passed through as the factory's last argument.
			ICrossSection crossSection = myCssFactory.CreateRolledUParallel(parameterDouble, parameterDouble2, parameterDouble3, parameterDouble4, parameterDouble5, parameterDouble6, parameterDouble7, mirrorZ, material, -1);
			// Set after creation, so the returned section reports u_parallel whatever type the
			// factory assigned.
			crossSection.CrossSectionType = CrossSectionType.u_parallel;
			return crossSection;
		}

		/// <summary>
		/// Supports only the named-subtype path and passes double_21 with the only-number and Y
		/// mirror flags.
		/// </summary>
		private static ICrossSection ConvertRolledTI(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			string subtypeName;
			if (openObj1.GetParameterString(openModel, out subtypeName))
			{
				double parameterDouble = openObj1.GetParameterDouble(CrossSectionParameter.double_21);
				bool isOnlyNumber = openObj1.GetIsOnlyNumber();
				return myCssFactory.CreateRolledTI(material, subtypeName, parameterDouble, isOnlyNumber, GetMirrorY(openObj1));
			}
			// Without a subtype name the result is null, so callers must handle a missing section.
			return null;
		}

		/// <summary>
		/// The double_12 value, the boolean and the only-number flag are read before branching, so
		/// both the named and the dimension path share them.
		/// </summary>
		private static ICrossSection ConvertRolledDoubleLu(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			string subtypeName;
			// Missing double_12 becomes 0.0 instead of an error.
			double parameterDouble = openObj1.GetParameterDoubleOption(CrossSectionParameter.double_12).IfNone(0.0);
			// Falls back in two steps. bool_2 is used if present, otherwise
			// GetAlternativeBoolParameter, and false if both are None.
			bool parameterBool = OptionExtension.Otherwise(openObj1.GetParameterBool(CrossSectionParameter.bool_2), () => GetAlternativeBoolParameter(openObj1)).IfNone(false);
			bool isOnlyNumber = openObj1.GetIsOnlyNumber();
			// Takes the named path when a subtype name resolves. Otherwise it reads double_21,
			// double_6 and double_25.
			if (openObj1.GetParameterString(openModel, out subtypeName))
			{
				return myCssFactory.CreateRolledDoubleLu(material, subtypeName, parameterDouble, parameterBool, isOnlyNumber, System.Guid.Empty, GetMirrorY(openObj1));
			}
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_21);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_6);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_25);
			// Passes double_6 before double_21, then two fixed zeros, so only three measured
			// dimensions reach the factory.
			return myCssFactory.CreateRolledDoubleLu(material, parameterDouble4, parameterDouble3, parameterDouble5, 0.0, 0.0, parameterDouble, parameterBool, isOnlyNumber, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Same shape as ConvertRolledDoubleLu, with the same slots, defaults and fallback, but
		/// calls CreateRolledDoubleLt.
		/// </summary>
		private static ICrossSection ConvertRolledDoubleLt(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			string subtypeName;
			double parameterDouble = openObj1.GetParameterDoubleOption(CrossSectionParameter.double_12).IfNone(0.0);
			bool parameterBool = OptionExtension.Otherwise(openObj1.GetParameterBool(CrossSectionParameter.bool_2), () => GetAlternativeBoolParameter(openObj1)).IfNone(false);
			bool isOnlyNumber = openObj1.GetIsOnlyNumber();
			if (openObj1.GetParameterString(openModel, out subtypeName))
			{
				return myCssFactory.CreateRolledDoubleLt(material, subtypeName, parameterDouble, parameterBool, isOnlyNumber, System.Guid.Empty, GetMirrorY(openObj1));
			}
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_21);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_6);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_25);
			return myCssFactory.CreateRolledDoubleLt(material, parameterDouble4, parameterDouble3, parameterDouble5, 0.0, 0.0, parameterDouble, parameterBool, isOnlyNumber, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Shares the optional double_12 (default 0.0) between paths. Unlike the L variants it
		/// reads no boolean and no only-number flag.
		/// </summary>
		private static ICrossSection ConvertRolledDoubleUc(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			string subtypeName;
			double parameterDouble = openObj1.GetParameterDoubleOption(CrossSectionParameter.double_12).IfNone(0.0);
			if (openObj1.GetParameterString(openModel, out subtypeName))
			{
				return myCssFactory.CreateRolledDoubleUc(material, subtypeName, parameterDouble, System.Guid.Empty, GetMirrorY(openObj1));
			}
			double parameterDouble2 = openObj1.GetParameterDouble(CrossSectionParameter.double_21);
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_28);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_26);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_27);
			// Dimension order is double_28, double_21, double_26, double_27, followed by three
			// fixed zeros and the double_12 value.
			return myCssFactory.CreateRolledDoubleUc(material, parameterDouble3, parameterDouble2, parameterDouble4, parameterDouble5, 0.0, 0.0, 0.0, parameterDouble, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Mirrors ConvertRolledDoubleUc slot for slot but calls CreateRolledDoubleUo.
		/// </summary>
		private static ICrossSection ConvertRolledDoubleUo(OpenModel openModel, CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
		{
			string subtypeName;
			double parameterDouble = openObj1.GetParameterDoubleOption(CrossSectionParameter.double_12).IfNone(0.0);
			if (openObj1.GetParameterString(openModel, out subtypeName))
			{
				return myCssFactory.CreateRolledDoubleUo(material, subtypeName, parameterDouble, System.Guid.Empty, GetMirrorY(openObj1));
			}
			double parameterDouble2 = openObj1.GetParameterDouble(CrossSectionParameter.double_21);
			double parameterDouble3 = openObj1.GetParameterDouble(CrossSectionParameter.double_28);
			double parameterDouble4 = openObj1.GetParameterDouble(CrossSectionParameter.double_26);
			double parameterDouble5 = openObj1.GetParameterDouble(CrossSectionParameter.double_27);
			return myCssFactory.CreateRolledDoubleUo(material, parameterDouble3, parameterDouble2, parameterDouble4, parameterDouble5, 0.0, 0.0, 0.0, parameterDouble, GetMirrorY(openObj1));
		}

		/// <summary>
		/// Looks the name up in the MPRL storage, restricted to cross-section parameter containers.
		/// Then it asks the found element to build the section with the given material and factory.
		/// </summary>
		private static ICrossSection CreateCrossSectionByName(SyneLin.MprlModel.IStorage mprl, CssFactory myCssFactory, GALVENO.StructModel.Libraries.Material.IMaterial material, CrossSectionParameter crossSectionParameter, string cssName)
		{
			SyneLin.MprlModel.MprlFilter mprlFilter = new SyneLin.MprlModel.MprlFilter();
			mprlFilter.ContainerType = SyneLin.MprlModel.TableContainerType.CrossSectionParameter;
			SyneLin.MprlModel.IMprlFilter filter = mprlFilter;
			// A name not found in the filtered storage yields null rather than an exception.
			SyneLin.MprlModel.IMprlElementHeader element = mprl.SearchElement(filter, cssName);
			if (element == null)
			{
				return null;
			}
			// The header alone does not build a section. The full element must also be loadable,
			// or null is returned.
			SyneLin.MprlModel.IMprlElement mprlElement = mprl.GetMprlElement(element);
			if (mprlElement == null)
			{
				return null;
			}

			bool isOnlyNumber = crossSectionParameter.GetIsOnlyNumber();
			// The element receives the Z mirror flag. The Y flag is not passed on this path.
			bool isMirrow = GetMirrorZ(crossSectionParameter);
			ICrossSection crossSection = mprlElement.GetCrossSection(material, myCssFactory, isOnlyNumber, isMirrow);
			if (crossSection == null)
			{
				return null;
			}
			return crossSection;
		}

		private static bool ConvertCrossSectionParameter(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			return true;
		}

		/// <summary>
		/// Reads bool_3 and treats an absent value as false, so records without the flag build
		/// unmirrored.
		/// </summary>
		private static bool GetMirrorY(CrossSectionParameter css)
		{
			return css.GetParameterBool(CrossSectionParameter.bool_3).IfNone(false);
		}

		/// <summary>
		/// Reads bool_4 with the same false default.
		/// </summary>
		private static bool GetMirrorZ(CrossSectionParameter css)
		{
			return css.GetParameterBool(CrossSectionParameter.bool_4).IfNone(false);
		}

		/// <summary>
		/// Returns true only when openObj is a MatSteel and UpdateReceivedParameters succeeds. Any
		/// other type, including null, returns false, and the result depends only on openObj.
		/// </summary>
		private static bool ConvertSteelMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			MatSteel mat = openObj as MatSteel;
			if (mat != null)
			{
				if (mat.UpdateReceivedParameters())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same pattern for MatConcrete: false for a wrong type, null or a failed update.
		/// </summary>
		private static bool ConvertConcreteMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			MatConcrete mat = openObj as MatConcrete;
			if (mat != null)
			{
				if (mat.UpdateReceivedParameters())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same pattern for MatWelding.
		/// </summary>
		private static bool ConvertWeldingMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			MatWelding mat = openObj as MatWelding;
			if (mat != null)
			{
				if (mat.UpdateReceivedParameters())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same pattern for MatReinforcement.
		/// </summary>
		private static bool ConvertReinforcementMaterial(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			MatReinforcement mat = openObj as MatReinforcement;
			if (mat != null)
			{
				if (mat.UpdateReceivedParameters())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Registers a creator for the exact Type through AddOrReplace on the instance dictionary.
		/// </summary>
		protected void AddUserCreator(Type obj, UserCreatorFunc func)
		{
			userCreators.AddOrReplace(obj, func);
		}

		/// <summary>
		/// Registers a conversion callback for the exact Type through AddOrReplace.
		/// </summary>
		protected void AddUserConversion(Type obj, UserConversionFunc func)
		{
			userConversions.AddOrReplace(obj, func);
		}

		/// <summary>
		/// Registers a data-check callback for the exact Type through AddOrReplace.
		/// </summary>
		protected void AddCheckData(Type obj, CheckDataFunc func)
		{
			checkData.AddOrReplace(obj, func);
		}
	}
}
