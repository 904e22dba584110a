/*
 * Fills an OpenModel cross-section parameter object from a composite beam box cross-section in the
 * source model. The method checks the types of both objects, then copies two converted values and
 * the CompositeBeamBox type from the source. It then reads the source's component list. The first
 * component supplies a linked element and a box shape, whose values become ten keyed parameters;
 * the last component supplies one value from its reversed-U shape and a second element reference.
 * Both element lookups pass refMap to FindOpenElement, so their results depend on what that map
 * holds when this runs.
 */
namespace StructuralModelTools.Creator
{
	using System.Linq;
	using GALVENO.StructModel.Libraries.CrossSection;
	using SyneLin.OpenModel.CrossSection;
	using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
	using SyneLin.OpenModel;
	using CI.DataModel;
	using CI.Geometry2D;
	using System.Collections.Generic;
	using Singletons;


	internal static partial class OpenModelCssConvert
	{
		/// <summary>
		/// Every path returns true. A type mismatch on either object ends the method before cssOo
		/// is changed.
		/// </summary>
		private static bool ConvertCompositeBeamBox(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap )
		{
			var cssSm = smObj as GALVENO.StructModel.Libraries.CrossSection.CrossSection;
			if (cssSm == null)
				return true;

			var cssOo = ooObj as CrossSectionParameter;
			if (cssOo == null)
				return true;

			// Both of these values come from cssSm itself, before any component is read.
			ParameterNameSetter.Assign(cssOo, InstanceHolder882.ConvertToOpenModel(cssSm));
			StaticHolder0382.Assign(cssOo, InstanceHolder0828.ConvertToOpenModel(cssSm));
			Holder0632.Assign(cssOo, CrossSectionType.CompositeBeamBox);

			// Component order matters here: the first component is read as the box and the last as
			// the reversed-U. With a single component, First and Last return the same one. With
			// none, First throws InvalidOperationException.
			IEnumerable<ICssComponent> parts = ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cssSm));
			// The lookup result is cast with as, so a result of another type reaches Create2 as
			// null instead of throwing.
			BriskVault.Assign(cssOo, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(parts.First()), refMap, false) as OpenElementId));

			// If a shape is of another type, as yields null here, and that null is passed
			// unchanged to the reads below.
			var box = InstanceHolder1392.AsBeamShape(parts.First()) as BeamShapeBox;
			var revU = InstanceHolder1392.AsBeamShape(parts.Last()) as BeamShapeRevU;
			{
				// Each block builds one new parameter, sets its key from a fixed number and its
				// value from the shape, then passes it to InstanceHolder232.Add along with cssOo's
				// parameters.
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(48929));
				Holder1153.Assign(pa, SingletonHolder014.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(48939));
				Holder1153.Assign(pa, SelfInstanceHolder134.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(48946));
				Holder1153.Assign(pa, SentinelHolder130.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(48934));
				Holder1153.Assign(pa, StaticHolder0643.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(49098));
				Holder1153.Assign(pa, SingletonHolder1324.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(49105));
				Holder1153.Assign(pa, SingletonHolder0706.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(49119));
				Holder1153.Assign(pa, ProtectedHolder115.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(30643));
				Holder1153.Assign(pa, SelfInstanceHolder049.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(49093));
				Holder1153.Assign(pa, SingletonHolder0223.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(30674));
				Holder1153.Assign(pa, SentinelHolder068.Read(box));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}
			{
				var pa = InstanceHolder1248.Create2();
				SingletonHolder14.Assign(pa, ParameterKeys.Create2(49022));
				// Only this parameter reads from the last component's shape; the ten parameters
				// before it read from the box.
				Holder1153.Assign(pa, InstanceHolder0257.Read(revU));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), pa);
			}

			{
				// This entry is created with StaticHolder1203.Create2 rather than
				// InstanceHolder1248. It holds an element reference from the last component
				// instead of a shape value, found by the same lookup used for the first component.
				var WebRefElId = StaticHolder1203.Create2();
				SingletonHolder14.Assign(WebRefElId, ParameterKeys.Create2(49175));
				InstanceHolder0218.Assign(WebRefElId, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(parts.Last()), refMap, false) as OpenElementId));
				InstanceHolder232.Add(SingletonHolder0277.GetParameters(cssOo), WebRefElId);
			}
			return true;
		}
	}
}
