/*
 * Builds a static list of cross-section types once, handing it to helper calls together with the
 * RHS and CHS catalog entries. It also forwards command execution, with the context, parameter and
 * model, to a helper.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Model;
using Singletons;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Creation of the Gusset
    /// </summary>
    [System.Runtime.InteropServices.Guid("541BB4FD-11B1-4782-A88B-6C057E61ED5C")]
    public sealed partial class GussetCommand3 : ConnectionCommandBase
    {
        private const double SmallTolerance = 0.000001;
        private const double Tolerance = 0.0001;

        internal static readonly List<CrossSectionType> CrossSectionTypes;

        /// <summary>
        /// Runs once before the class is first used. The two catalog calls act on the list before
        /// it is stored in the field, and only then is it passed to the last helper.
        /// </summary>
        static GussetCommand3()
        {
            var stringToGussetCrossSecTypeMap = InstanceHolder126.Invoke();
            InstanceHolder0406.Apply(stringToGussetCrossSecTypeMap, CrossSectionType.CrossSecCatalog.RHS);
            InstanceHolder0406.Apply(stringToGussetCrossSecTypeMap, CrossSectionType.CrossSecCatalog.CHS);

            CrossSectionTypes = stringToGussetCrossSecTypeMap;
            Holder049.Apply(CrossSectionTypes);
        }

        /// <summary>
        /// Returns whatever the helper returns for the same three arguments.
        /// </summary>
        public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
            => InstanceHolder01110.Invoke(context, param, model);
    }
}
