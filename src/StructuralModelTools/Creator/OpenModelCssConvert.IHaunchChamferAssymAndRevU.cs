using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
	internal static partial class OpenModelCssConvert
	{
		/// <summary>
		/// Converts a cross section whose first component is an asymmetric chamfered I-haunch
		/// shape, appending ten named double parameters to the target's parameter list.
		/// </summary>
		private static bool ConvertBeamShapeIHaunchChamferAssym(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, System.Collections.Generic.Dictionary<CI.DataModel.IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			// If either object is not the expected type, nothing is written and true is still
			// returned, so a mismatched pair is skipped rather than reported as a failure.
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection cS) || !(ooObj is SyneLin.OpenModel.CrossSection.CrossSectionParameter csp))
			{
				return true;
			}

			// These two assignments only depend on the cross section itself, not on its
			// components, so they run even if the later component lookup throws.
			Singletons.ParameterNameSetter.Assign(csp, Singletons.InstanceHolder882.ConvertToOpenModel(cS));
			Singletons.StaticHolder0382.Assign(csp, Singletons.InstanceHolder0828.ConvertToOpenModel(cS));

			// First throws InvalidOperationException when the component sequence is empty, so a
			// cross section must have at least one component. The lookup result is cast with as,
			// so anything that is not an OpenElementId reaches Create2 as null.
			Singletons.BriskVault.Assign(csp, Singletons.SingletonHolder1407.Create2(Singletons.InstanceHolder00310.FindOpenElement(creator, Singletons.SharedSlot024.Read(Singletons.ProtectedHolder061.Read(Singletons.ProtectedHolder013.GetComponents(cS)).First<GALVENO.StructModel.Libraries.CrossSection.ICssComponent>()), refMap, false) as SyneLin.OpenModel.OpenElementId));

			// The as cast gives null when the first component's shape is some other type. Every
			// GetValue call below then receives that null.
			CI.Geometry2D.BeamShapeIHaunchChamferAssym model = Singletons.InstanceHolder1392.AsBeamShape(Singletons.ProtectedHolder061.Read(Singletons.ProtectedHolder013.GetComponents(cS)).First<GALVENO.StructModel.Libraries.CrossSection.ICssComponent>()) as CI.Geometry2D.BeamShapeIHaunchChamferAssym;

			// The section type is set before any parameter is added, so the type and the parameter
			// set below always match for this converter.
			Singletons.Holder0632.Assign(csp, SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeIHaunchChamferAsym);

			// The list is re-read from csp before each addition, and new entries are appended
			// after any already present. Starting from an empty list, it ends with ten entries in
			// the order hTa, hTb, Ba, KTxa, KBxa, KTya, KByA, hBa, DHa, KHxa.
			List<SyneLin.OpenModel.CrossSection.Parameter> p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble hTa = Singletons.InstanceHolder1248.Create2();
			// Each parameter pairs a key built from a fixed number with one read from the shape.
			// Changing a number or swapping a read moves a value to a different key.
			Singletons.SingletonHolder14.Assign(hTa, Singletons.ParameterKeys.Create2(49034));
			Singletons.Holder1153.Assign(hTa, Singletons.Holder132.GetValue(model));
			Singletons.InstanceHolder232.Add(p, hTa);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble hTb = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(hTb, Singletons.ParameterKeys.Create2(49050));
			Singletons.Holder1153.Assign(hTb, Singletons.Holder1284.GetValue(model));
			Singletons.InstanceHolder232.Add(p, hTb);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble Ba = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(Ba, Singletons.ParameterKeys.Create2(49013));
			Singletons.Holder1153.Assign(Ba, Singletons.InstanceHolder02610.GetValue(model));
			Singletons.InstanceHolder232.Add(p, Ba);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble KTxa = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(KTxa, Singletons.ParameterKeys.Create2(48929));
			Singletons.Holder1153.Assign(KTxa, Singletons.SentinelHolder120.GetValue(model));
			Singletons.InstanceHolder232.Add(p, KTxa);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble KBxa = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(KBxa, Singletons.ParameterKeys.Create2(49141));
			Singletons.Holder1153.Assign(KBxa, Singletons.InstanceHolder103.GetValue(model));
			Singletons.InstanceHolder232.Add(p, KBxa);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble KTya = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(KTya, Singletons.ParameterKeys.Create2(30520));
			Singletons.Holder1153.Assign(KTya, Singletons.SharedSlot061.GetValue(model));
			Singletons.InstanceHolder232.Add(p, KTya);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble KByA = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(KByA, Singletons.ParameterKeys.Create2(49057));
			// This dimension is taken through a separate reader type rather than a GetValue holder
			// like its neighbours.
			Singletons.Holder1153.Assign(KByA, Singletons.BeamTopOffsetReader.Read(model));
			Singletons.InstanceHolder232.Add(p, KByA);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble hBa = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(hBa, Singletons.ParameterKeys.Create2(49098));
			Singletons.Holder1153.Assign(hBa, Singletons.InstanceHolder0662.GetValue(model));
			Singletons.InstanceHolder232.Add(p, hBa);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble DHa = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(DHa, Singletons.ParameterKeys.Create2(49148));
			Singletons.Holder1153.Assign(DHa, Singletons.SentinelTwentySix.GetValue(model));
			Singletons.InstanceHolder232.Add(p, DHa);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble KHxa = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(KHxa, Singletons.ParameterKeys.Create2(49157));
			Singletons.Holder1153.Assign(KHxa, Singletons.InstanceHolder572.GetValue(model));
			Singletons.InstanceHolder232.Add(p, KHxa);

			// Returns true unconditionally; no result here signals that a parameter was missing.
			return true;
		}

		/// <summary>
		/// Converts a cross section whose first component is a reversed-U beam shape, using the
		/// same type check, linking and ordering rules as the haunch converter above.
		/// </summary>
		private static bool ConvertBeamShapeRevU(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, System.Collections.Generic.Dictionary<CI.DataModel.IModelItem, SyneLin.OpenModel.OpenElementId> refMap)
		{
			if (!(smObj is GALVENO.StructModel.Libraries.CrossSection.CrossSection cS) || !(ooObj is SyneLin.OpenModel.CrossSection.CrossSectionParameter csp))
			{
				return true;
			}

			Singletons.ParameterNameSetter.Assign(csp, Singletons.InstanceHolder882.ConvertToOpenModel(cS));
			Singletons.StaticHolder0382.Assign(csp, Singletons.InstanceHolder0828.ConvertToOpenModel(cS));

			Singletons.BriskVault.Assign(csp, Singletons.SingletonHolder1407.Create2(Singletons.InstanceHolder00310.FindOpenElement(creator, Singletons.SharedSlot024.Read(Singletons.ProtectedHolder061.Read(Singletons.ProtectedHolder013.GetComponents(cS)).First<GALVENO.StructModel.Libraries.CrossSection.ICssComponent>()), refMap, false) as SyneLin.OpenModel.OpenElementId));

			// As above, a first component of a different shape makes model null for every read
			// that follows.
			CI.Geometry2D.BeamShapeRevU model = Singletons.InstanceHolder1392.AsBeamShape(Singletons.ProtectedHolder061.Read(Singletons.ProtectedHolder013.GetComponents(cS)).First<GALVENO.StructModel.Libraries.CrossSection.ICssComponent>()) as CI.Geometry2D.BeamShapeRevU;

			// This converter sets its own section type value before appending its parameters.
			Singletons.Holder0632.Assign(csp, SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeRevU);

			// Five entries are appended in the order bf, tf, hw, tw, rts. With an initially empty
			// list, rts ends up at index four.
			List<SyneLin.OpenModel.CrossSection.Parameter> p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble bf = Singletons.InstanceHolder1248.Create2();
			// The number 30520 is also used for KTya in the haunch converter, so both shapes emit
			// a parameter under the same key.
			Singletons.SingletonHolder14.Assign(bf, Singletons.ParameterKeys.Create2(30520));
			Singletons.Holder1153.Assign(bf, Singletons.InstanceHolder0257.GetValue(model));
			Singletons.InstanceHolder232.Add(p, bf);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble tf = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(tf, Singletons.ParameterKeys.Create2(7966));
			Singletons.Holder1153.Assign(tf, Singletons.InstanceHolder0829.GetValue(model));
			Singletons.InstanceHolder232.Add(p, tf);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble hw = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(hw, Singletons.ParameterKeys.Create2(49126));
			Singletons.Holder1153.Assign(hw, Singletons.SingletonHolder1366.GetValue(model));
			Singletons.InstanceHolder232.Add(p, hw);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble tw = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(tw, Singletons.ParameterKeys.Create2(65002));
			Singletons.Holder1153.Assign(tw, Singletons.StaticHolder0132.GetValue(model));
			Singletons.InstanceHolder232.Add(p, tw);

			p = Singletons.SingletonHolder0277.GetParameters(csp);
			SyneLin.OpenModel.CrossSection.ParameterDouble rts = Singletons.InstanceHolder1248.Create2();
			Singletons.SingletonHolder14.Assign(rts, Singletons.ParameterKeys.Create2(49136));
			Singletons.Holder1153.Assign(rts, Singletons.InstanceHolder992.GetValue(model));
			Singletons.InstanceHolder232.Add(p, rts);

			// As in the haunch converter, success is reported regardless of what the reads
			// returned.
			return true;
		}
	}
}
