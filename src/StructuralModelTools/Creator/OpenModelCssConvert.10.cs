/*
 * Converts three kinds of degenerate beam-shape cross-sections from the structural model into
 * open-model cross-section parameters. Each converter takes untyped source and target objects and
 * checks that they are a CrossSection and a CrossSectionParameter. It copies two values converted
 * from the cross-section, links the element found for the first component of cs, and sets the
 * CrossSectionType tag. It then appends one keyed entry per property of the component's beam
 * shape. The three methods share one signature and differ only in the shape subtype they cast to,
 * the type tag, and the list of key/property pairs.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;
using CI.ReinforcedSection;
using Singletons;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;

namespace StructuralModelTools.Creator
{
    static partial class OpenModelCssConvert
    {
        /// <summary>
        /// Writes the Trev-degenerate shape into parameter as seven keyed entries. It returns true
        /// on every path, including when either type check fails, so the caller cannot use the
        /// return value to tell a skipped pair from a converted one.
        /// </summary>
        private static bool ConvertBeamShapeTrevDegen(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            // Both type checks run before anything is written, so a mismatched pair leaves
            // parameter unchanged.
            if (!(smObj is CrossSection cs))
                return true;
            if (!(ooObj is CrossSectionParameter parameter))
                return true;

            ParameterNameSetter.Assign(parameter, InstanceHolder882.ConvertToOpenModel(cs));
                
            StaticHolder0382.Assign(parameter, InstanceHolder0828.ConvertToOpenModel(cs));
                
            // The element link comes from the first component of cs; Enumerable.First throws
            // InvalidOperationException if there are no components. The lookup result is cast with
            // `as`, so a result that is not an OpenElementId reaches Create2 as null rather than
            // failing here.
            BriskVault.Assign(parameter, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cs)).First()), refMap, false) as OpenElementId));

            // The same first component is read again and cast with `as`. If its shape is a
            // different subtype, ciCompo is null and the first property read below throws
            // NullReferenceException. By then the two converted values and the element link have
            // already been assigned to parameter.
            CI.Geometry2D.BeamShapeTrevDegen ciCompo = InstanceHolder1392.AsBeamShape(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cs)).First()) as CI.Geometry2D.BeamShapeTrevDegen;
            
            // The type tag is set before the keyed entries are added, and it must agree with the
            // subtype cast on the previous line.
            Holder0632.Assign(parameter, CrossSectionType.BeamShapeTrevDegen);
            
            // Each block below follows one pattern. It fetches the parameter collection, creates
            // an empty entry, gives it a key from ParameterKeys.Create2, copies one property of
            // ciCompo with Holder1153.Assign, and adds the entry. Entries are added in block
            // order.
            var ooParameters = SingletonHolder0277.GetParameters(parameter);
            var ooParameter0 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter0, ParameterKeys.Create2(49034));
                
            Holder1153.Assign(ooParameter0, ciCompo.Ft);
                
            InstanceHolder232.Add(ooParameters, ooParameter0);

            var ooParameters1 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter1 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter1, ParameterKeys.Create2(49041));
                
            Holder1153.Assign(ooParameter1, ciCompo.CMin);
                
            InstanceHolder232.Add(ooParameters1, ooParameter1);

            var ooParameters2 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter2 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter2, ParameterKeys.Create2(48929));
                
            Holder1153.Assign(ooParameter2, ciCompo.CPlus);
                
            InstanceHolder232.Add(ooParameters2, ooParameter2);

            var ooParameters3 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter3 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter3, ParameterKeys.Create2(49050));
                
            Holder1153.Assign(ooParameter3, ciCompo.SlopeTrev);
                
            InstanceHolder232.Add(ooParameters3, ooParameter3);

            var ooParameters4 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter4 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter4, ParameterKeys.Create2(49013));
                
            Holder1153.Assign(ooParameter4, ciCompo.Fb);
                
            InstanceHolder232.Add(ooParameters4, ooParameter4);

            var ooParameters5 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter5 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter5, ParameterKeys.Create2(30520));
                
            // BtdtGivenByUser goes through the same Holder1153.Assign call as the other
            // properties, so it is stored as an ordinary entry.
            Holder1153.Assign(ooParameter5, ciCompo.BtdtGivenByUser);
                
            InstanceHolder232.Add(ooParameters5, ooParameter5);

            var ooParameters6 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter6 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter6, ParameterKeys.Create2(49027));
                
            // Key 49027 also carries EVirtual in ConvertBeamShapeTrevDegenAdd, so both Trev
            // variants store that property under the same key.
            Holder1153.Assign(ooParameter6, ciCompo.EVirtual);
                
            InstanceHolder232.Add(ooParameters6, ooParameter6);
            
            return true;
        }
        
        /// <summary>
        /// Writes the Trev-degenerate "Add" shape as six entries. It reuses the keys 48929, 49013,
        /// 30520 and 49027 for CPlus, Fb, BtdtGivenByUser and EVirtual, just as
        /// ConvertBeamShapeTrevDegen does. Ft, CMin and SlopeTrev are left out, and Team and
        /// Dterrain are added.
        /// </summary>
        private static bool ConvertBeamShapeTrevDegenAdd(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (!(smObj is CrossSection cs))
                return true;
            if (!(ooObj is CrossSectionParameter parameter))
                return true;

            ParameterNameSetter.Assign(parameter, InstanceHolder882.ConvertToOpenModel(cs));
                
            StaticHolder0382.Assign(parameter, InstanceHolder0828.ConvertToOpenModel(cs));
                
            // As in the other converters, this depends on cs having at least one component, and a
            // non-OpenElementId lookup result becomes null.
            BriskVault.Assign(parameter, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cs)).First()), refMap, false) as OpenElementId));

            // A shape that is not a BeamShapeTrevDegenAdd leaves ciCompo null, and the first
            // property read below then throws.
            CI.Geometry2D.BeamShapeTrevDegenAdd ciCompo = InstanceHolder1392.AsBeamShape(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cs)).First()) as CI.Geometry2D.BeamShapeTrevDegenAdd;
            
            // The tag differs from the one in ConvertBeamShapeTrevDegen; the entry keys alone do
            // not separate the two variants, because four of them overlap.
            Holder0632.Assign(parameter, CrossSectionType.BeamShapeTrevDegenAdd);
            
            var ooParameters = SingletonHolder0277.GetParameters(parameter);
            var ooParameter0 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter0, ParameterKeys.Create2(48929));
                
            Holder1153.Assign(ooParameter0, ciCompo.CPlus);
                
            InstanceHolder232.Add(ooParameters, ooParameter0);

            var ooParameters1 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter1 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter1, ParameterKeys.Create2(49013));
                
            Holder1153.Assign(ooParameter1, ciCompo.Fb);
                
            InstanceHolder232.Add(ooParameters1, ooParameter1);

            var ooParameters2 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter2 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter2, ParameterKeys.Create2(30520));
                
            Holder1153.Assign(ooParameter2, ciCompo.BtdtGivenByUser);
                
            InstanceHolder232.Add(ooParameters2, ooParameter2);

            var ooParameters3 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter3 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter3, ParameterKeys.Create2(49022));
                
            // Team uses key 49022, which neither of the other converters here uses.
            Holder1153.Assign(ooParameter3, ciCompo.Team);
                
            InstanceHolder232.Add(ooParameters3, ooParameter3);

            var ooParameters4 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter4 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter4, ParameterKeys.Create2(30722));
                
            // Dterrain is stored under key 30722. ConvertBeamShapeZDegen stores its DTerrain under
            // 49006, so a shape's terrain value is found under a key that depends on the shape
            // type.
            Holder1153.Assign(ooParameter4, ciCompo.Dterrain);
                
            InstanceHolder232.Add(ooParameters4, ooParameter4);

            var ooParameters5 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter5 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter5, ParameterKeys.Create2(49027));
                
            Holder1153.Assign(ooParameter5, ciCompo.EVirtual);
                
            InstanceHolder232.Add(ooParameters5, ooParameter5);
            
            return true;
        }
        
        /// <summary>
        /// Writes the Z-degenerate shape as eight entries, for A, A0, Alpha, Alpha0, AlphaTrev,
        /// DTerrain, G and Db. None of its keys overlap with those of the two Trev converters.
        /// </summary>
        private static bool ConvertBeamShapeZDegen(OpenModelCreator creator, object ooObj, object smObj, SyneLin.OpenModel.OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (!(smObj is CrossSection cs))
                return true;
            if (!(ooObj is CrossSectionParameter parameter))
                return true;

            ParameterNameSetter.Assign(parameter, InstanceHolder882.ConvertToOpenModel(cs));
                
            StaticHolder0382.Assign(parameter, InstanceHolder0828.ConvertToOpenModel(cs));
                
            // This needs cs to have at least one component, and the element link is null when the
            // lookup result is not an OpenElementId.
            BriskVault.Assign(parameter, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cs)).First()), refMap, false) as OpenElementId));

            // A shape of another subtype leaves ciCompo null, and reading A below throws after the
            // header values are already set.
            CI.Geometry2D.BeamShapeZDegen ciCompo = InstanceHolder1392.AsBeamShape(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(cs)).First()) as CI.Geometry2D.BeamShapeZDegen;
            
            Holder0632.Assign(parameter, CrossSectionType.BeamShapeZDegen);
            
            var ooParameters = SingletonHolder0277.GetParameters(parameter);
            var ooParameter0 = InstanceHolder1248.Create2();
            
            // A and A0 use separate keys (48960 and 48972), so both values are kept side by side
            // rather than one replacing the other.
            SingletonHolder14.Assign(ooParameter0, ParameterKeys.Create2(48960));
                
            Holder1153.Assign(ooParameter0, ciCompo.A);
                
            InstanceHolder232.Add(ooParameters, ooParameter0);

            var ooParameters1 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter1 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter1, ParameterKeys.Create2(48972));
                
            Holder1153.Assign(ooParameter1, ciCompo.A0);
                
            InstanceHolder232.Add(ooParameters1, ooParameter1);

            var ooParameters2 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter2 = InstanceHolder1248.Create2();
            
            // Alpha, Alpha0 and AlphaTrev each get their own key, in the order 48977, 48982,
            // 48985.
            SingletonHolder14.Assign(ooParameter2, ParameterKeys.Create2(48977));
                
            Holder1153.Assign(ooParameter2, ciCompo.Alpha);
                
            InstanceHolder232.Add(ooParameters2, ooParameter2);

            var ooParameters3 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter3 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter3, ParameterKeys.Create2(48982));
                
            Holder1153.Assign(ooParameter3, ciCompo.Alpha0);
                
            InstanceHolder232.Add(ooParameters3, ooParameter3);

            var ooParameters4 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter4 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter4, ParameterKeys.Create2(48985));
                
            Holder1153.Assign(ooParameter4, ciCompo.AlphaTrev);
                
            InstanceHolder232.Add(ooParameters4, ooParameter4);

            var ooParameters5 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter5 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter5, ParameterKeys.Create2(49006));
                
            Holder1153.Assign(ooParameter5, ciCompo.DTerrain);
                
            InstanceHolder232.Add(ooParameters5, ooParameter5);

            var ooParameters6 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter6 = InstanceHolder1248.Create2();
            
            SingletonHolder14.Assign(ooParameter6, ParameterKeys.Create2(48992));
                
            Holder1153.Assign(ooParameter6, ciCompo.G);
                
            InstanceHolder232.Add(ooParameters6, ooParameter6);

            var ooParameters7 = SingletonHolder0277.GetParameters(parameter);
            var ooParameter7 = InstanceHolder1248.Create2();
            
            // Db is keyed with 48359, which lies outside the 48900–49100 range used by most of the
            // other entries here.
            SingletonHolder14.Assign(ooParameter7, ParameterKeys.Create2(48359));
                
            Holder1153.Assign(ooParameter7, ciCompo.Db);
                
            InstanceHolder232.Add(ooParameters7, ooParameter7);
            
            // The method reaches this point only after all eight entries have been added; every
            // early exit above also returns true.
            return true;
        }
        
    }
}
