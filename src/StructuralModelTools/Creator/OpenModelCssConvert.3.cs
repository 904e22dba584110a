/*
 * Fills an open-model CrossSectionParameter from a cross section, with one converter each for
 * circular hollow, rectangular hollow and I-shaped steel shapes. Each converter checks the two
 * object types, then assigns two converted values and a reference found through refMap for the
 * section's first component. It then sets a fixed CrossSectionType. Next it stores either one
 * string parameter or the shape's numeric values, using the two helpers at the end, which append
 * keyed parameters to the parameter's list.
 */
namespace StructuralModelTools.Creator
{
    using CI.DataModel;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Libraries.CrossSection;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.CrossSection;
    using CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType;
    using CrossSection = GALVENO.StructModel.Libraries.CrossSection.CrossSection;
    using Singletons;
    using System.Collections.Generic;
    using System.Linq;
    internal static partial class OpenModelCssConvert
    {
        /// <summary>
        /// Converter for the circular hollow shape, which is tagged RolledCHS; it adds two numeric
        /// values when no string is present.
        /// </summary>
        private static bool ConvertCssSteelCircularHollow(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            // Both objects must have the expected types; if either check fails, nothing is written
            // and the method still reports true.
            if (!(smObj is CrossSection caSm) || !(ooObj is CrossSectionParameter pCrossSecParm))
            {
                return true;
            }

            ParameterNameSetter.Assign(pCrossSecParm, InstanceHolder882.ConvertToOpenModel(caSm));
            StaticHolder0382.Assign(pCrossSecParm, InstanceHolder0828.ConvertToOpenModel(caSm));
            // Takes the first of caSm's components and reads it through SharedSlot024. It looks
            // that up with FindOpenElement in refMap, passing false. The result is cast with as,
            // so it is null when it is not an OpenElementId. First throws
            // InvalidOperationException if the section has no components.
            BriskVault.Assign(pCrossSecParm, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(caSm)).First<ICssComponent>()), refMap, false) as OpenElementId));
            Holder0632.Assign(pCrossSecParm, CrossSectionType.RolledCHS);
            // The two branches are exclusive: a non-null value from InstanceHolder0897 is stored
            // alone under key 54477, and no dimension parameters are added.
            if (InstanceHolder0897.Get(caSm) != null)
            {
                AddParameterString(pCrossSecParm, 54477, InstanceHolder0897.Get(caSm));
            }
            else
            {
                // Reads the same first component used for the reference above; the as cast leaves
                // Css null when that component's shape is another type.
                CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow Css = InstanceHolder1392.AsBeamShape(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(caSm)).First<ICssComponent>()) as CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow;
                AddParameterDouble(pCrossSecParm, 48359, StaticHolder1102.Get(Css));
                AddParameterDouble(pCrossSecParm, 1014, SelfHolder116.Get(Css));
            }

            // Every path returns true, including the type-mismatch exit.
            return true;
        }

        /// <summary>
        /// Converter for the rectangular hollow shape; it repeats the circular steps, but the type
        /// is RolledRHS and six numeric values are added.
        /// </summary>
        private static bool ConvertCssSteelRectangularHollow(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (!(smObj is CrossSection caSm) || !(ooObj is CrossSectionParameter pCrossSecParm))
            {
                return true;
            }

            ParameterNameSetter.Assign(pCrossSecParm, InstanceHolder882.ConvertToOpenModel(caSm));
            StaticHolder0382.Assign(pCrossSecParm, InstanceHolder0828.ConvertToOpenModel(caSm));
            BriskVault.Assign(pCrossSecParm, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(caSm)).First<ICssComponent>()), refMap, false) as OpenElementId));
            Holder0632.Assign(pCrossSecParm, CrossSectionType.RolledRHS);

            if (InstanceHolder0897.Get(caSm) != null)
            {
                AddParameterString(pCrossSecParm, 54477, InstanceHolder0897.Get(caSm));
            }
            else
            {
                // Six values are appended in this fixed order; keys 1014 and 48346 also appear in
                // the I-shape converter, and 1014 also in the circular one.
                CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow Css = InstanceHolder1392.AsBeamShape(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(caSm)).First<ICssComponent>()) as CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow;
                AddParameterDouble(pCrossSecParm, 30568, Holder0932.Get(Css));
                AddParameterDouble(pCrossSecParm, 7966, InstanceHolder0936.Get(Css));
                AddParameterDouble(pCrossSecParm, 1014, SentinelHolder111.Get(Css));
                AddParameterDouble(pCrossSecParm, 48346, InstanceHolder96.Get(Css));
                AddParameterDouble(pCrossSecParm, 48351, InstanceHolder0316.Get(Css));
                AddParameterDouble(pCrossSecParm, 48356, InstanceHolder0406.Get(Css));
            }

            return true;
        }

        /// <summary>
        /// Converter for the I-shaped steel shape, tagged RolledI, with seven numeric values in the
        /// dimension branch.
        /// </summary>
        private static bool ConvertCssSteelShapeIrec(OpenModelCreator creator, object ooObj, object smObj, OpenModel openModel, Dictionary<IModelItem, OpenElementId> refMap)
        {
            if (!(smObj is CrossSection caSm) || !(ooObj is CrossSectionParameter pCrossSecParm))
            {
                return true;
            }

            ParameterNameSetter.Assign(pCrossSecParm, InstanceHolder882.ConvertToOpenModel(caSm));
            StaticHolder0382.Assign(pCrossSecParm, InstanceHolder0828.ConvertToOpenModel(caSm));
            BriskVault.Assign(pCrossSecParm, SingletonHolder1407.Create2(InstanceHolder00310.FindOpenElement(creator, SharedSlot024.Read(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(caSm)).First<ICssComponent>()), refMap, false) as OpenElementId));
            Holder0632.Assign(pCrossSecParm, CrossSectionType.RolledI);

            if (InstanceHolder0897.Get(caSm) != null)
            {
                AddParameterString(pCrossSecParm, 54477, InstanceHolder0897.Get(caSm));
            }
            else
            {
                // Here the cast targets CI.Geometry2D.CssSteelShapeIrec rather than a type under
                // the Shapes.Steel namespace used above.
                CI.Geometry2D.CssSteelShapeIrec Css = InstanceHolder1392.AsBeamShape(ProtectedHolder061.Read(ProtectedHolder013.GetComponents(caSm)).First<ICssComponent>()) as CI.Geometry2D.CssSteelShapeIrec;
                AddParameterDouble(pCrossSecParm, 7966, InstanceHolder0368.Get(Css));
                AddParameterDouble(pCrossSecParm, 30520, SelfInstanceHolder0302.Get(Css));
                AddParameterDouble(pCrossSecParm, 30552, StaticHolder111.Get(Css));
                AddParameterDouble(pCrossSecParm, 1014, SelfInstanceHolder1372.Get(Css));
                AddParameterDouble(pCrossSecParm, 48351, InstanceHolder1085.Get(Css));
                AddParameterDouble(pCrossSecParm, 48392, SingletonHolder059.Get(Css));
                AddParameterDouble(pCrossSecParm, 48346, SingletonHolder0344.Get(Css));
            }

            return true;
        }

        /// <summary>
        /// Gets the list from SingletonHolder0277.GetParameters and adds to it, so the parameters
        /// on pCrossSecParm build up in the order the converters call these helpers.
        /// </summary>
        private static void AddParameterString(CrossSectionParameter pCrossSecParm, int nameKey, string value)
        {
            List<Parameter> parameters = SingletonHolder0277.GetParameters(pCrossSecParm);
            ParameterString parameter = InstanceHolder14211.Create2();
            // The key comes from the integer through ParameterKeys.Create2, the same way for
            // string and double parameters.
            SingletonHolder14.Assign(parameter, ParameterKeys.Create2(nameKey));
            ProtectedHolder043.Assign(parameter, value);
            InstanceHolder232.Add(parameters, parameter);
        }

        /// <summary>
        /// Matches AddParameterString except that it builds a ParameterDouble and assigns its value
        /// through Holder1153.
        /// </summary>
        private static void AddParameterDouble(CrossSectionParameter pCrossSecParm, int nameKey, double value)
        {
            List<Parameter> parameters = SingletonHolder0277.GetParameters(pCrossSecParm);
            ParameterDouble parameter = InstanceHolder1248.Create2();
            SingletonHolder14.Assign(parameter, ParameterKeys.Create2(nameKey));
            Holder1153.Assign(parameter, value);
            InstanceHolder232.Add(parameters, parameter);
        }
    }
}
