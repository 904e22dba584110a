/*
 * Defines a command that keeps no state of its own and, when run, passes its script context,
 * parameter and model to a shared holder's CreateReinfAroundOpenings.
 */
using System;

using CI.StructuralElements;
using CI.VelsadexAdapter;
using SyneLin.DRDesign.Model;
using SyneLin.DRDesignDRModel2DClearSript;
using CM = CI.Material;
using CI.Geometry3D;
using CI.CrossSection;
using CI.StructuralElements.Analytical;
using CI.StructuralElements.Structural;
using CI.ServicesCommon;
using CI.ConcreteSetup;
using GALVENO.Prestress;
using CI.PrestressCalculations;

namespace SyneLin.DRDesign.Commands
{
    [System.Runtime.InteropServices.Guid("A4981680-1E9F-4B61-ACD5-C87C11F228FA")]
    public sealed partial class CreateReinfAroundOpeningCommand : DRDesignCommandBase
    {
        public CreateReinfAroundOpeningCommand() { }

        public override object ExecuteCommand(IScriptExecutionContext context,
            object param, IDRModel model)
        {
            // Arguments are passed on unchanged, and the holder's return value becomes the
            // command's result.
            return Singletons.SingletonHolder1113.CreateReinfAroundOpenings(context, param, model);
        }
    }
}
